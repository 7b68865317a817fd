/*
 * Plays player 2's cinematic intro with player 1 hidden, and lets a touch skip it. On entry it
 * disables and hides player 1's control script. It also stops auto-movement and AI, cuts both
 * players' inputs, pauses the timer and hides both sides' boost and special buttons. It then
 * starts the intro through player 2's input controller. Leave brings player 1 back, marks player
 * 2's intro as played and realigns both characters.
 */
using UnityEngine;

public class InGameStatePlayer2Intro : InGameStateBase
{
    public InGameStatePlayer2Intro(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
            : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
        m_eStateId = eInGameStates.PLAYER2_INTRO;
    }

    ~InGameStatePlayer2Intro() { }

    public override void Init()
    {
    }

    public override void Enter()
    {
        base.Enter();

        LvlController.P1Controller.MyControlScript.enabled = false;
        LvlController.P1Controller.SetVisible(false);

        // Both arguments are false here, unlike the win and fail states, which pass true as the
        // second argument.
        LvlController.EnableAutoMovementAndAI(false,false);
        LvlController.P1Controller.MyInputController.EnableDisableAllInputs(false);
        LvlController.P2Controller.MyInputController.EnableDisableAllInputs(false);

        LvlController.CurrentInGameFightMode.PauseGameTimer();

        // Player 2's UFE inputs stay unlocked even though all its controller inputs were just
        // disabled; the intro is driven through the controller call in StartMyIntro.
        LvlController.P2Controller.MyControlScript.UFELockInputs(false);

        if (LvlController.GameMgr.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            // Only the tutorial fight has an FTUE animation to reset.
            LvlController.UIManager.InGameFtueMgr.GetAnimation.OnReset();
        }

        LvlController.UIManager.HUDController.ShowHidePlayerBoostButtons(false);
        LvlController.UIManager.HUDController.ShowHideOpponentBoostButtons(false);

        LvlController.UIManager.HUDController.ShowHidePlayerSPButtons(false);
        LvlController.UIManager.HUDController.ShowHideOpponentSPButtons(false);

        StartMyIntro();
    }

    public override void Leave()
    {
        base.Leave();

        LvlController.P1Controller.MyControlScript.enabled = true;
        LvlController.P1Controller.SetVisible(true);
        LvlController.P2Controller.MyControlScript.introPlayed = true;

        // Control transforms are placed where the cinematic ended first; only then are the
        // characters snapped onto them, so this order matters.
        LvlController.P1Controller.MyControlScript.SetBothCharacterControlTransformPositionAtCinematicMoveEnd();

        LvlController.P1Controller.MyControlScript.ResetCharacterPositionToControlObject();
        LvlController.P2Controller.MyControlScript.ResetCharacterPositionToControlObject();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        // Taps only count while player 2 is still in the cinematic intro; touches at other times
        // are ignored.
        if(LvlController.P2Controller.MyControlScript.IsInRalletecCinematicIntro() &&
            Input.touchCount>0)
        {
            foreach(Touch Tempt in Input.touches)
            {
                if(Tempt.phase == TouchPhase.Ended)
                {
                    StopMyIntroAndContinue();
                    // Stops at the first ended touch, so several fingers lifting in one frame skip
                    // the intro once.
                    break;
                }
            }
        }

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

    private void StartMyIntro()
    {
        // The intro input must be enabled before the AI intro press, since all of player 2's
        // inputs were disabled on entry.
        LvlController.P2Controller.MyInputController.EnableInput("P2Button18_Intro");
        ((RalletecInputControllerPlayer2)(LvlController.P2Controller.MyInputController)).OnAIIntroPress();
    }

    private void StopMyIntroAndContinue()
    {
        // Rechecks the intro state, so the call does nothing if the intro has already ended.
        if(LvlController.P2Controller.MyControlScript.IsInRalletecCinematicIntro())
        {
            LvlController.P2Controller.MyControlScript.KillCurrentMove();
            LvlController.P2Controller.MyControlScript.EndCinematicCameraAnimation();

            // The intro is finished by hand here because the move and camera animation were cut
            // short.
            LvlController.P2Controller.MyIntroFinish();
        }
    }
}
