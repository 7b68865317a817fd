/*
 * Plays player 1's defeat. On entry it stops AI and auto-movement, pauses the timer and disables
 * input. It also records whether player 2 was in a cinematic combo, bite, knockdown or special
 * move at that moment; if not, player 2 is set to idle. OnUpdate then polls one of two paths
 * chosen by that flag. Both wait for player 2 to reach idle and end with player 1's corpse
 * animation and player 2's win input. Leaving hides the win/lose text, fires the enemy-win
 * voice-over if a handler exists, and stops the recording.
 */
using SmartMath;
using Custom.UFE;

public class InGameStatePlayer1Lose : InGameStateBase
{
	//---------------------------------------
	public InGameStatePlayer1Lose(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
		: base(a_stateNumber, a_stateName, a_sharedStateData)
	{
		m_eStateId = eInGameStates.PLAYER1_LOSE_FIGHT;
	}

	//---------------------------------------
	~InGameStatePlayer1Lose()
	{

	}

    //Used to specifically handle the lose state while I am falling down..
    private bool m_bPlayer1LooseWhileInFallDown;
    // fall down delay to all for clean groggy transition in 
    private float _FallDownDelayTimer = 0.5f;

	//---------------------------------------
	public override void Init()
	{
			
	}

	//---------------------------------------
	public override void Enter()
	{
		base.Enter();

        // AI and auto-movement are stopped before any animation choice, so neither player moves on
        // its own during the defeat.
        LvlController.EnableAutoMovementAndAI(false, true);

		//pause the inGameTimer
		LvlController.CurrentInGameFightMode.PauseGameTimer();

		//Disable inputs
		LvlController.P1Controller.MyInputController.EnableDisableAllInputs(false);
		LvlController.P2Controller.MyInputController.EnableDisableAllInputs(false);


        // Any one of these four player-2 actions sends the update down the fall-down path.
        if (LvlController.P2Controller.MyControlScript.IsInCinematicComboAction() ||
            LvlController.P2Controller.MyControlScript.IsInCinematicBiteAction() ||
            LvlController.P2Controller.MyControlScript.IsInKnockDownAction() ||
            LvlController.P2Controller.MyControlScript.IsInSpecialMoveAction()
            )
        {
            m_bPlayer1LooseWhileInFallDown = true;
        }
        else
        {
            m_bPlayer1LooseWhileInFallDown = false;
            // On the standing path, player 2 is put into idle at once, so the IsInIdle checks in
            // LoseWhileMeStanding can pass on the next update.
            LvlController.P2Controller.MyControlScript.PlayMyIdleAnimation();
        }
	}


	//---------------------------------------
	public override void Leave()
	{
		LvlController.UIManager.HUDController.InGameTextHandler.ShowWinLose(false);


		if(null != LvlController.VoiceOverHandler){
			LvlController.VoiceOverHandler.FireVo(eVOType.ENEMYWIN);
		}
		Kamcord.StopRecording();
	}

	//---------------------------------------
	public override void OnUpdate()
	{
		base.OnUpdate();

        // Both IsTimerWin branches pick their path the same way, by the fall-down flag alone.
        if (LvlController.P1Controller.IsTimerWin)
        {
            if (m_bPlayer1LooseWhileInFallDown)
            {
                LoseWhileMeInFallDown();
            }
            else
            {
                LoseWhileMeStanding();
            }
        }
        else
        {
            if (m_bPlayer1LooseWhileInFallDown)
            {
                LoseWhileMeInFallDown();
            }
            else
            {
                LoseWhileMeStanding();
            }
        }
	}

	//---------------------------------------
	public override void OnLateUpdate()
	{
	}

	//---------------------------------------
	public override void OnFixedUpdate()
	{
	}

	//---------------------------------------
	public override void OnDestroy()
	{
	}

	//---------------------------------------
	public override void OnParentInit(UnityEngine.GameObject _base)
	{
	}

    /// <summary>
    /// Counts down by the frame time while time remains, then clamps to zero. For example, at about
    /// 0.0167 s per frame, 0.5 takes roughly 30 calls. It is only called from the first block of
    /// LoseWhileMeStanding.
    /// </summary>
    private void _WaitForFallDownDelay()
    {
        if (_FallDownDelayTimer > 0.0f)
        {
            _FallDownDelayTimer -= UnityEngine.Time.deltaTime;
        }
        else
        {
            _FallDownDelayTimer = 0.0f;
        }
    }

    /// <summary>
    /// Nothing happens until player 2 is idle. From then on the corpse, stun reset and win press
    /// are repeated on every update while player 2 stays idle.
    /// </summary>
    private void LoseWhileMeInFallDown()
    {
        if (LvlController.P2Controller.MyControlScript.IsInIdle())
        {
			LvlController.P1Controller.MyControlScript.PlayMyCorpseAnimation();
			LvlController.P1Controller.MyControlScript.ResetMyStunFromEarlierReaction(PossibleStates.Down, SubStates.Idle);

			// The win input is enabled before OnAIWinPress fires it.
			LvlController.P2Controller.MyInputController.EnableInput("P2Button17_Win");
			((RalletecInputControllerPlayer2)LvlController.P2Controller.MyInputController).OnAIWinPress();
			LvlController.P1Controller.MyControlScript.isDead = true;
		}
    }
    private void LoseWhileMeStanding()
    {
        // Phase one: while player 2 is idle and delay remains, player 1's fall-down animation is
        // played, player 1 is marked dead, and the delay counts down.
        if (LvlController.P2Controller.MyControlScript.IsInIdle() && _FallDownDelayTimer > 0.0f)
        {
			LvlController.P1Controller.MyControlScript.PlayMyFallDownAnimation();
			LvlController.P1Controller.MyControlScript.isDead = true;
			_WaitForFallDownDelay();
        }
        // Phase two starts once the delay has reached zero and player 1 is falling. It uses the
        // same corpse and win sequence as the fall-down path.
        if (LvlController.P2Controller.MyControlScript.IsInIdle()
			&& LvlController.P1Controller.MyControlScript.IsInFalling() 
			&& _FallDownDelayTimer <= 0.0f
			)
        {
			LvlController.P1Controller.MyControlScript.PlayMyCorpseAnimation();
			LvlController.P1Controller.MyControlScript.ResetMyStunFromEarlierReaction(PossibleStates.Down, SubStates.Idle);

            LvlController.P2Controller.MyInputController.EnableInput("P2Button17_Win");
            ((RalletecInputControllerPlayer2)LvlController.P2Controller.MyInputController).OnAIWinPress();
        }
    }
}
