/*
 * Plays player 1's intro cinematic. On entry, player 2 is hidden and its control script disabled.
 * AI, auto-movement and all input are switched off, the timer is paused, and every boost and SP
 * button is hidden. The intro is then triggered through player 1's intro input and a welcome
 * voice-over is scheduled. While the intro cinematic runs, a touch ending on screen skips it. On
 * leave, player 2 is restored and player 1 is marked as having played its intro.
 */
using SmartMath;
using Custom.UFE;

public class InGameStatePlayer1Intro : InGameStateBase
{
	//---------------------------------------
	public InGameStatePlayer1Intro(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
		: base(a_stateNumber, a_stateName, a_sharedStateData)
	{
		m_eStateId = eInGameStates.PLAYER1_INTRO;
	}

	//---------------------------------------
	~InGameStatePlayer1Intro()
	{

	}

	//---------------------------------------
	public override void Init()
	{
			
	}

	//---------------------------------------
	public override void Enter()
	{
		base.Enter();

		//become invisible
		LvlController.P2Controller.MyControlScript.enabled = false;
		// Player 2 stays hidden until Leave makes it visible again.
		LvlController.P2Controller.SetVisible(false); //remove this to show player2

		//disable either player from doing anything while the intro cinematic plays
		LvlController.EnableAutoMovementAndAI(false, false);
		LvlController.P1Controller.MyInputController.EnableDisableAllInputs(false);
		LvlController.P2Controller.MyInputController.EnableDisableAllInputs(false);

		//pause the inGameTimer
		LvlController.CurrentInGameFightMode.PauseGameTimer();

		// Input stays disabled, but this call passes false to UFELockInputs for player 1 before
		// the intro starts.
		LvlController.P1Controller.MyControlScript.UFELockInputs(false);
        
		if(LvlController.GameMgr.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT){
			LvlController.UIManager.InGameFtueMgr.GetAnimation.OnReset();
		}
		
		LvlController.UIManager.HUDController.ShowHidePlayerBoostButtons(false);
		LvlController.UIManager.HUDController.ShowHideOpponentBoostButtons(false);
		LvlController.UIManager.HUDController.ShowHidePlayerSPButtons(false);
		LvlController.UIManager.HUDController.ShowHideOpponentSPButtons(false);

		// StartMyIntro repeats the tutorial animation reset and the button hiding after starting
		// the intro.
		StartMyIntro();


	}


	//---------------------------------------
	public override void Leave()
	{
		base.Leave();

		//become visible
		LvlController.P2Controller.MyControlScript.enabled = true;
		LvlController.P2Controller.SetVisible(true);

		// The introPlayed flag is set only on leaving, not when the intro starts or is skipped.
		LvlController.P1Controller.MyControlScript.introPlayed = true;
	}

	//---------------------------------------
	public override void OnUpdate()
	{
		base.OnUpdate();


		//A finished touch skips our Ralletec intro
		if (LvlController.P1Controller.MyControlScript.IsInRalletecCinematicIntro()
			&& UnityEngine.Input.touchCount > 0)
		{
			// Every current touch is checked. The first one in the Ended phase triggers the skip,
			// and break stops the check so the skip runs at most once per update.
			foreach (UnityEngine.Touch theTouch in UnityEngine.Input.touches)
			{
				if (theTouch.phase == UnityEngine.TouchPhase.Ended)
				{
					StopMyIntroAndContinue();
					break;
				}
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

	//---------------------------------------
	private void StartMyIntro()
	{
		// The intro input is enabled first, because OnPlayerIntroPress fires through that input.
		LvlController.P1Controller.MyInputController.EnableInput("P1Button18_Intro");
		((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).OnPlayerIntroPress();

		if (null != LvlController.VoiceOverHandler)
		{
			// A delay of 0 schedules the welcome line right away, and only if a voice-over handler
			// exists.
			LvlController.VoiceOverHandler.ScheduleVO(eVOType.WELCOMEFREAK, 0);
		}
		
		if(LvlController.GameMgr.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT){
			LvlController.UIManager.InGameFtueMgr.GetAnimation.OnReset();
		}
		
		LvlController.UIManager.HUDController.ShowHidePlayerBoostButtons(false);
		LvlController.UIManager.HUDController.ShowHideOpponentBoostButtons(false);
		LvlController.UIManager.HUDController.ShowHidePlayerSPButtons(false);
		LvlController.UIManager.HUDController.ShowHideOpponentSPButtons(false);
    }

    //---------------------------------------
    private void StopMyIntroAndContinue()
    {
        // The cinematic check is repeated here, so a skip that arrives after the intro has ended
        // does nothing.
        if (LvlController.P1Controller.MyControlScript.IsInRalletecCinematicIntro()
            )
        {
			LvlController.P1Controller.MyControlScript.KillCurrentMove();
			//stop the camera, We need to stop the camera anim here properly
			LvlController.P1Controller.MyControlScript.EndCinematicCameraAnimation();

			// The current move is killed and the cinematic camera stopped before the controller is
			// told the intro was skipped.
			LvlController.P1Controller.MyIntroSkipped();
        }
    }
}
