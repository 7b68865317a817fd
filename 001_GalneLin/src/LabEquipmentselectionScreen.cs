using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Manager class for the lab equipment selection screen
/// </summary>
public class LabEquipmentselectionScreen : MonoBehaviour
{
	#region VARIABLES
	[SerializeField]
	private GalneLin.eZombieType m_currentSelectedClass;

	[SerializeField]
	private UIScrollView m_scrollView;

	[SerializeField]
	private UIGrid m_gridEquipment;

	[SerializeField]
	private GameObject m_equipmentPrefAbs;

	[SerializeField]
	private LabManagerController m_labMgrController;

	[SerializeField]
	private LabClassSelector m_classSelector;

	[SerializeField]
	private GameObject m_commonRoot;

	[SerializeField]
	private LabScrollController m_labScrollController;

	/// <summary>
	/// The equip objects which needs to be recycled
	/// </summary>
	[SerializeField]
	private BetterList<Transform> m_equipItemsPool;

	// The Game Object which can get the snap at the top of the scroll view
	GameObject m_centerGameObject;

	// The class object context which needs to be called when loaded this page
	private LabEquipmentCardCreator m_equipmentCardCreator;

	//The equipment parent object which needs to be put on screen initially
	private Equipment m_equipmentTobeHighlightedOnScreen;

	//Store the objects for which the call needs to be displayed
	List<LabItemStructure> m_cardsToBeGivenCTA;

	//The class whose equipment is shown in the store
	private GalneLin.eZombieType m_classToSelectInstore;

	//The equipment list which is displayed on screen
	private Dictionary<string, EquipmentBase> m_equipmentList;

	//Number of items present in the grid initially
	private int m_initialItemsInList;

	//Whether the screen is being left to go to the equip detail page
	private bool m_ismovingToEquipDetail;
	#endregion

	/// <summary>
	/// Delay between each items to be animated
	/// </summary>
	[SerializeField]
	private float m_delay = 0.1f;

	#region PROPERTIES
	public LabManagerController LabController
	{
		set { m_labMgrController = value; }
	}

	public List<LabItemStructure> CTACards
	{
		get { return m_cardsToBeGivenCTA; }
	}

	public UIGrid EquipmentGrid
	{
		get { return m_gridEquipment; }
	}
	#endregion
	#region UNITY_FRAMEWORK_METHODS
	void Start()
	{

	}

	/// <summary>
	/// Registering replaces any earlier handler, because the selector keeps a single callback, so
	/// this screen is the only listener while it is enabled.
	/// </summary>
	private void OnEnable()
	{
		//Register for class change event
		m_classSelector.RegisterCallbackOnZombieTypeSelection(OnClassChange);
		m_commonRoot.SetActive(true);
	}

	private void OnDisable()
	{
		// This clears the selector's callback whatever handler is held, so disabling another
		// listener would also drop this screen's registration.
		m_classSelector.UnRegisterCallbackOnZombieTypeSelection(OnClassChange);
	}
	// Update is called once per frame
	void Update()
	{
	}

	private void OnDestroy()
	{
		//This is done because in some occassion this callback does not get null at the end so get cleared manually
		m_gridEquipment.onReposition = null;
	}
	#endregion

	#region PUBLIC_METHODS
	/// <summary>
	/// Need to do clean up on leaving this screen
	/// </summary>
	public void LeaveScreen()
	{
		// The highlight animations are stopped before the card creator and the pooled cards are
		// released, so no card keeps animating while hidden.
		StartCTAOnSelectedCards(false);
		//Unregister events
		if (m_equipmentCardCreator != null)
		{
			m_equipmentCardCreator.RemoveTimerCallBack();
			m_equipmentCardCreator.OnItemSelected = null;
			m_equipmentCardCreator = null;
		}

		// Leaving for the detail page keeps the current scroll position. Leaving any other way
		// marks the tab to re-snap on the next visit.
		if (!m_ismovingToEquipDetail)
			m_labMgrController.SetIsToSnapArray(m_labMgrController.LabManager.SelectedTab, true);

		//Remove the old objects
		CleanUsedObjectsEquipment();

		//Disable this object
		m_scrollView.gameObject.SetActive(false);
		m_labScrollController.ResetScroll();
	}

	/// <summary>
	/// Do the necessary actions to gets screen displayed onto screen
	/// </summary>
	public void SetEquipmentScreen()
	{
		m_equipmentTobeHighlightedOnScreen = null;
		m_ismovingToEquipDetail = false;
		//Initialise cards here
		if (m_labMgrController.IsToSnapCard(m_labMgrController.LabManager.SelectedTab))
		{
			m_classSelector.Reset();
			DecideClassToBeSelectedInStore();
		}
		else
		{
			InitialiseCards();
		}
	}
	#endregion
	#region PRIVATE_METHODS
	/// <summary>
	/// Initialise the cards to be displayed on screen
	/// </summary>
	private void InitialiseCards()
	{
		//Get the list of items which needs to be loaded
		int l_cardIndex = 0;
		// The returned order (equipped, owned, not purchased) decides card order, and with it
		// which card DecideCenterItem sees first.
		m_equipmentList = m_labMgrController.LabManager.GetEquipmentForClassInEquippedOwnedNonPurchasedOrder(m_classToSelectInstore);

		//Based On this set the grid
		SetGridTransform();

		//Create and register to receive various events required
		CreateInitialiseLabEquipmentCardCreator();

		//Allocate memory for raising callToAction 
		AllocateMemoryForCTAObjectArray();

		//Register For Callbacks to needed events
		m_equipmentCardCreator.OnItemSelected = OnItemSelected;

		//Loop through the ,list and build the cards
		foreach (KeyValuePair<string, EquipmentBase> pair in m_equipmentList)
		{
			//Get the Game object
			GameObject l_equipmentGO = m_equipItemsPool[l_cardIndex].gameObject;

			// If Armour and not for the class selected, we will not show card for that equipment
			if (m_labMgrController.LabManager.SelectedTab == eStoreTab.Armors && m_labMgrController.LabManager.GetZombieConfig(((Equipment)pair.Value).ZombieKey).MyZombie.IsToUnlockOnDefeat)
			{
				// Skipped armour does not use a pool slot. That slot is reused by the next
				// equipment entry.
				continue;
			}

			m_equipmentCardCreator.SetEquipmentItem(l_equipmentGO, (Equipment)pair.Value, m_labMgrController.LabManager.SelectedTab);

			DecideCenterItem((Equipment)pair.Value, l_equipmentGO);

			l_cardIndex++;
		}

		// On a snap, the grid is first laid out with inactive children included so the leftmost
		// position is fixed. Centering then waits for the onReposition callback.
		if (m_labMgrController.IsToSnapCard(m_labMgrController.LabManager.SelectedTab))
		{
			m_gridEquipment.hideInactive = false;
			m_gridEquipment.Reposition(); // We need to do this to set the left most object

			m_gridEquipment.onReposition = OnRepose;
		}
		else
		{
			OnScreenSet();
		}

		// The snap request is consumed here, so later rebuilds of this tab keep their scroll
		// position until something sets the flag again.
		m_labMgrController.SetIsToSnapArray(m_labMgrController.LabManager.SelectedTab, false);
	}

	/// <summary>
	/// Callback on Grid Reposition
	/// </summary>
	void OnRepose()
	{
		// Inactive cards are hidden again before centering, so only the filled cards take part in
		// the layout.
		m_gridEquipment.hideInactive = true;
		// m_centerGameObject comes from DecideCenterItem, which runs during the card loop.
		m_labScrollController.SetCenterOnChild(m_centerGameObject);
		OnScreenSet();
	}

	/// <summary>
	/// Set visibility of scroll view and start easing of items
	/// </summary>
	void OnScreenSet()
	{
		m_scrollView.gameObject.SetActive(true);
		StartCTAOnSelectedCards();
	}

	/// <summary>
	/// Createss and initialises the object of lab equipment card object
	/// </summary>
	private void CreateInitialiseLabEquipmentCardCreator()
	{
		m_equipmentCardCreator = new LabEquipmentCardCreator();
		m_equipmentCardCreator.LabMgrController = m_labMgrController;
		m_equipmentCardCreator.EquipmentPool = m_equipItemsPool;
	}

	/// <summary>
	/// Sets the equipment tab visibility
	/// </summary>
	/// <param name="a_flag"></param>
	public void SetSelectionTab(bool a_flag)
	{
		m_commonRoot.SetActive(a_flag);
	}

	/// <summary>
	/// Decides the class of the equipment to be selected.
	/// </summary>
	private void DecideClassToBeSelectedInStore()
	{
		//Decide which class needs to be shown
		m_classToSelectInstore = m_labMgrController.LabManager.PlayerEquippedZombieConfig.MyZombie.Type;

		m_classSelector.ToggleSelectedClass(m_classToSelectInstore);
	}

	/// <summary>
	/// Decide which card to be in center 
	/// </summary>
	/// <param name="a_equipment"></param>
	private void DecideCenterItem(Equipment a_equipment, GameObject a_equipGO)
	{
		//In case of weapon changes class no need to point to only equipped iteam
		if (m_labMgrController.LabManager.SelectedTab == eStoreTab.Weapons)
		{
			//If its null it no harm and just assign the first card
			if (m_equipmentTobeHighlightedOnScreen == null)
			{
				// The first weapon card becomes the fallback centre, so the centre is never left
				// null when no card matches the equipped class.
				m_equipmentTobeHighlightedOnScreen = a_equipment;
				m_centerGameObject = a_equipGO;
			}

			// During the weapon first-time flow, cards for the equipped class are highlighted, and
			// the equipped weapon takes the centre over the fallback.
			if (GalneLin.GameManager.Instance.ISZombieWeaponFTUE && a_equipment.ZombieType == m_labMgrController.LabManager.PlayerEquippedZombieConfig.MyZombie.Type)
			{
				//If its null it no harm and just assign the first card so as none of them get null
				if (m_equipmentTobeHighlightedOnScreen == null)
				{
					m_equipmentTobeHighlightedOnScreen = a_equipment;
					// false suppresses the selector callback. Otherwise OnClassChange would
					// rebuild the cards in the middle of this loop.
					m_classSelector.ToggleSelectedClass(a_equipment.ZombieType, false);
					m_centerGameObject = a_equipGO;

				}
				else if (a_equipment == (Equipment)m_labMgrController.LabManager.PlayerEquippedZombieConfig.MyWeapon)
				{
					m_equipmentTobeHighlightedOnScreen = a_equipment;
					m_centerGameObject = a_equipGO;
				}

				m_cardsToBeGivenCTA.Add(a_equipGO.GetComponent<LabItemStructure>());
			}
		}
		//For armor and skills depends upon the class
		else
		{
			// Armour only centres and highlights cards that belong to the equipped class. The
			// equipped armour replaces the first match as the centre.
			if (a_equipment.ZombieKey == m_labMgrController.LabManager.PlayerEquippedZombieConfig.MyZombie.Key)
			{
				if (m_equipmentTobeHighlightedOnScreen == null)
				{
					// The callback is suppressed here for the same reason, so the class button
					// changes without triggering a rebuild.
					m_classSelector.ToggleSelectedClass(a_equipment.ZombieType, false);
					m_centerGameObject = a_equipGO;
					m_equipmentTobeHighlightedOnScreen = a_equipment;
				}
				else if (a_equipment == (Equipment)m_labMgrController.LabManager.PlayerEquippedZombieConfig.MyArmor)
				{
					m_equipmentTobeHighlightedOnScreen = a_equipment;
					m_centerGameObject = a_equipGO;
				}

				m_cardsToBeGivenCTA.Add(a_equipGO.GetComponent<LabItemStructure>());
			}
		}
	}

	/// <summary>
	/// Based on the tab and its equipments it sets the grid and sets the object active or inactive wheather requried
	/// </summary>
	private void SetGridTransform()
	{
		// The pool is sized to the largest per-class weapon count. The same size is used for the
		// armour tab.
		int l_maxObjectsRequired = GetMaxCardsRequired();
		m_gridEquipment.hideInactive = false;
		//First get the list of all objects present
		m_equipItemsPool = m_gridEquipment.GetChildList();
		m_labScrollController.InitScrollController(m_equipItemsPool, m_scrollView, m_classSelector);

		// The first pool size seen is recorded once. CleanUsedObjectsEquipment uses it to tell
		// original children from ones added later.
		if (m_initialItemsInList == 0)
			m_initialItemsInList = m_equipItemsPool.size;
		//No we have to set how many object to instantitate
		if (m_equipItemsPool.size < l_maxObjectsRequired)
		{
			//We need to add the required object
			for (int counter = 0; counter < l_maxObjectsRequired - m_equipItemsPool.size; counter++)
			{
				NGUITools.AddChild(m_gridEquipment.gameObject, m_equipmentPrefAbs);
			}

			//Get the Child
			m_equipItemsPool = m_gridEquipment.GetChildList();
		}

		if (m_labMgrController.IsToSnapCard(m_labMgrController.LabManager.SelectedTab))
		{
			//We need to do centering on the left
			m_labScrollController.ReLeft();
			m_labScrollController.ResetScroll();
		}

		//Set active false till max loaded object
		for (int l_setCounter = 0; l_setCounter < l_maxObjectsRequired; l_setCounter++)
		{
			// Every slot starts inactive. SetEquipmentItem is expected to activate the ones it
			// fills.
			m_equipItemsPool[l_setCounter].gameObject.SetActive(false);
		}

		//Set other objects
		for (int l_setCounter = l_maxObjectsRequired; l_setCounter < m_equipItemsPool.size; l_setCounter++)
		{
			m_equipItemsPool[l_setCounter].gameObject.SetActive(false);
		}

		//Hide inactive objects again for reposition
		m_gridEquipment.hideInactive = true;
	}

	/// <summary>
	/// Gets the total cards required
	/// </summary>
	/// <returns>Max number of Cards Required</returns>
	int GetMaxCardsRequired()
	{
		int l_default = 0;
		int l_mauler = 0;
		int l_stalker = 0;
		foreach (KeyValuePair<string, EquipmentBase> weapon in m_labMgrController.LabManager.WeaponList)
		{
			if (((Equipment)weapon.Value).ZombieType == GalneLin.eZombieType.BRUTE)
			{
				l_default++;
				continue;
			}
			if (((Equipment)weapon.Value).ZombieType == GalneLin.eZombieType.MAULER)
			{
				l_mauler++;
				continue;
			}

			if (((Equipment)weapon.Value).ZombieType == GalneLin.eZombieType.STALKER)
			{
				l_stalker++;
			}
		}

		if (l_default >= l_mauler)
		{
			if (l_default >= l_stalker)
				return l_default;

			return l_stalker;
		}

		if (l_mauler >= l_stalker)
			return l_mauler;

		return l_stalker;
	}

	/// <summary>
	/// Allocates the memory for cta object array
	/// </summary>
	private void AllocateMemoryForCTAObjectArray()
	{
		//First remove the existing data
		if (m_cardsToBeGivenCTA != null)
		{
			m_cardsToBeGivenCTA = null;
		}

		// A fresh list is made on every build, so highlights from the previous class never carry
		// over.
		m_cardsToBeGivenCTA = new List<LabItemStructure>();
	}

	/// <summary>
	/// Callbacks the on ctacards needs to get started
	/// </summary>
	/// <param name="a_isToStart"></param>
	void StartCTAOnSelectedCards(bool a_isToStart = true)
	{
		if (m_cardsToBeGivenCTA != null)
		{
			for (int l_counter = 0; l_counter < m_cardsToBeGivenCTA.Count; l_counter++)
			{
				m_cardsToBeGivenCTA[l_counter].IsToStartCTAOnCard = a_isToStart;
			}
		}
	}

	/// <summary>
	/// Callback on class changed
	/// </summary>
	/// <param name="a_type">A type.</param>
	private void OnClassChange(GalneLin.eZombieType a_type)
	{
		m_classToSelectInstore = a_type;
		// A class change always asks for a snap, so the new list opens at its start or on its
		// centred card.
		m_labMgrController.SetIsToSnapArray(m_labMgrController.LabManager.SelectedTab, true);
		// Highlights on the old cards are turned off before the pool is reused for the new class.
		StartCTAOnSelectedCards(false);
		InitialiseCards();
	}

	/// <summary>
	/// Callbacks the on item selected.
	/// </summary>
	/// <param name="a_item">A item.</param>
	void OnItemSelected(LabItemStructure a_item)
	{
		// This flag tells LeaveScreen to keep the snap state, so coming back from the detail page
		// restores the same position.
		m_ismovingToEquipDetail = true;

		// Opening the item takes it off the monitored list.
		GalneLin.GameManager.Instance.MonitorSys.RemoveItemFromList(a_item.Key);

		m_labMgrController.SetIsToSnapArray(m_labMgrController.LabManager.SelectedTab, false);
		//Change the screen to to EQuip detail page
		m_labMgrController.OnItemSelectedFromSelectionScreen(m_labMgrController.LabManager.SelectedTab, a_item);
	}

	/// <summary>
	/// Hides the objects which are not used at the moment
	/// </summary>
	/// <param name="a_index">A index.</param>
	/// <param name="a_list">A list.</param>
	void SetUnusedObjects(int a_index, BetterList<Transform> a_list)
	{
		for (int counter = a_index; counter < a_list.size; counter++)
		{
			a_list[counter].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Cleans the used objects equipment.
	/// </summary>
	void CleanUsedObjectsEquipment()
	{
		if (m_equipItemsPool != null)
		{
			//Now inactivate unused objects
			for (int counter = 0; counter < m_equipItemsPool.size; counter++)
			{
				// The cast assumes every pooled card carries a LabEquipmentItemStructure. Any
				// other component would throw here.
				LabEquipmentItemStructure l_labItem = (LabEquipmentItemStructure)m_equipItemsPool[counter].gameObject.GetComponent<LabItemStructure>();

				l_labItem.Clean();

				if (l_labItem != null && l_labItem.Equipment != null)
				{
					l_labItem.Equipment.UpgradeDeliveredCallback = null;
				}

				// Children at indexes above the recorded initial count are destroyed, while the
				// rest are kept for reuse. With 5 initial children, index 5 is kept and index 6
				// onward is destroyed.
				if (counter > m_initialItemsInList)
					NGUITools.Destroy(l_labItem.gameObject);
			}

		}
	}
	#endregion
}

/// <summary>
/// Lab class button.
/// </summary>
public class LabClassButton : TabButton
{
	[SerializeField]
	private GalneLin.eZombieType m_type;

	[SerializeField]
	private LabClassSelector.AnimTweener m_animTweener;
	/// <summary>
	/// Gets the class of the zombie.
	/// </summary>
	/// <value>The class of the zombie.</value>
	public GalneLin.eZombieType ZombieClass
	{
		get
		{
			return m_type;
		}
	}

	public LabClassSelector.AnimTweener Animation
	{
		get { return m_animTweener; }
	}
}
