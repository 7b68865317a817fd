/*
 * Plays out player 1's win. On entry it freezes AI, both players' inputs and the fight timer. It
 * then picks one of two endings for player 2: laid straight into the corpse pose, or a fall-down
 * animation, a short delay and then the corpse pose. OnUpdate runs the chosen ending every frame
 * until player 1 is idle. Either ending opens player 1's win input and presses it. Leave shows the
 * win text, fires the win voice-over and stops recording.
 */
using UnityEngine;
using Custom.UFE;

public class InGameStatePlayer1Win : InGameStateBase
{
    public InGameStatePlayer1Win(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
            : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
        m_eStateId = eInGameStates.PLAYER1_WIN_FIGHT;
    }

    /// <summary>
    /// True selects the corpse-right-away ending. It is only set in tutorial fights and timer wins;
    /// every other fight type takes that ending regardless.
    /// </summary>
    private bool m_bPlayer2LooseWhileInFallDown = false;
    /// <summary>
    /// Seconds player 2 spends in the fall-down animation before the corpse pose, counted down with
    /// scaled time.
    /// </summary>
    private float _FallDownDelayTimer = 0.5f;

    ~InGameStatePlayer1Win() { }

    public override void Init()
    {

    }

    public override void Enter()
    {
        base.Enter();

        LvlController.EnableAutoMovementAndAI(false, true);
        LvlController.P1Controller.MyInputController.EnableDisableAllInputs(false);
        LvlController.P2Controller.MyInputController.EnableDisableAllInputs(false);

        LvlController.CurrentInGameFightMode.PauseGameTimer();

        // In tutorial fights the in-game FTUE always takes the corpse-right-away ending. Otherwise
        // that ending is chosen only when player 1 is mid cinematic combo, bite, knockdown or
        // special move.
        if (LvlController.GameMgr.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            if (LvlController.GameMgr.ISInGameFTUE)
            {
                m_bPlayer2LooseWhileInFallDown = true;
            }
            else if (LvlController.P1Controller.MyControlScript.IsInCinematicComboAction() ||
                LvlController.P1Controller.MyControlScript.IsInCinematicBiteAction() ||
                LvlController.P1Controller.MyControlScript.IsInKnockDownAction() ||
                LvlController.P1Controller.MyControlScript.IsInSpecialMoveAction())
            {
                m_bPlayer2LooseWhileInFallDown = true;
            }
            else
            {
                m_bPlayer2LooseWhileInFallDown = false;
                // Player 1 is in none of those actions, so it is sent to idle; the fall-down
                // ending waits for idle before doing anything.
                LvlController.P1Controller.MyControlScript.PlayMyIdleAnimation();
            }
        }
        else if(LvlController.P1Controller.IsTimerWin)
        {
            // A timer win uses the same action check as the tutorial, but without the FTUE
            // shortcut.
            if (LvlController.P1Controller.MyControlScript.IsInCinematicComboAction() ||
                LvlController.P1Controller.MyControlScript.IsInCinematicBiteAction() ||
                LvlController.P1Controller.MyControlScript.IsInKnockDownAction() ||
                LvlController.P1Controller.MyControlScript.IsInSpecialMoveAction())
            {
                m_bPlayer2LooseWhileInFallDown = true;
            }
            else
            {
                m_bPlayer2LooseWhileInFallDown = false;
                LvlController.P1Controller.MyControlScript.PlayMyIdleAnimation();
            }
        }
    }

    public override void Leave()
    {
        LvlController.UIManager.HUDController.InGameTextHandler.ShowWinLose(true);
        // The voice-over handler may be absent, so the win line is skipped rather than
        // dereferenced.
        if (LvlController.VoiceOverHandler != null)
        {
            LvlController.VoiceOverHandler.FireVo(eVOType.YOUWIN);
        }

        Kamcord.StopRecording();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        // The branching mirrors Enter so the flag is read only where Enter set it. Any
        // non-tutorial, non-timer win goes to the corpse-right-away ending.
        if (LvlController.GameMgr.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            if (m_bPlayer2LooseWhileInFallDown)
            {
                WinWhileOpponentInFallDown();
            }
            else
            {
                WinWhileOpponentNotFallenDown();
            }
        }
        else if (LvlController.P1Controller.IsTimerWin)
        {
            if (m_bPlayer2LooseWhileInFallDown)
            {
                WinWhileOpponentInFallDown();
            }
            else
            {
                WinWhileOpponentNotFallenDown();
            }
        }
        else
        {
            WinWhileOpponentInFallDown();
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

    private void _WaitForFallDownDelay()
    {
        if (_FallDownDelayTimer > 0)
        {
            _FallDownDelayTimer -= Time.deltaTime;
        }
        else
        {
            // Clamps an overshoot to zero, e.g. 0.01 − 0.0167 gives −0.0067, which becomes 0 on
            // the next call.
            _FallDownDelayTimer = 0;
        }
    }

    private void WinWhileOpponentInFallDown()
    {
        // Nothing happens until player 1 is idle. From then on the block repeats on every update:
        // corpse pose, stun reset to Down/Idle, win press and death flag.
        if (LvlController.P1Controller.MyControlScript.IsInIdle())
        {
            LvlController.P2Controller.MyControlScript.PlayMyCorpseAnimation();
            LvlController.P2Controller.MyControlScript.ResetMyStunFromEarlierReaction(PossibleStates.Down, SubStates.Idle);
            LvlController.P1Controller.MyInputController.EnableInput("P1Button17_Win");
            ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).OnPlayerWinPress();
            LvlController.P2Controller.MyControlScript.isDead = true;
        }
    }

    private void WinWhileOpponentNotFallenDown()
    {
        // While the delay is still positive and player 1 is idle, player 2 replays the fall-down
        // each update and the delay shrinks. At 60 fps, 0.5 s lasts about 30 updates.
        if (LvlController.P1Controller.MyControlScript.IsInIdle() && _FallDownDelayTimer > 0)
        {
            LvlController.P2Controller.MyControlScript.PlayMyFallDownAnimation();
            LvlController.P2Controller.MyControlScript.isDead = true;

            _WaitForFallDownDelay();
        }

        // The corpse pose waits for the delay to run out and for player 2 to actually be falling;
        // this ending does not set the death flag a second time.
        if (LvlController.P1Controller.MyControlScript.IsInIdle() && LvlController.P2Controller.MyControlScript.IsInFalling() && _FallDownDelayTimer <= 0)
        {
            LvlController.P2Controller.MyControlScript.PlayMyCorpseAnimation();
            LvlController.P2Controller.MyControlScript.ResetMyStunFromEarlierReaction(PossibleStates.Down, SubStates.Idle);
            LvlController.P1Controller.MyInputController.EnableInput("P1Button17_Win");
            ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).OnPlayerWinPress();
        }
    }
}
