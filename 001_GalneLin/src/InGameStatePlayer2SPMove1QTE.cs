/*
 * Starts a double-tap quick-time event when player 2 enters this special-move state. The remaining
 * hooks are empty apart from the base update.
 */
using UnityEngine;

public class InGameStatePlayer2SPMove1QTE : InGameStateBase
{
    public InGameStatePlayer2SPMove1QTE(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
            : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
        m_eStateId = eInGameStates.PLAYER2_SPMOVE1;
    }

    ~InGameStatePlayer2SPMove1QTE() { }

    public override void Init()
    {
    }

    public override void Enter()
    {
        base.Enter();
        // Starts the double-tap type through the level controller's QTE manager; the other two
        // player 2 special-move states use the same type.
        m_LevelController.QTEMgr.StartQTEOfType(eQTEType.QTEDOUBLETAP);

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
