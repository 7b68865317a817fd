/*
 * Routes menu state changes to the tutorial managers for each screen. Start sets OnMenuStateChange
 * as the UI controller's state-change callback, and OnDestroy clears it. On every change the
 * tutorial of the state being left is torn down first, then the one for the new state is started.
 * The states covered are prefight and league phases, the result tutorial, the zombie store and,
 * when the game manager's flag is set, the sunshine tutorial.
 */
using UnityEngine;
using Custom.UFE;

public class MenuFTUEManager : MonoBehaviour {

	[SerializeField]
	MainMenuUIController 				m_uiController;

	[SerializeField]
	PreFightStateController m_prefightController = null;

	[SerializeField]
	LabManagerController 				m_labManagerController = null;

	[SerializeField]
	PrefightFtueManager        			m_prefightFtueManager  = null;

	[SerializeField]
	LeagueSelectionFtueManager 			m_leagueSelectionFtue = null;

	[SerializeField]
	FtueResult					 		m_resultFtue  = null;

	[SerializeField]
	ZombieStoreFtue						m_zombieStoreFtue=null;

	[SerializeField]
	FtueSunshineManager					m_ftueSunshine=null;

	public System.Action				OnBackCallFtue;

	public LabManagerController GetLabManager
	{
		get {return m_labManagerController;}
	}

	public ZombieStoreFtue GetZombieStoreFtue
	{
		get{return m_zombieStoreFtue;}
	}

	public MainMenuUIController MenuUIControllerRef
	{
		get {return m_uiController;}
	}

	void Start ()
	{
		// Plain assignment, so it replaces any other callback on the controller.
		m_uiController.StateChangeCallBack = OnMenuStateChange;


	}

	void OnEnable()
	{
	}
	
	void OnDestroy()
	{
		m_uiController.StateChangeCallBack = null;
	}



	void OnMenuStateChange(GalneLin.eMenuStates a_currentState, GalneLin.eMenuStates a_previousState)
	{
		ResetMenuStateOnLeave(a_previousState);

		switch (a_currentState) {
			case GalneLin.eMenuStates.PRE_FIGHT:
				m_prefightFtueManager.SetCurrentPhase();
				break;
			case GalneLin.eMenuStates.LEAGUE_SELECTION:
				m_leagueSelectionFtue.SetCurrentPhase();
				// OnBackCallFtue fires both on entering and on leaving league selection.
				if(OnBackCallFtue != null)
					OnBackCallFtue();
				break;
			case GalneLin.eMenuStates.RESULT:
				m_resultFtue.OnActiveResultFtue(true);
				break;
			case GalneLin.eMenuStates.LAB:
				m_zombieStoreFtue.SetCurrentState();
				break;
			case GalneLin.eMenuStates.SUNSHINE_ANIM:
				if(GalneLin.GameManager.Instance.ISSunshineFTUE)
					m_ftueSunshine.gameObject.SetActive(true);
				break;
				default:
				break;
		}
	}

	void ResetMenuStateOnLeave(GalneLin.eMenuStates a_previousState)
	{
		switch (a_previousState) {
			case GalneLin.eMenuStates.PRE_FIGHT:
				m_prefightFtueManager.LeaveCurrentPhase();
				break;
			case GalneLin.eMenuStates.LEAGUE_SELECTION:
				m_leagueSelectionFtue.LeaveCurrentPhase();
				if(OnBackCallFtue != null)
					OnBackCallFtue();
				break;
			case GalneLin.eMenuStates.RESULT:
			// Leaving either RESULT or NONE turns the result tutorial off.
			case GalneLin.eMenuStates.NONE:
				m_resultFtue.OnActiveResultFtue(false);
				break;
			case GalneLin.eMenuStates.LAB:
				// Leaving the lab deactivates the store tutorial object itself.
				m_zombieStoreFtue.gameObject.SetActive(false);
				break;
			case GalneLin.eMenuStates.SUNSHINE_ANIM:
				m_ftueSunshine.gameObject.SetActive(false);
				break;
				default:
				break;
		}
	}

	void CallZombieStore()
	{
		// Same step as the LAB case of OnMenuStateChange.
		m_zombieStoreFtue.SetCurrentState();
	}
}
