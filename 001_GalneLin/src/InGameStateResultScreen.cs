/*
 * Leads into the result screen. On entry it hands the level controller's ShowResultScreen to the
 * voice-over handler, so when the screen appears is decided by that handler.
 */
using UnityEngine;

public class InGameStateResultScreen : InGameStateBase
{
    public InGameStateResultScreen(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
            : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
        m_eStateId = eInGameStates.RESULT_SCREEN;
    }

    private bool isWaitingForVO = false;

    ~InGameStateResultScreen() { }

    public override void Init()
    {
    }

    public override void Enter()
    {
        base.Enter();
        // Passes ShowResultScreen as a callback to VOOverEvent instead of calling it directly.
        // This state never shows the results itself.
        LvlController.VoiceOverHandler.VOOverEvent(LvlController.ShowResultScreen);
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
