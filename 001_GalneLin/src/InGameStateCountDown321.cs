/*
 * Prepares the fight for a 3-2-1 countdown. It shows and enables player 1, snaps both characters
 * back onto their control objects, cancels their current moves, disables all input, pauses the
 * game timer and starts the countdown. Boost buttons appear only when the FTUE stage is complete
 * or force-complete and the fight is not a tutorial. SP buttons are shown in every case. When a
 * tutorial fight leaves this state, it fires the m_FTUEEndPhase callback, if one has been
 * assigned.
 */
using SmartMath;
using PowerUpEffects;
using GalneLin;

public class InGameStateCountDown321 : InGameStateBase
{
	//---------------------------------------
	public MyDelegates.DelegateVoid m_FTUEEndPhase;

	//---------------------------------------
	public InGameStateCountDown321(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
		: base(a_stateNumber, a_stateName, a_sharedStateData)
	{
		// The state tags itself with its own id so the machine can identify it.
		m_eStateId = eInGameStates.COUNTDOWN321;
	}

	//---------------------------------------
	~InGameStateCountDown321()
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

		//become visible
		LvlController.P1Controller.SetVisible(true);
		//turn on scripts
		LvlController.P1Controller.MyControlScript.enabled = true;
		
		//disable everything to initiate fight with countdown
		LvlController.P1Controller.MyControlScript.SetBothCharacterControlTransformPositionAtCinematicMoveEnd();
		// Positions are reset after SetBothCharacterControlTransformPositionAtCinematicMoveEnd has
		// placed the control transforms, so the characters land where the cinematic ended.
		LvlController.P1Controller.MyControlScript.ResetCharacterPositionToControlObject();
		LvlController.P2Controller.MyControlScript.ResetCharacterPositionToControlObject();
		LvlController.P1Controller.MyControlScript.KillCurrentMove();
		LvlController.P2Controller.MyControlScript.KillCurrentMove();
		LvlController.P1Controller.MyInputController.EnableDisableAllInputs(false);
		LvlController.P2Controller.MyInputController.EnableDisableAllInputs(false);
		
		//pause the inGameTimer
		LvlController.CurrentInGameFightMode.PauseGameTimer();
		
		//Start countdown.
		LvlController.Start321CountDown();

		// This gives three outcomes: FTUE done and a normal fight shows boosts; FTUE done and a
		// tutorial fight hides them; FTUE not done hides them whatever the fight type.
		if(	LvlController.GameMgr.MyFtueManager.CurrentStage == eFtuePhases.FTUE_COMPLET || LvlController.GameMgr.MyFtueManager.CurrentStage == eFtuePhases.FTUE_FORCE_COMPLETE)
		{
			if( LvlController.GameMgr.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
			{
				//tutorial fight
				LvlController.UIManager.HUDController.ShowHidePlayerBoostButtons(false);
				LvlController.UIManager.HUDController.ShowHideOpponentBoostButtons(false);
			}
			else{

                LvlController.UIManager.HUDController.ShowHidePlayerBoostButtons(true);
                LvlController.UIManager.HUDController.ShowHideOpponentBoostButtons(true);
            }
        }
        else
        {
            LvlController.UIManager.HUDController.ShowHidePlayerBoostButtons(false);
            LvlController.UIManager.HUDController.ShowHideOpponentBoostButtons(false);
        }
		
		// SP buttons are shown whatever the FTUE stage or fight type.
		LvlController.UIManager.HUDController.ShowHidePlayerSPButtons(true);
		LvlController.UIManager.HUDController.ShowHideOpponentSPButtons(true);
	}


	//---------------------------------------
	public override void Leave()
	{
		if(LvlController.GameMgr.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT){
			// The callback is optional. It fires only in tutorial fights and only when something
			// outside this state has assigned it.
			if(m_FTUEEndPhase != null)
			{
				m_FTUEEndPhase();
			}
		}
	}

	//---------------------------------------
	public override void OnUpdate()
	{
		base.OnUpdate();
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
}
