/*
 * Freezes the fight for the in-game FTUE pop-up. On entry it prepares the players the same way the
 * countdown state does: player 1 is shown, both characters are snapped to their control objects,
 * moves are cancelled, input is disabled and the timer is paused. It then starts and activates the
 * FTUE UI instead of a countdown. Boost and SP button visibility follow the same FTUE stage and
 * fight type rules as the countdown state. Leaving does nothing, so input stays disabled until a
 * later state turns it on again.
 */
using SmartMath;
using PowerUpEffects;
using GalneLin;

public class InGameStateFTUELucreziaPopUp : InGameStateBase
{
	//---------------------------------------
	public InGameStateFTUELucreziaPopUp(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
		: base(a_stateNumber, a_stateName, a_sharedStateData)
	{
		// Tags the state with the FTUE pop-up id.
		m_eStateId = eInGameStates.FTUE_LUCREZIA_POPUP;
	}

	//---------------------------------------
	~InGameStateFTUELucreziaPopUp()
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
		LvlController.P1Controller.MyControlScript.ResetCharacterPositionToControlObject();
		LvlController.P2Controller.MyControlScript.ResetCharacterPositionToControlObject();
		LvlController.P1Controller.MyControlScript.KillCurrentMove();
		LvlController.P2Controller.MyControlScript.KillCurrentMove();
		LvlController.P1Controller.MyInputController.EnableDisableAllInputs(false);
		LvlController.P2Controller.MyInputController.EnableDisableAllInputs(false);
		
		//pause the inGameTimer
		LvlController.CurrentInGameFightMode.PauseGameTimer();
		
		//------------------------------------------
		//Enable our ftue...
		LvlController.UIManager.StartIngameFTUE();
		// The FTUE UI is started before it is activated. Both calls happen while input is off and
		// the timer is paused.
		LvlController.UIManager.ActivateFtue();

        // Boosts are shown only when the FTUE stage is complete or force-complete and the fight is
        // not a tutorial. Every other case hides them.
        if (LvlController.GameMgr.MyFtueManager.CurrentStage == eFtuePhases.FTUE_COMPLET || LvlController.GameMgr.MyFtueManager.CurrentStage == eFtuePhases.FTUE_FORCE_COMPLETE)
        {
            if (LvlController.GameMgr.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
            {
                //tutorial fight
                LvlController.UIManager.HUDController.ShowHidePlayerBoostButtons(false);
                LvlController.UIManager.HUDController.ShowHideOpponentBoostButtons(false);
            }
            else
            {

                LvlController.UIManager.HUDController.ShowHidePlayerBoostButtons(true);
                LvlController.UIManager.HUDController.ShowHideOpponentBoostButtons(true);
            }
        }
        else
        {
            LvlController.UIManager.HUDController.ShowHidePlayerBoostButtons(false);
            LvlController.UIManager.HUDController.ShowHideOpponentBoostButtons(false);
        }
		
		LvlController.UIManager.HUDController.ShowHidePlayerSPButtons(true);
		// SP buttons for both sides are shown however the boost check above turned out.
		LvlController.UIManager.HUDController.ShowHideOpponentSPButtons(true);
	}


	//---------------------------------------
	public override void Leave()
	{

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
