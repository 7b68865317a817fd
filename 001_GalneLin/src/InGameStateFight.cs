/*
 * Resumes active play. It resets the camera, turns on all input for both players, and clears a
 * leftover block pose by resetting that player's two-finger hold input and playing idle. It then
 * turns auto-movement and AI back on and tells the level controller to continue the fight. The
 * other callbacks only forward to the base or are empty.
 */
using SmartMath;
using PowerUpEffects;
using GalneLin;

public class InGameStateFight : InGameStateBase                             
{
	//---------------------------------------
	public InGameStateFight(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
		: base(a_stateNumber, a_stateName, a_sharedStateData)
	{
		// Tags the state with the FIGHT id.
		m_eStateId = eInGameStates.FIGHT;
	}

	//---------------------------------------
	~InGameStateFight()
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

		//Reset the cam
		LvlController.CamScript.ResetCam();
			
		//enable all inputs
		LvlController.P1Controller.MyInputController.EnableDisableAllInputs(true);
		LvlController.P2Controller.MyInputController.EnableDisableAllInputs(true);

		// A player still in block pose when play resumes has its held two-finger input cleared and
		// returns to idle. Otherwise the block would carry over into the new fight phase.
		if(LvlController.P1Controller.MyControlScript.IsInBlockPose())
		{
			LvlController.P1Controller.MyInputController.ResetInput("P1Button8_TwoFingerHold");
			LvlController.P1Controller.MyControlScript.PlayMyIdleAnimation();
		}

		if(LvlController.P2Controller.MyControlScript.IsInBlockPose())
		{
			// Player 2 gets the same treatment using its own input name.
			LvlController.P2Controller.MyInputController.ResetInput("P2Button8_TwoFingerHold");
			LvlController.P2Controller.MyControlScript.PlayMyIdleAnimation();
		}

		//turn the AI and autoMovement back on for player and AI incase there reaction was 
		//hit to groggy that disables it 
		LvlController.EnableAutoMovementAndAI(true, false);
		// This runs after input and AI are back on, so the fight resumes with both sides able to
		// act.
		LvlController.ContinueToFight(true);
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
