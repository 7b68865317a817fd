/*
 * Builds the New tab's card grid from the monitor system's list of newly unlocked zombies, weapons
 * and armors. SetScreen gathers the managers and card creators, then either creates one card per
 * entry in sorted order or shows the empty-section object. It then repositions the grid, and the
 * first card is left-aligned once layout finishes. Selecting a card forwards it to the lab manager
 * and removes its key from the monitor list. Cards are cleaned and the grid's children deleted on
 * disable and in LeaveScreen, and the pool lists are emptied.
 */
using System.Collections.Generic;
using UnityEngine;
using GalneLin;

public class NewSelectionController : UIControllerBase
{

    /// <summary>
    /// Holds the next card name as a character code; 65 is 'A', so cards are named A, B, C and so
    /// on in creation order.
    /// </summary>
    private int m_charAscii = 65;

    [SerializeField] private Color m_meleePackColor;
    [SerializeField] private UIScrollView m_scrollView;
    [SerializeField] private UIGrid m_grid;
    [SerializeField] private GameObject m_zombiePrefAbs;
    [SerializeField] private GameObject m_equipmentPrefAbs;
    [SerializeField] private GameObject m_commonRoot;
    [SerializeField] LabManagerController m_labMgrController;
    [SerializeField] private List<GameObject> m_equipmentPool;
    [SerializeField] private List<GameObject> m_zombiesPool;
    [SerializeField] private ZombieEquipSoundHandler m_zombieEquipSound;
    [SerializeField] private EquipmentEquipSoundHandler m_equipSoundHandler;
    [SerializeField] private UICenterOnChild m_centerOnChild;

    public GameObject m_labEmptyNewSection;
    private GameObject m_centerGameObject = null;
	 
    private BetterList<Transform> m_gridItemsTransform;
    private MonitorSystem m_monitorSystem;
    private LabZombieCardCreator m_zombieCardCreator;
    private LabEquipmentCardCreator m_equipmentCardCreator;
    private ZombieConfigManager m_zombieConfigMgr;
    private ArmorManager m_armorManager;
    private WeaponManager m_weaponManager;

    /// <summary>
    /// Maps each key to its unlock info and is filled from GetDataInSortedFormat; its enumeration
    /// order sets the card order.
    /// </summary>
    private Dictionary<string, MonitorStructure> NewUnlockDict = null;
        
    /// <summary>
    /// These are the pool sizes set in the inspector, captured at each SetScreen before new cards
    /// are added.
    /// </summary>
    private int m_initialZombiePoolCnt;
    private int m_initialEquipPoopCnt;

    public LabManagerController LabController{ set { m_labMgrController = value; } }
	
	public void SetMonitorSystem()
    {
	    m_monitorSystem = GameManager.Instance.MonitorSys;
    }

    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        m_commonRoot.SetActive(true);
    }

	private void OnDisable()
	{
        // Disabling the screen clears every card, so re-enabling it needs another SetScreen call.
        OnClearGrid();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    void OnDestroy()
    {
        
    }

	public void SetScreen()
	{
		// The managers and card creators must exist before CreateCardsInStore uses them.
		InitialiseManagers();
		CreateZombieCardCreator();
		CreateEquipmentCardCreator();
		SetMonitorSystem();
		m_initialEquipPoopCnt = m_equipmentPool.Count;
		m_initialZombiePoolCnt = m_zombiesPool.Count;
		// Restarting at 65 makes each refresh name its first card 'A' again.
		m_charAscii = 65;
		// IsNewSectionEmpty also shows or hides the empty-section placeholder as a side effect.
		if (!IsNewSectionEmpty())
		{
			NewUnlockDict = m_monitorSystem.GetDataInSortedFormat();
			CreateCardsInStore();
		}
		else
		{
			// With nothing to show, every pooled card from index 0 onward is hidden.
			DeactivateZombiesPool(0);
			DeactivateEquipmentPool(0);
		}
		m_scrollView.ResetPosition();
		// The child list is read after the cards are added, so it includes them.
		m_gridItemsTransform = m_grid.GetChildList();
		m_grid.Reposition();
		// Once the grid repositions, the first created card is aligned to the left edge.
		m_grid.onReposition = OnRepose;
	}

	private void OnRepose()
	{
		SetCenterOnChild();
	}

    private bool IsNewSectionEmpty()
    {
        if(m_monitorSystem.MainUnlockList.Count == 0)
        {
            m_labEmptyNewSection.SetActive(true);
            return true;
        }
        m_labEmptyNewSection.SetActive(false);
        return false;
    }

    private void CreateCardsInStore()
    {
        int t_zombieItemsCnt = 0;
        int t_equipmentItemsCnt = 0;

        // Cards from both creators report clicks to OnItemSelected.
        m_zombieCardCreator.OnItemSelected = OnItemSelected;
        m_equipmentCardCreator.OnItemSelected = OnItemSelected;
        
        foreach (KeyValuePair<string, MonitorStructure> kvp in NewUnlockDict)
        {
            MonitorStructure t_info = kvp.Value;
            // Any entry not typed as a zombie is treated as equipment, and any equipment that is
            // not a weapon is treated as armor.
            if (kvp.Value.m_entityType == eEntityType.TYPE_ZOMBIE)
            {
                AbstractZombieConfig t_zombieConfig = m_zombieConfigMgr.GetZombieConfigByKey(kvp.Key);
                GameObject t_newZombie = NGUITools.AddChild(m_grid.gameObject, m_zombiePrefAbs);
                m_zombiesPool.Add(t_newZombie);
                // This is only set while empty, so it holds the first card created here, zombie or
                // equipment, and that card is the one aligned left.
                if (m_centerGameObject == null)
                {
                    m_centerGameObject = t_newZombie;
                }
                t_newZombie.SetActive(true);
                SetName(t_newZombie);
                LabZombieItemStructure t_labZombieStructure = m_zombieCardCreator.SetZombieItem(t_newZombie, t_zombieConfig, null);
                // Marks the card with the entry's parent and upgrade info from the monitor system.
                t_labZombieStructure.SetUpgradeOrItemUnlockedOnCard(t_info.m_parent, t_info.m_upgrade);
                t_zombieItemsCnt++;
            }
            else
            {
                Dictionary<string, EquipmentBase> t_equipmentDict;
                eStoreTab t_storeTab;
                if (kvp.Value.m_entityType == eEntityType.TYPE_WEAPON)
                {
                    t_equipmentDict = m_weaponManager.WeaponCollection;
                    t_storeTab = eStoreTab.Weapons;
                }
                else
                {
                    t_equipmentDict = m_armorManager.ArmorCollection;
                    t_storeTab = eStoreTab.Armors;
                }
                EquipmentBase t_equip;
                // Keys missing from the weapon or armor collection are skipped, and no card is
                // made for them.
                if (t_equipmentDict.TryGetValue(kvp.Key, out t_equip))
                {
                    GameObject t_newEquipment = NGUITools.AddChild(m_grid.gameObject, m_equipmentPrefAbs);
                    m_equipmentPool.Add(t_newEquipment);
                    t_newEquipment.SetActive(true);
                    if (m_centerGameObject == null)
                    {
                        m_centerGameObject = t_newEquipment;
                    }
                    LabEquipmentItemStructure t_labEquipmentStructure = m_equipmentCardCreator.SetEquipmentItem(t_newEquipment, t_equip as Equipment, t_storeTab);
                    t_labEquipmentStructure.SetUpgradeOrItemUnlockedOnCard(t_info.m_parent, t_info.m_upgrade);
                    t_equipmentItemsCnt++;
                    SetName(t_newEquipment);
                }
            }
        }       
    }

    private void DeactivateEquipmentPool(int a_startIndex)
    {
        for (int i = a_startIndex; i < m_equipmentPool.Count; i++)
        {
            if(m_equipmentPool[i]!=null)
            {
                m_equipmentPool[i].SetActive(false);
            }
        }
    }

    private void DeactivateZombiesPool(int a_startIndex)
    {
        for (int i = a_startIndex; i < m_zombiesPool.Count; i++)
        {
            if (m_zombiesPool[i] != null)
            {
                m_zombiesPool[i].SetActive(false);
            }
        }
    }
    
    public void LeaveScreen()
    {
        OnClearGrid();
        if (m_equipmentCardCreator != null)
        {
            m_equipmentCardCreator.OnItemSelected = null;
			m_zombieCardCreator = null;
        }

		if(m_zombieCardCreator!=null)
		{
			m_zombieCardCreator.OnItemSelected = null;
			m_equipmentCardCreator = null;
		}
    }
	
    private void SetCenterOnChild()
    {
        // Does nothing until a card has been created.
        if(m_centerGameObject!=null)
        {
			m_centerOnChild.LeftOn(m_centerGameObject.transform);
        }
    }

    private void SetName(GameObject _pref)
    {
        char letter = (char)m_charAscii;
        _pref.name = letter.ToString();
        m_charAscii++;
    }

    private void CreateZombieCardCreator()
    {
        m_zombieCardCreator = new LabZombieCardCreator();
        m_zombieCardCreator.LabMgrController = m_labMgrController;
        m_zombieCardCreator.ZombiePrefAB = m_zombiePrefAbs;
        m_zombieCardCreator.Grid = m_grid;
        // Receives the grid child list left by the previous SetScreen, because this runs before
        // SetScreen reads the list again.
        m_zombieCardCreator.GridItemsTransform = m_gridItemsTransform;
        
    }

    private void CreateEquipmentCardCreator()
    {
        m_equipmentCardCreator = new LabEquipmentCardCreator();
        m_equipmentCardCreator.LabMgrController = m_labMgrController;
    }

    private void InitialiseManagers()
    {
        // The managers are re-read from the player profile on every SetScreen.
        m_armorManager = GameManager.Instance.PlayerProfile.Inventory.ArmorMgr;
        m_weaponManager = GameManager.Instance.PlayerProfile.Inventory.WeaponMgr;
        m_zombieConfigMgr = GameManager.Instance.PlayerProfile.ZombieConfigMgr;
    }
    
    public void SetSelectionTab(bool a_flag)
    {
        m_commonRoot.SetActive(a_flag);
    }

    /// <summary>
    /// Reports the selection under the New tab, then removes the item's key from the monitor
    /// system's list.
    /// </summary>
    private void OnItemSelected(LabItemStructure a_structure)
    {
        m_labMgrController.OnItemSelectedFromSelectionScreen(eStoreTab.New, a_structure);
        m_monitorSystem.RemoveItemFromList(a_structure.Key);
    }

	private void SetUnusedObjects(int a_index,BetterList<Transform> a_list)
	{
		for(int i= a_index;i<a_list.size;i++)
		{
			a_list[i].gameObject.SetActive(false);
		}
	}

    private void OnClearGrid()
    {
        // Cards are cleaned before the grid's children are deleted, and the pools are emptied
        // afterwards, so no list keeps references to deleted objects.
        CleanUsedObjects(m_zombiesPool, m_initialZombiePoolCnt);
        CleanUsedObjects(m_equipmentPool, m_initialEquipPoopCnt);
        Utility.DeleteChildObject(m_grid.transform);
        m_zombiesPool.Clear();
        m_equipmentPool.Clear();        
    }

    private void CleanUsedObjects(List<GameObject> a_tempList, int a_initialGo)
    {
        if (a_tempList != null)
        {
            // Walks backwards through the list; each non-null card must carry a LabItemStructure,
            // and its Clean runs before the slot may be nulled.
            for (int i = a_tempList.Count - 1; i >= 0; i--)
            {
                if (a_tempList[i] != null)
                {
                	LabItemStructure oldLabItemStructure = a_tempList[i].gameObject.GetComponent<LabItemStructure>();
                    oldLabItemStructure.Clean();
                    if (i > a_initialGo)
                    {
                        a_tempList[i] = null;
                    }
                }
            }
        }
    }  
}
