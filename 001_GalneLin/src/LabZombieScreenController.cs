/*
 * Switches the zombie lab between its selection, stats and bio sub-screens, held in
 * m_ZombieScreens at indices 0, 1 and 2 in eZombieLabStates order. ChangeState hides the current
 * screen unless the state is Max. It then shows the new screen, hands it the lab manager
 * controller, starts the stats or bio transition, records the state and raises SelectionChange.
 * ChangeToPreviousState steps back from bio to stats and from stats to selection. Reset fills the
 * fields from child objects.
 */
using System;
using I2.Loc;
using GalneLin;
using UnityEngine;

public class LabZombieScreenController : UIControllerBase
{
	public enum eZombieLabStates
	{
		SelectionScreen,
		StatsScreen,
		BioScreen,
		/// <summary>
		/// ChangeState skips hiding when the current state is Max, because Max has no entry in
		/// m_ZombieScreens.
		/// </summary>
		Max
	}

	[SerializeField]
	private GameObject[] m_ZombieScreens;

	private eZombieLabStates m_currentZombieLabState;

	[SerializeField]
	private LabManagerController m_labMgrController;

	[SerializeField]
	public LabSelectionScreenController m_labSelectionScreenController;

	[SerializeField]
	public LabZombieStatsController m_labStatsScreenController;

	[SerializeField]
	public LabZombieBioController m_labBioController;

	[SerializeField]
	private ZombieDetailTransitionController m_zombieDetailTransitioController;

	[SerializeField]
	private ZombieBioTransitionController m_zombieBioTransitionController;

	public Action<eZombieLabStates> SelectionChange;

	public LabManagerController LabMgrController
	{
		set
		{
			m_labMgrController = value;
		}
	}

	public eZombieLabStates ZombieState
	{
		get
		{
			return m_currentZombieLabState;
		}
		set
		{
			m_currentZombieLabState = value;
		}
	}

	public LabZombieStatsController ZombieStatsController
	{
		get
		{
			return m_labStatsScreenController;
		}
	}

	public void ChangeState(eZombieLabStates a_newState)
	{
		if (m_currentZombieLabState != eZombieLabStates.Max)
		{
			m_ZombieScreens[(int)m_currentZombieLabState].SetActive(false);
		}
		switch (a_newState)
		{
		case eZombieLabStates.SelectionScreen:
			m_ZombieScreens[0].SetActive(true);
			m_labSelectionScreenController.SetSelectionTab(true);
			m_labSelectionScreenController.LabController = m_labMgrController;
			m_labSelectionScreenController.SetZombieScreen();
			break;
		case eZombieLabStates.StatsScreen:
			// The stats screen is configured and its transition initialised before its object is
			// activated, and the animation plays only after activation.
			m_labStatsScreenController.LabController = m_labMgrController;
			m_labStatsScreenController.SetScreen();
			m_zombieDetailTransitioController.InitialiseTransition();
			m_ZombieScreens[1].SetActive(true);
			m_zombieDetailTransitioController.PlayTransitionAnimation();
			break;
		case eZombieLabStates.BioScreen:
			m_ZombieScreens[2].SetActive(true);
			m_labBioController.LabController = m_labMgrController;
			m_labBioController.SetScreen();
			m_zombieBioTransitionController.InitialiseTransition();
			break;
		}
		m_currentZombieLabState = a_newState;
		if (this.SelectionChange != null)
		{
			this.SelectionChange(a_newState);
		}
	}

	public void LeaveState()
	{
		// Only the selection screen's object is hidden here. The stats and bio screens are left to
		// their controllers' LeaveScreen, and the stats screen gets true here but false from
		// OnBioSelected.
		switch (m_currentZombieLabState)
		{
		case eZombieLabStates.SelectionScreen:
			m_labSelectionScreenController.LeaveScreen();
			m_ZombieScreens[0].SetActive(false);
			break;
		case eZombieLabStates.StatsScreen:
			m_labStatsScreenController.LeaveScreen(true);
			break;
		case eZombieLabStates.BioScreen:
			m_labBioController.LeaveScreen();
			break;
		}
	}

	public void Init()
	{
		m_ZombieScreens[0].SetActive(false);
		m_ZombieScreens[1].SetActive(false);
		m_ZombieScreens[2].SetActive(false);
	}

	public void SetInitialState()
	{
		// Init hides all three screens first, so the stored state is shown again from a clean
		// start.
		Init();
		ChangeState(m_currentZombieLabState);
	}

	public void OnBioSelected()
	{
		m_labStatsScreenController.LeaveScreen(false);
		ChangeState(eZombieLabStates.BioScreen);
	}

	public bool ChangeToPreviousState()
	{
		// Returns false with no state change when the current state is the selection screen or
		// Max.
		switch (m_currentZombieLabState)
		{
		case eZombieLabStates.StatsScreen:
			ChangeState(eZombieLabStates.SelectionScreen);
			return true;
		case eZombieLabStates.BioScreen:
			ChangeState(eZombieLabStates.StatsScreen);
			return true;
		default:
			return false;
		}
	}

	public void Reset()
	{
		// The selection controller is found under a child named "ZombieSelectionScreen". The
		// others are the first matching component in the children, and the array is filled in
		// eZombieLabStates order.
		m_labSelectionScreenController = base.transform.Find("ZombieSelectionScreen").GetComponentInChildren<LabSelectionScreenController>();
		m_labStatsScreenController = base.transform.GetComponentInChildren<LabZombieStatsController>();
		m_labBioController = base.transform.GetComponentInChildren<LabZombieBioController>();
		m_ZombieScreens = new GameObject[3];
		m_ZombieScreens[0] = m_labSelectionScreenController.gameObject;
		m_ZombieScreens[1] = m_labStatsScreenController.gameObject;
		m_ZombieScreens[2] = m_labBioController.gameObject;
		m_zombieBioTransitionController = base.transform.GetComponentInChildren<ZombieBioTransitionController>();
		m_zombieDetailTransitioController = base.transform.GetComponentInChildren<ZombieDetailTransitionController>();
	}
}
