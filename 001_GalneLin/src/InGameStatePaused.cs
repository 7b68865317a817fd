/*
 * Pauses the game. On entry it turns off all input for both players and asks the level controller
 * to pause. Leave does nothing, so whichever state follows has to turn input back on, as the fight
 * state does on Enter.
 */
using SmartMath;
using UBER; 

public class InGameStatePaused : InGameStateBase
{
	//---------------------------------------
	public InGameStatePaused(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
		: base(a_stateNumber, a_stateName, a_sharedStateData)
	{
		// Tags the state with the PAUSED id.
		m_eStateId = eInGameStates.PAUSED;
	}

	//---------------------------------------
	~InGameStatePaused()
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

		//you don't want the player to be able to do anything during paused state
		LvlController.P1Controller.MyInputController.EnableDisableAllInputs(false);
		LvlController.P2Controller.MyInputController.EnableDisableAllInputs(false);

		// Input is disabled before the pause call, so no input is accepted during the pause.
		LvlController.PauseGame();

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
