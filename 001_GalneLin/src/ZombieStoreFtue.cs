/*
 * Coordinates the zombie lab tutorials for the store, health upgrade, weapon and armor steps.
 * SetCurrentState reads the saved step from the tutorial preferences, sets which tab buttons and
 * call-to-action markers are usable, greys out the zombie cards, and starts the matching step
 * manager. Back-button tab changes and the health upgrade callback write a new step into the
 * preferences and call SetCurrentState again. m_IsLock keeps a weapon or armor step from starting
 * twice, and ResetAll restores the buttons that step disabled.
 */
using UnityEngine;

public class ZombieStoreFtue : MonoBehaviour
{

	#region inspector variable
	[SerializeField]
	private MenuFTUEManager m_menuFtueMag = null;

	[SerializeField]
	private GameObject m_ZombieNewButton = null;

	[SerializeField]
	private GameObject m_ZombieButton = null;
	[SerializeField]
	private GameObject m_ZombieWeaponButton = null;
	[SerializeField]
	private GameObject m_ZombieArmorButton = null;

	[SerializeField]
	private ZombieStoreFtueManager m_zombieStoreFtue = null;
	[SerializeField]
	private ZombieWeaponFtueManager m_zombieWeaponFtue = null;
	[SerializeField]
	private ZombieArmorFtueManager m_zombieArmorFtue = null;
	[SerializeField]
	private ZombieUpGradeFtueManager m_zombieUpGradeFtue = null;

	[SerializeField]
	private LabEquipmentController m_TopBarControl = null;

	[SerializeField]
	private LabZombieHealthUpgradeController m_ZombieHealth = null;
	
	[SerializeField]
	private UIGrid m_grid = null;

	[SerializeField]
	private GameObject m_Achivement = null;
	[SerializeField]
	private GameObject m_profile = null;
	[SerializeField]
	private GameObject m_iapStore = null;
	[SerializeField]
	private GameObject m_BackButton = null;
	[SerializeField]
	private CallToAction m_BackButtonCallToAction = null;

	[SerializeField]
	private GameObject m_NextButton = null;
	[SerializeField]
	private CallToAction m_NextButtonCallToAction = null;

	[SerializeField]
	private BoxCollider[] m_disableIconButton = null;

	[SerializeField]
	private CallToAction m_weaponCall = null;
	[SerializeField]
	private CallToAction m_armorCall = null;


	#endregion

	#region private and protected variables

	/// <summary>
	/// A copy of the saved step is taken at each SetCurrentState. OnButtonSet reads it, so it must
	/// be assigned first.
	/// </summary>
	private ZombieStoreFtueState m_currentStoreState;
	private FtuePrefightDataManager m_ftuePreFightData = null;

	/// <summary>
	/// Set when a weapon or armor step starts; cleared only through ISLock.
	/// </summary>
	private bool m_IsLock = false;

	#endregion

	#region public variables

	public bool ISLock
	{
		get
		{
			return m_IsLock;
		}
		set
		{
			m_IsLock = value;
		}
	}


	public MenuFTUEManager MenuFTUEManagerRef
	{
		get
		{
			return m_menuFtueMag;
		}
	}

	#endregion

	#region private and protected methods
	// Use this for initialization
	void Start () 
	{ 
		// Start runs once, so this subscription is added a single time.
		m_menuFtueMag.OnBackCallFtue += OnDeactiveBackCallToAction;
	}
	// Update is called once per frame
	void Update () 
	{
	}

	void OnEnable()
	{
		m_TopBarControl.OnClickBackButton += onChangeState;
		if(GalneLin.GameManager.Instance.ISZombieUpGradeFTUE)
		{
			// The callback is assigned, not added, and only while the upgrade tutorial is pending.
			// OnHealthUpGrade clears it, so it fires once.
			m_ZombieHealth.ZombieFtueHealthUpGrade = OnHealthUpGrade;
		}
	}

	void OnDisable()
	{
		m_TopBarControl.OnClickBackButton -= onChangeState;
	}

	void OnDestroy()
	{

	}

	void OnDeactiveBackCallToAction()
	{
		OnBackCalltoAction(false);
	}

	void OnHealthUpGrade()
	{
		// Saves the upgrade step and its buy sub-state before SetCurrentState reads them back.
		GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieStoreFtueState = ZombieStoreFtueState.ZOMBIE_UPGRADE;
		GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.CurrentZombieUpgradeState 
			= ZombieUpGradeStae.UPGRADE_BUY;
		m_zombieUpGradeFtue.m_isSelfUpgrade = true;
		SetCurrentState();
		m_ZombieHealth.ZombieFtueHealthUpGrade = null;
	}

	void onChangeState(LabEquipmentController.eEquipmentStates _tab)
	{
		if(_tab == LabEquipmentController.eEquipmentStates.SelectionScreen)
		{
			// While a weapon or armor step is locked, returning to the selection screen starts
			// nothing new.
			if(!m_IsLock)
			{
				// If both tutorials are pending, the selected tab decides which one starts.
				if(GalneLin.GameManager.Instance.ISZombieWeaponFTUE && m_menuFtueMag.GetLabManager.LabManager.SelectedTab == eStoreTab.Weapons)
				{
					GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieStoreFtueState = ZombieStoreFtueState.ZOMBIE_WEAPONE;
					SetCurrentState();
				}
				else if(GalneLin.GameManager.Instance.ISZombieArmorFTUE && m_menuFtueMag.GetLabManager.LabManager.SelectedTab == eStoreTab.Armors)
				{
					GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieStoreFtueState = ZombieStoreFtueState.ZOMBIE_ARMOR;
					SetCurrentState();
				}
			}
		}
	}

	void OnButtonSet(GalneLin.LeagueMode _LeageMode)
	{
		FightMode _fight = (FightMode)_LeageMode.GetFightFromKey("fight_1");


		// Until the armor and weapon prerequisite is saved, the new, weapon and armor buttons stay
		// disabled with no markers, and nothing below runs.
		if(!GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetArmorWeaponPre)
		{
			ButtonEnabled(m_ZombieNewButton, false);
			ButtonEnabled(m_ZombieArmorButton, false);
			ButtonEnabled(m_ZombieWeaponButton, false);
			OnCallToActionEnabled(m_weaponCall, false);
			OnCallToActionEnabled(m_armorCall, false);
			return;
		}


		// A pending step gets its button and marker enabled unless it is the step being run now.
		// Example: with weapon pending and the current state ZOMBIE_ARMOR, the weapon button and
		// marker are enabled.
		if(GalneLin.GameManager.Instance.ISZombieArmorFTUE && m_currentStoreState != ZombieStoreFtueState.ZOMBIE_ARMOR)
		{
			OnCallToActionEnabled(m_armorCall, GalneLin.GameManager.Instance.ISZombieArmorFTUE);
			ButtonEnabled(m_ZombieArmorButton, true);
		}
		if(GalneLin.GameManager.Instance.ISZombieWeaponFTUE && m_currentStoreState != ZombieStoreFtueState.ZOMBIE_WEAPONE)
		{
			OnCallToActionEnabled(m_weaponCall, GalneLin.GameManager.Instance.ISZombieWeaponFTUE);
			ButtonEnabled(m_ZombieWeaponButton, true);
		}
	}

	void OnCallToActionEnabled(CallToAction _cat, bool _flag)
	{
		_cat.StartCallToAction = _flag;
		_cat.gameObject.SetActive(_flag);
	}

	#endregion

	#region public methods

	public void SetCurrentState()
	{
		m_currentStoreState = GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieStoreFtueState;
		gameObject.SetActive(true);

		// Created once and kept for later calls.
		if(m_ftuePreFightData == null)
		{
			m_ftuePreFightData = new FtuePrefightDataManager();
		}

		// Takes the league manager by mode and passes league_1 to OnButtonSet.
		GalneLin.LeagueManager _leagmgr = (GalneLin.LeagueManager)GalneLin.GameManager.Instance.GameModeManagersList[eGameMode.LEAGUE];
		GalneLin.LeagueMode _league = _leagmgr.GetLeague("league_1");
		
	
		OnButtonSet(_league);
		switch(m_currentStoreState)
		{
		case ZombieStoreFtueState.ZOMBIE_STORE:
			if(GalneLin.GameManager.Instance.ISZombieStoreFTUE)
			{
				ButtonEnabled(m_ZombieNewButton, false);
				// Invoke with zero delay runs the card lock on a later update, not inside this
				// call. The method is looked up by name.
				Invoke("ZombieCardColider", 0.0f);
				m_zombieStoreFtue.SetPhaseToCurrent();
			}
			break;
		case ZombieStoreFtueState.ZOMBIE_UPGRADE:
			if(GalneLin.GameManager.Instance.ISZombieUpGradeFTUE)
			{
				Invoke("ZombieCardColider", 0.0f);
				m_zombieUpGradeFtue.PhaseStart();
			}
			break;
		case ZombieStoreFtueState.ZOMBIE_WEAPONE:
			// m_IsLock is set before the step starts, so a second call for the same step does
			// nothing until the lock is cleared.
			if(m_zombieWeaponFtue != null && GalneLin.GameManager.Instance.ISZombieWeaponFTUE && !m_IsLock)
			{
				m_IsLock = true;
				Invoke("ZombieCardColider", 0.0f);
				// Only the weapon tab stays usable while its step runs. ResetAll with
				// ZOMBIE_WEAPONE re-enables the three buttons disabled here.
				ButtonEnabled(m_ZombieNewButton, false);
				ButtonEnabled(m_ZombieArmorButton, false);
				ButtonEnabled(m_ZombieButton, false);
				OnCallToActionEnabled(m_weaponCall, false);
				OnCallToActionEnabled(m_armorCall, false);
				m_zombieWeaponFtue.SetPhaseToCurrent();
			}
			
			break;
		case ZombieStoreFtueState.ZOMBIE_ARMOR:
			if(m_zombieArmorFtue != null && GalneLin.GameManager.Instance.ISZombieArmorFTUE && !m_IsLock)
			{
				m_IsLock = true;
				Invoke("ZombieCardColider", 0.0f);
				// Mirrors the weapon case, with the armor tab left usable.
				ButtonEnabled(m_ZombieNewButton, false);
				ButtonEnabled(m_ZombieWeaponButton, false);
				ButtonEnabled(m_ZombieButton, false);
				OnCallToActionEnabled(m_weaponCall, false);
				OnCallToActionEnabled(m_armorCall, false);
				m_zombieArmorFtue.SetPhaseToCurrent();
			}
			break;
		default:
			break;

		}
	}

	void ZombieCardColider()
	{
		DisableZombieCardCollider(true);
	}

	/// <summary>
	/// With true, each grid child shows its disabled background and loses its collider; false
	/// reverses both. A child without one of these components skips that part.
	/// </summary>
	public void DisableZombieCardCollider(bool _flag = true)
	{
		for(int i = 0; i < m_grid.transform.childCount; i++)
		{
			GameObject _go = m_grid.transform.GetChild(i).gameObject;
			LabZombieItemStructure _zobj = _go.GetComponent<LabZombieItemStructure>();
			if(_zobj != null)
			{
				_zobj.DisabledBg = _flag;
			}
			BoxCollider _box = _go.GetComponent<BoxCollider>();
			if(_box != null)
			{
				_box.enabled = !_flag;
			}
		}
	}

	/// <summary>
	/// Re-enables the buttons that the matching SetCurrentState case disabled. It leaves m_IsLock
	/// and the markers unchanged.
	/// </summary>
	public void ResetAll(ZombieStoreFtueState _state)
	{
		switch(_state)
		{
		case ZombieStoreFtueState.ZOMBIE_WEAPONE:
				ButtonEnabled(m_ZombieButton, true);
				ButtonEnabled(m_ZombieNewButton, true);
				ButtonEnabled(m_ZombieArmorButton, true);
				break;

		case ZombieStoreFtueState.ZOMBIE_ARMOR:
				ButtonEnabled(m_ZombieButton, true);
				ButtonEnabled(m_ZombieNewButton, true);
				ButtonEnabled(m_ZombieWeaponButton, true);
				break;
		default:
			break;
		}
	}

	public void ButtonEnabled(GameObject _obj, bool _flag)
	{
		BoxCollider _coll = _obj.GetComponent<BoxCollider>();
		if(_coll!= null)
		{
			_coll.enabled = _flag;
		}
		TabButton _btn = _obj.GetComponent<TabButton>();
		_btn.SetDisableColor(!_flag);
	}

	/// <summary>
	/// Example: OnHudButton(true) enables achievements at once and the profile after 0.5 s, and
	/// leaves the IAP store disabled. The store follows the flag only when _storeFlag is true.
	/// OnHudButton(false) disables all three at once.
	/// </summary>
	public void OnHudButton(bool _flag, bool _storeFlag = false)
	{
		HudTab(m_Achivement, _flag);
		if(_flag)
		{
			// Delayed through Invoke by name, so renaming profileBtn breaks it.
			Invoke("profileBtn",0.5f);
		}
		else
		{
			HudTab(m_profile, _flag);
		}
		
		if(!_storeFlag)
		{
			HudTab(m_iapStore, false);
		}
		else
		{
			HudTab(m_iapStore, _flag);
		}
	}

	void profileBtn()
	{
		HudTab(m_profile, true);
	}

	void HudTab(GameObject _obj, bool _flag)
	{
		BoxCollider _coll = _obj.GetComponent<BoxCollider>();
		if(_coll != null)
		{
			_coll.enabled = _flag;
		}
		HudTabButton _btn = _obj.GetComponent<HudTabButton>();
		if(_btn != null)
		{
			_btn.SetDisableColor(!_flag);
		}
	}
	/// <summary>
	/// The collider and marker follow the flag for the given object, but the disabled tint is
	/// always set on the next button.
	/// </summary>
	void OnStoreTabButtonEnable(GameObject _obj , CallToAction _cta, bool _flag)
	{
		BoxCollider _coll = _obj.GetComponent<BoxCollider>();
		if(_coll != null)
		{
			_coll.enabled = _flag;
		}

		if(_cta != null)
		{
			_cta.gameObject.SetActive(_flag);
			_cta.StartCallToAction = _flag;
		}

		LabTabButton _btn = m_NextButton.GetComponent<LabTabButton>();
		_btn.SetDisableColor(!_flag);
	}

	void OnNextClicked( GameObject a_obj)
	{
		AnalyticsEventHandler.FtueSingle("ZombieBoughtNext");
		// The handler removes itself, so the analytics event is sent once per subscription.
		UIEventListener.Get(m_NextButton).onClick -= OnNextClicked;
	}

	public void OnNextCalltoAction(bool _flag)
	{
		// If the next button is inactive, the back button and its marker are shown instead. Each
		// call made while the next button is active adds one more click subscription.
		if(_flag)
		{
			if(m_NextButton.activeSelf)
			{
				OnStoreTabButtonEnable(m_NextButton, m_NextButtonCallToAction, true);
				UIEventListener.Get(m_NextButton).onClick += OnNextClicked;
			}
			else
			{
				OnHudBackButtonEnabled(true);
			}
		}
		else
		{
			OnStoreTabButtonEnable(m_NextButton, m_NextButtonCallToAction, false);
		}
	}

	public void OnHudBackButtonEnabled(bool _flag)
	{
		m_BackButton.SetActive(_flag);
		OnBackCalltoAction(_flag);
	}

	/// <summary>
	/// The back marker is optional. OnDeactiveBackCallToAction uses this method to hide only the
	/// marker and leaves the back button as it is.
	/// </summary>
	void OnBackCalltoAction(bool _flag)
	{
		if(m_BackButtonCallToAction != null)
		{
			m_BackButtonCallToAction.gameObject.SetActive(_flag);
			m_BackButtonCallToAction.StartCallToAction = _flag;
		}
	}

	/// <summary>
	/// Sets every listed icon collider to the flag; the array must be assigned.
	/// </summary>
	public void OnEnableZombieIcon(bool _flag)
	{
		for(int i =0; i < m_disableIconButton.Length; i++)
		{
			m_disableIconButton[i].enabled = _flag;
		}
	}
	#endregion
}
