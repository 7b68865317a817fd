/*
 * Builds and runs the zombie store grid. A class selector picks a zombie type, and InitialiseCards
 * fills a pooled NGUI grid with that class's cards, including any melee pack cards, then centres
 * one chosen card. A per-tab snap flag kept by LabManagerController decides whether entering the
 * screen picks the class again and re-centres, or just rebuilds in place. LeaveScreen,
 * OnClassChange and OnItemSelected set or clear that flag. Cards picked for a call to action are
 * gathered during the build, switched on once the grid is shown, and switched off before the next
 * build or on leaving.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using GalneLin;

public class LabSelectionScreenController : UIControllerBase
{
    [SerializeField] private float m_delay = 0.1f;
    private eZombieType m_currentSelectedClass;

    [SerializeField] Color m_meleePackColor;
    [SerializeField] UIScrollView m_scrollView;
    [SerializeField] UIGrid m_gridZombies;
    [SerializeField] GameObject m_zombiePrefAbs;
    [SerializeField] private LabClassSelector m_classSelector;
    [SerializeField] GameObject m_commonRoot;
    public LabManagerController LabController
    {
        set { m_labMgrController = value; }
    }
    [SerializeField] LabManagerController m_labMgrController;
    [SerializeField] LabScrollController m_labScrollController;
    private BetterList<Transform> m_gridItemsTransform;
    private GameObject m_centerGameObject;
    LabZombieCardCreator m_zombieCardCreator;
    AbstractZombieConfig m_zombieConfigTobeHighlighted;
    /// <summary>
    /// Cards whose call to action is toggled together. The list is rebuilt for each InitialiseCards
    /// and is null after LeaveScreen, which StartCTAOnSelectedCards treats as nothing to toggle.
    /// </summary>
    private List<LabItemStructure> m_cardsToBeGivenCTA;
    /// <summary>
    /// Grid child count recorded by SetGridTransform. CleanUsedObjectsZombies destroys cards above
    /// this index and keeps the rest for reuse.
    /// </summary>
    private int m_initialItemsInList;

    public System.Action<eZombieType> StoreFtueCall;
    public System.Action<eZombieType,bool> StoreFtueCallOnClassChange;

    private Dictionary<string, AbstractZombieConfig> m_zombieClassList;
    private eZombieType m_classToSelectInstore;
    /// <summary>
    /// Set when a card opens the detail screen. LeaveScreen then keeps the snap flag off, so on
    /// return the grid is rebuilt without re-centring.
    /// </summary>
    private bool m_ismovingToZombieDetail;
    void Start()
    {
    }
    void OnEnable()
    {
        m_classSelector.RegisterCallbackOnZombieTypeSelection(OnClassChange);
        if (GameManager.Instance.ISZombieStoreFTUE)
        {
            StoreFtueCallOnClassChange += m_classSelector.ToggleSelectedClass;
        }
    }
    void OnDisable()
    {
        if(m_zombieCardCreator != null)
        {
            m_zombieCardCreator.RemoveTimerCallBack();

        }
        m_classSelector.UnRegisterCallbackOnZombieTypeSelection(OnClassChange);
        if (GameManager.Instance.ISZombieStoreFTUE)
        {
            StoreFtueCallOnClassChange -= m_classSelector.ToggleSelectedClass;
        }
    }
    void Update()
    {
    }
    void OnDestroy()
    {
        m_classSelector.UnRegisterCallbackOnZombieTypeSelection(OnClassChange);
        m_cardsToBeGivenCTA = null;
    }
    public void SetZombieScreen()
    {
        m_zombieConfigTobeHighlighted = null;
        m_ismovingToZombieDetail = false;
        // With the snap flag set, the selector is reset and the class is chosen again. Otherwise
        // cards are rebuilt at once for the class already held in m_classToSelectInstore.
        if (m_labMgrController.IsToSnapCard(m_labMgrController.LabManager.SelectedTab))
        {
            m_cardsToBeGivenCTA = null;
            m_classSelector.Reset();
            DecideClassToBeSelectedInStore();
        }
        else
        {
            InitialiseCards();
        }
    }
    void InitialiseCards()
    {
        int itemCount = 0;
        m_centerGameObject = null;
        m_zombieConfigTobeHighlighted = null;
        m_zombieClassList = m_labMgrController.LabManager.GetAllZombiesOfTypeArrangedInPurchaseStatus(m_classToSelectInstore);
        SetGridTransform();
        CreateInitialiseLabZOmbieCardCreator();
        AllocateMemoryForCTAObjectArray();
        Debug.Log(m_labMgrController.IsToSnapCard(m_labMgrController.LabManager.SelectedTab));
        foreach (KeyValuePair<string, AbstractZombieConfig> kvp in m_zombieClassList)
        {
            // Zombies flagged to unlock on defeat get no card. itemCount is the next slot: pooled
            // children are reused until it passes the last index, then the creator adds a new
            // card.
            if (!kvp.Value.MyZombie.IsToUnlockOnDefeat)
            {
                GameObject cardObj;
                if (itemCount > m_gridItemsTransform.size - 1)
                {
                    cardObj = m_zombieCardCreator.AddItemInGrid();
                }
                else
                {
                    cardObj = m_gridItemsTransform[itemCount].gameObject;
                }
                m_zombieCardCreator.SetZombieItem(cardObj, kvp.Value);
                DecideCTAandSnappingCard(kvp.Value, cardObj);
                itemCount++;
                if (!kvp.Value.MyZombie.IsLocked)
                {
                    // AddMellePack may place melee pack cards after an unlocked zombie's card, and
                    // it returns the slot index that follows them.
                    itemCount = m_zombieCardCreator.AddMellePack(kvp.Value, m_gridItemsTransform, itemCount);
                }
            }
        }
        // When snapping, the grid is laid out with inactive children counted, and OnRepose turns
        // hideInactive back on, centres the chosen card and shows the grid. Otherwise the grid is
        // shown straight away.
        if (m_labMgrController.IsToSnapCard(m_labMgrController.LabManager.SelectedTab))
        {
            m_gridZombies.hideInactive = false;
            m_gridZombies.Reposition();
            m_gridZombies.onReposition = OnRepose;
        }
        else
        {
            OnScreenSet();
        }
        // Clears the snap flag so the next entry to this tab does not re-centre, unless
        // LeaveScreen or OnClassChange sets the flag again.
        m_labMgrController.SetIsToSnapArray(m_labMgrController.LabManager.SelectedTab, false);
        // Read again because AddItemInGrid may have added children, and the scroll controller
        // needs the full list.
        m_gridItemsTransform = m_gridZombies.GetChildList();
        m_labScrollController.GridItemsTransform = m_gridItemsTransform;
    }
    private void OnRepose()
    {
        m_gridZombies.hideInactive = true;
        m_labScrollController.SetCenterOnChild(m_centerGameObject);
        OnScreenSet();
    }
    private void OnScreenSet()
    {
        m_scrollView.gameObject.SetActive(true);
        StartCTAOnSelectedCards(true);
    }
    private void DecideClassToBeSelectedInStore()
    {
        MenuConfig MenuConfigObj = GameManager.Instance.MenuConfigObj;
        // Priority order: a zombie key (the literal "NULL" means none) selects that zombie's
        // class, then a configured class unless it is MAX, then the equipped zombie's class. If
        // none applies, or the key is unknown, the previous class stays. The store tutorial forces
        // STALKER.
        if (MenuConfigObj.ZombieKeyToBeHightlightdInStore != "NULL")
        {
            AbstractZombieConfig zombieConfig = m_labMgrController.LabManager.GetZombieConfig(MenuConfigObj.ZombieKeyToBeHightlightdInStore);
            if (zombieConfig != null)
            {
                m_classToSelectInstore = zombieConfig.MyZombie.Type;
            }
        }
        else if (MenuConfigObj.ZombieTypeToBeSelectedInStore != eZombieType.MAX)
        {
            m_classToSelectInstore = MenuConfigObj.ZombieTypeToBeSelectedInStore;
        }
        else if (m_labMgrController.LabManager.PlayerEquippedZombieConfig != null)
        {
            m_classToSelectInstore = m_labMgrController.LabManager.PlayerEquippedZombieConfig.MyZombie.Type;
        }
        if (GameManager.Instance.ISZombieStoreFTUE)
        {
            m_classToSelectInstore = eZombieType.STALKER;
        }
        m_classSelector.ToggleSelectedClass(m_classToSelectInstore, true);
    }
    /// <summary>
    /// Card order matters, because any later card can move the centre. A key match takes the centre
    /// and gets a call to action. Every card of the configured type gets one, but it takes the
    /// centre only if none is held, if it is purchased and the held card is not, or if both are
    /// purchased and its level is higher. For example, an unpurchased card followed by purchased
    /// levels 2, 3 and 2 ends on the level 3 card. The equipped zombie takes the centre without a
    /// call to action, and the first card is the fallback.
    /// </summary>
    private void DecideCTAandSnappingCard(AbstractZombieConfig a_config,GameObject  a_zombieCard)
    {
        MenuConfig MenuConfigObj = GameManager.Instance.MenuConfigObj;
        if (a_config.MyZombie.Key == MenuConfigObj.ZombieKeyToBeHightlightdInStore)
        {
            m_zombieConfigTobeHighlighted = a_config;
            m_centerGameObject = a_zombieCard;
            m_cardsToBeGivenCTA.Add(a_zombieCard.GetComponent<LabItemStructure>());
        }
        else if (a_config.MyZombie.Type == MenuConfigObj.ZombieTypeToBeSelectedInStore)
        {
            if (m_zombieConfigTobeHighlighted == null || (a_config.MyZombie.IsPurchased && !m_zombieConfigTobeHighlighted.MyZombie.IsPurchased) ||
                    (a_config.MyZombie.IsPurchased && m_zombieConfigTobeHighlighted.MyZombie.IsPurchased && a_config.MyZombie.ZombieLevel>m_zombieConfigTobeHighlighted.MyZombie.ZombieLevel))
            {
                m_zombieConfigTobeHighlighted = a_config;
                m_centerGameObject = a_zombieCard;
            }
            m_cardsToBeGivenCTA.Add(a_zombieCard.GetComponent<LabItemStructure>());
        }
        else if(a_config == m_labMgrController.LabManager.PlayerEquippedZombieConfig)
        {
            m_centerGameObject = a_zombieCard;
            m_zombieConfigTobeHighlighted = a_config;
        }
        else if(m_centerGameObject == null)
        {
            m_centerGameObject = a_zombieCard;
            m_zombieConfigTobeHighlighted = a_config;
        }
    }
    public void SetSelectionTab(bool a_flag)
    {
        m_commonRoot.SetActive(a_flag);
    }
    private void CreateInitialiseLabZOmbieCardCreator()
    {
        // The creator is kept across rebuilds and only rewired here. LeaveScreen drops it, so the
        // next build makes a new one.
        if (m_zombieCardCreator == null)
        {
            m_zombieCardCreator = new LabZombieCardCreator();
        }
        m_zombieCardCreator.Grid = m_gridZombies;
        m_zombieCardCreator.GridItemsTransform = m_gridItemsTransform;
        m_zombieCardCreator.LabMgrController = m_labMgrController;
        m_zombieCardCreator.ZombiePrefAB = m_zombiePrefAbs;
        m_zombieCardCreator.OnItemSelected = OnItemSelected;
    }
    public void LeaveScreen()
    {
        if (m_zombieCardCreator != null)
        {
            m_zombieCardCreator.RemoveTimerCallBack();
            m_zombieCardCreator.OnItemSelected = null;
            m_zombieCardCreator = null;
        }
        // Coming back from the detail screen keeps the grid as it was, so the snap flag is set
        // only when leaving for somewhere else.
        if (!m_ismovingToZombieDetail)
        {
            m_labMgrController.SetIsToSnapArray(m_labMgrController.LabManager.SelectedTab, true);
        }
        StartCTAOnSelectedCards(false);
        m_cardsToBeGivenCTA = null;
        CleanUsedObjectsZombies();
        m_labScrollController.ResetScroll();
    }
    private void SetGridTransform()
    {
        int maxCardsRequired = GetMaxCardsRequired();
        m_gridZombies.hideInactive = false;
        m_gridItemsTransform = m_gridZombies.GetChildList();
        m_labScrollController.InitScrollController(m_gridItemsTransform, m_scrollView,m_classSelector);
        if (m_initialItemsInList == 0)
        {
            m_initialItemsInList = m_gridItemsTransform.size;
        }
        // Tops the pool up to the largest count any class needs. The loop bound stays fixed
        // because the list is only read again afterwards.
        if (m_gridItemsTransform.size < maxCardsRequired)
        {
            for (int i = 0; i < maxCardsRequired - m_gridItemsTransform.size; i++)
            {
                NGUITools.AddChild(m_gridZombies.gameObject, m_zombiePrefAbs);
            }
            m_gridItemsTransform = m_gridZombies.GetChildList();
        }
        if (m_labMgrController.IsToSnapCard(m_labMgrController.LabManager.SelectedTab))
        {
            m_labScrollController.ReLeft();
            m_labScrollController.ResetScroll();
        }
        // Every child starts inactive, so with hideInactive back on, cards left over from a larger
        // class drop out of the layout.
        for (int i = 0; i < maxCardsRequired; i++)
        {
            m_gridItemsTransform[i].gameObject.SetActive(false);
        }
        for (int i = maxCardsRequired; i < m_gridItemsTransform.size; i++)
        {
            m_gridItemsTransform[i].gameObject.SetActive(false);
        }
        m_gridZombies.hideInactive = true;
    }
    /// <summary>
    /// Counts one slot per zombie plus one more for each unlocked, unpurchased zombie, and returns
    /// the largest of the BRUTE, MAULER and STALKER totals. For example, three BRUTEs with one
    /// unlocked and unpurchased give 4, two MAULERs give 2 and three locked STALKERs give 3, so 4
    /// slots are pooled. If a class needs more, AddItemInGrid still grows the grid.
    /// </summary>
    private int GetMaxCardsRequired()
    {
        int filler = 0;
        int mauler = 0;
        int sprinter = 0;
        foreach (KeyValuePair<string, AbstractZombieConfig> kvp in m_labMgrController.LabManager.AllZombieConfigList)
        {
            if (kvp.Value.MyZombie.Type == eZombieType.BRUTE)
            {
                filler += 1;
                if (!kvp.Value.MyZombie.IsLocked  && !kvp.Value.MyZombie.IsPurchased)
                {
                    filler += 1;
                }
            }
            if (kvp.Value.MyZombie.Type == eZombieType.MAULER)
            {
                mauler += 1;
                if (!kvp.Value.MyZombie.IsLocked&& !kvp.Value.MyZombie.IsPurchased)
                {
                    mauler += 1;
                }
            }
            if (kvp.Value.MyZombie.Type == eZombieType.STALKER)
            {
                sprinter += 1;
                if (!kvp.Value.MyZombie.IsLocked && !kvp.Value.MyZombie.IsPurchased)
                {
                    sprinter += 1;
                }
            }
        }
        if (filler >= mauler)
        {
            if (filler >= sprinter)
                return filler;
            else
                return sprinter;
        }
        else
        {
            if (mauler >= sprinter)
                return mauler;
            else
                return sprinter;
        }
    }
    private void AllocateMemoryForCTAObjectArray()
    {
        if (m_cardsToBeGivenCTA != null)
        {
            m_cardsToBeGivenCTA = null;
        }
        m_cardsToBeGivenCTA = new List<LabItemStructure>();
    }

    private void StartCTAOnSelectedCards(bool a_isToStart=true)
    {
        if (m_cardsToBeGivenCTA != null)
        {
            for (int i = 0; i < m_cardsToBeGivenCTA.Count; i++)
            {
                m_cardsToBeGivenCTA[i].IsToStartCTAOnCard = a_isToStart;
            }
        }
    }
    /// <summary>
    /// Counts melee pack configs of unlocked, unpurchased zombies in the current class. It reads
    /// m_zombieClassList from the last InitialiseCards, so a build must come first.
    /// </summary>
    public int GetMeleePackCount()
    {
        int mellepackCount = 0;

        foreach (KeyValuePair<string, AbstractZombieConfig> kvp in m_zombieClassList)
        {
            if (!kvp.Value.MyZombie.IsLocked && !kvp.Value.MyZombie.IsPurchased)
            {
                Dictionary<string, AbstractZombieConfig> configList = m_labMgrController.MeleePackManager.GetConfigsForZombieKey(kvp.Value.MyZombie.Key);
                foreach (KeyValuePair<string, AbstractZombieConfig> innerKvp in configList)
                {
                    mellepackCount = mellepackCount + 1;
                }
            }

        }
        return mellepackCount;
    }
    private void OnItemSelected(LabItemStructure a_itemKey)
    {
        m_ismovingToZombieDetail = true;
        m_labMgrController.SetIsToSnapArray(m_labMgrController.LabManager.SelectedTab, false);
        GameManager.Instance.MonitorSys.RemoveItemFromList(a_itemKey.Key);
        m_labMgrController.OnItemSelectedFromSelectionScreen(eStoreTab.Zombies, a_itemKey);
    }
    private void OnClassChange(eZombieType a_type)
    {
        m_labScrollController.ResetScroll();
        m_classToSelectInstore = a_type;
        // The snap flag makes InitialiseCards re-centre for the new class. Call to action is
        // stopped first because the rebuild replaces the list of cards.
        m_labMgrController.SetIsToSnapArray(m_labMgrController.LabManager.SelectedTab, true);
        StartCTAOnSelectedCards(false);
        InitialiseCards();
        if (StoreFtueCall != null && GameManager.Instance.ISZombieStoreFTUE)
        {
            StoreFtueCall(a_type);
        }
    }
    private void SetUnusedObjects(int a_index, BetterList<Transform> a_list)
    {
        for (int i = a_index; i < a_list.size; i++)
        {
            a_list[i].gameObject.SetActive(false);
        }
    }
    private void CleanUsedObjectsZombies()
    {
        m_gridZombies.hideInactive = false;
        if (m_gridItemsTransform != null)
        {
            for (int i = m_gridItemsTransform.size - 1; i >= 0; i--)
            {
                LabZombieItemStructure itemStruct = (m_gridItemsTransform[i].gameObject.GetComponent<LabZombieItemStructure>());
                itemStruct.Clean();
                // Cards above the baseline index are destroyed, and those at or below it are only
                // cleaned and stay pooled.
                if (i > m_initialItemsInList)
                {
                    NGUITools.Destroy(itemStruct.gameObject);
                }
            }
        }
    }
}
