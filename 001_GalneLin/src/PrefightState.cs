/*
 * Menu state for the pre-fight screen. Enter loads the opponent configuration and both zombies,
 * builds the pre-fight manager, removes zero-durability gear, shows the 3D scene and starts the
 * transition. It also notes whether the previous state was the results screen, and sets league
 * selection as the previous state. Leave hides and unloads the zombies and unhooks the screen's
 * timer callbacks.
 */
using UnityEngine;
using GalneLin;

public class PrefightState : UIStateBase
{
    bool m_isComingFromResult = false;

    public bool ComingFromResult
    {
        get { return m_isComingFromResult; }
    }


	public PrefightState(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData):base(a_stateNumber, a_stateName, a_sharedStateData)
	{
		
	}

    ~PrefightState()
	{
		
	}

    public override void Init()
    {
        // The controller stays hidden until Enter; base.Enter is expected to show it.
        m_stateController.SetActive(false);
    }

	public override void Enter()
	{
        // Runs first so the opponent configuration exists before the zombies are loaded.
        GameManager.Instance.CurrentFightMode.LoadOpponentConfiguration();

		// Hacky fix to over come huge issue caused due to incorrect calling of Enter and Leave functions.
		if(((MainMenuUIController)m_uiController).MenuManager.StateMachine.PreviousState == (uint)eMenuStates.RESULT)
        {
			m_isComingFromResult = true;
		}
        else
        {
			m_isComingFromResult = false;
		}
		// Hacky fix part ends hear.
                
		((MainMenuUIController)m_uiController).MenuManager.StateMachine.OverridePreviousState (eMenuStates.LEAGUE_SELECTION);

        ((PreFightStateController)m_stateController).LoadPlayerOpponentZombie();

		// Zombies are loaded before base.Enter, and the manager is created after it, so it is
		// built once the controller is active.
		base.Enter();
        ((PreFightStateController)m_stateController).CreatePreFightManager();

        ((PreFightStateController)m_stateController).uiManager.UnequipEquipmentOnZeroDurability();            

		((PreFightStateController)m_stateController).Set3DRootActive = true;
        ((PreFightStateController)m_stateController).PlayerActive = true;
        ((PreFightStateController)m_stateController).OpponentActive = true;
        
		((PreFightStateController)m_stateController).PlayTransitionAnim();

        
	}

	public override void Leave()
	{
		// base.Leave runs first, then the 3D roots are hidden and the player's models unloaded;
		// timer callbacks are removed last so the zombie stops calling the screen.
		base.Leave();
		//Unload zombies
		((PreFightStateController)m_stateController).Set3DRootActive = false;
        ((PreFightStateController)m_stateController).PlayerActive = false;
        ((PreFightStateController)m_stateController).OpponentActive = false;
        ((PreFightStateController)m_stateController).PlayerController.UnloadAll();

        ((PreFightStateController)m_stateController).ScreenController.RemoveTimerCallBack();
		
	}
}
