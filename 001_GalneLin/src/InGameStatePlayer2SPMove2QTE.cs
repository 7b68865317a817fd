/*
 * Starts a double-tap quick-time event when player 2 enters this special-move state, and logs the
 * entry in debug builds.
 */
using UnityEngine;

public class InGameStatePlayer2SPMove2QTE : InGameStateBase
{
    public InGameStatePlayer2SPMove2QTE(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
            : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
        m_eStateId = eInGameStates.PLAYER2_SPMOVE2;
    }

    ~InGameStatePlayer2SPMove2QTE() { }

    public override void Init()
    {
    }

    public override void Enter()
    {
        base.Enter();
        // Starts the double-tap type through the level controller's QTE manager, the same type as
        // the other player 2 special-move states.
        m_LevelController.QTEMgr.StartQTEOfType(eQTEType.QTEDOUBLETAP);

        if (Debug.isDebugBuild)
            Debug.Log("InGameStatePlayer2SPMove2QTE state entered");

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
