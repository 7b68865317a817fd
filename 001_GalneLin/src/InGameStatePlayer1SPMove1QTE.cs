/*
 * Starts the SP3QTE quick-time event when player 1 enters this special-move state. The other
 * lifecycle hooks do nothing beyond calling the base update.
 */
using UnityEngine;

public class InGameStatePlayer1SPMove1QTE : InGameStateBase
{
    public InGameStatePlayer1SPMove1QTE(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
            : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
        m_eStateId = eInGameStates.PLAYER1_SPMOVE1;
    }

    ~InGameStatePlayer1SPMove1QTE() { }

    public override void Init()
    {
    }

    public override void Enter()
    {
        base.Enter();
        // Starts the SP3QTE type through the level controller's QTE manager, so running the event
        // is left to that manager.
        m_LevelController.QTEMgr.StartQTEOfType(eQTEType.SP3QTE);

        if (Debug.isDebugBuild)
            Debug.Log("InGameStatePlayer1SPMove1QTE state entered");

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
