/*
 * Starts the SP2QTE quick-time event when player 1 enters this special-move state. Every other
 * hook is empty or only calls the base update.
 */
using UnityEngine;

public class InGameStatePlayer1SPMove2QTE : InGameStateBase
{
    public InGameStatePlayer1SPMove2QTE(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
            : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
        m_eStateId = eInGameStates.PLAYER1_SPMOVE2;
    }

    ~InGameStatePlayer1SPMove2QTE() { }

    public override void Init()
    {
    }

    public override void Enter()
    {
        base.Enter();
        // Starts the SP2QTE type through the level controller's QTE manager, which runs the event
        // from here on.
        m_LevelController.QTEMgr.StartQTEOfType(eQTEType.SP2QTE);

        if (Debug.isDebugBuild)
            Debug.Log("InGameStatePlayer1SPMove2QTE state entered");

    }

    public override void Leave()
    {
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void OnLateUpdate()
    {
    }

    public override void OnFixedUpdate()
    {
    }

    public override void OnDestroy()
    {
    }


    public override void OnParentInit(UnityEngine.GameObject _base)
    {
    }
}
