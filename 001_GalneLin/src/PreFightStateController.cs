/*
 * Drives the pre-fight state: it builds the PreFightUIManager, loads the player and opponent 3D
 * zombies, and runs the entry transition. CreatePreFightManager has to come first, since the
 * manager it creates is read by LoadPlayerOpponentZombie, the position properties and
 * PlayTransitionAnim. PlayTransitionAnim hands this controller to the transition controller, which
 * calls OnScreenTransitionDone when its animation finishes. That callback then checks equipment
 * durability and tells the screen controller the transition has ended.
 */
using UnityEngine;
using GalneLin;

public class PreFightStateController :UIControllerBase 
{
	#region PROPERTIES

	[SerializeField] private PreFightUIManager m_prefightUIManager;
	[SerializeField] private PrefightScreenController m_prefightScreenController;
	[SerializeField] private GameObject m_playerRoot;
	[SerializeField] private GameObject m_opponentRoot;
	[SerializeField] private GameObject m_3dRoot;

	[SerializeField] private RuntimeAnimatorController m_mecanimController;

	[SerializeField] private MenuMeshController m_meshController;

	[SerializeField] private Player3DController m_playerController;
	[SerializeField] private Opponent3DController m_oppController;
	[SerializeField] private EquipmentDurabilityAlertController m_equipmentDurabilityAlertController;

	[SerializeField] private PreFightScreenTransitionController m_screenTransition;

	public bool Set3DRootActive
	{
		set{m_3dRoot.SetActive(value);}
	}

	public bool PlayerActive
	{		
		set{m_playerRoot.SetActive(value);}
	}

	public bool OpponentActive
	{		
		set{m_opponentRoot.SetActive(value);}
	}

	public Player3DController PlayerController
	{
		get{ return m_playerController; }
	}

	public GameObject PlayerGO
	{
		get{ return m_playerRoot; }
	}

	/// <summary>
	/// Computed on each read from the player controller and the current zombie config, so it
	/// follows config changes.
	/// </summary>
	public Vector3 PlayerPosition
	{
		get{ return m_playerController.GetCharacterPosition(m_prefightUIManager.PlayerCurrentZombieConfig);}
	}

	public Vector3 OpponentPosition
	{
		get{ return m_oppController.GetCharacterPosition(m_prefightUIManager.OpponentZombieConfig);}
	}

	public PrefightScreenController ScreenController
	{
		get{ return m_prefightScreenController;}
	}

	public EquipmentDurabilityAlertController EquipmentDurabilityAlertController
	{
		get{ return m_equipmentDurabilityAlertController;}
	}

	#endregion

	#region PRIVATE_METHODS

	public PreFightUIManager uiManager
	{
		get { return m_prefightUIManager;}
	}

	/// <summary>
	/// Drops the manager reference so it is not kept after this object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		m_prefightUIManager = null;
	}

	#endregion

	#region PUBLIC_METHODS
	public void LoadPlayerOpponentZombie()
	{

		m_playerController.LoadZombie((GalneLin.AbstractZombieConfig)m_prefightUIManager.PlayerCurrentZombieConfig,pelroTixCharLocation.Prefight);
		m_oppController.LoadZombie(m_prefightUIManager.OpponentZombieConfig,pelroTixCharLocation.Prefight);
	}

	/// <summary>
	/// m_stateBase must actually be a PrefightState, and its MenuController a MainMenuUIController,
	/// or the casts throw InvalidCastException. The screen controller gets the fight and store
	/// handlers and the manager before SetScreen runs.
	/// </summary>
	public void CreatePreFightManager()
	{
		m_prefightUIManager = new PreFightUIManager();
		m_prefightUIManager.UIController = (MainMenuUIController)m_stateBase.MenuController;
		m_prefightUIManager.StateController = this;

		m_prefightScreenController.RegisterCallBackForStoreAndFight(m_prefightUIManager.FightClicked,m_prefightUIManager.StoreClicked);
		m_prefightScreenController.PreFightUIManager = m_prefightUIManager;
		m_prefightScreenController.SetScreen((PrefightState)m_stateBase);

	}

	/// <summary>
	/// With no manager, nothing animates and OnScreenTransitionDone is never reached.
	/// </summary>
	public void PlayTransitionAnim()
	{
		m_screenTransition.PrefightScreenController = m_prefightScreenController;
		m_screenTransition.PrefightStateController = this;
		if (m_prefightUIManager != null)
		{
			m_screenTransition.InitialiseTransition (m_prefightUIManager);
		}
	}

	public void OnScreenTransitionDone()
	{
		m_prefightUIManager.CheckForDurabilityAlert ();
		m_prefightScreenController.OnTransitionDone ();
	}
	#endregion
}
