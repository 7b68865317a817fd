/*
 * Starts the SP1QTE quick-time event when player 1 enters this special-move state. Unlike its
 * siblings, it logs nothing on entry.
 */
using UnityEngine;

public class InGameStatePlayer1SPMove3QTE : InGameStateBase
{
    public InGameStatePlayer1SPMove3QTE(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
            : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
        m_eStateId = eInGameStates.PLAYER1_SPMOVE3;
    }

    ~InGameStatePlayer1SPMove3QTE() { }

    public override void Init()
    {
    }

    public override void Enter()
    {
        base.Enter();
        // Starts the SP1QTE type through the level controller's QTE manager.
        m_LevelController.QTEMgr.StartQTEOfType(eQTEType.SP1QTE);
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
