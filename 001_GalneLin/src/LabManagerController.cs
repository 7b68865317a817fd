/*
 * Drives the lab (store) menu screen: it owns references to the New, Zombies and Equipment
 * sub-screen controllers, a LabManager that holds the current selection, a MeleePackManager and a
 * LabStateMachine that switches between the three screen states. CreateManager and
 * CreateLabStateMachine must run, and the top bar and parent menu state machine must be assigned,
 * before SetState or Update, because those paths use the fields without null checks (only the
 * state machine tick in Update is guarded). SetState picks the entry tab, ChangeState handles tab
 * switches, OnItemSelectedFromSelectionScreen opens a card's detail screen and OnBackPressed walks
 * back through sub-screens until the current one cannot go back, then leaves the lab. Every frame
 * Update ticks the state machine and refreshes the top bar's currency, XP and stars from the
 * player profile.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GalneLin;
using RG.POPUP;

/// <summary>
/// Used to Manage all the Menu Lab UI Game objects and components
/// </summary>
public class LabManagerController : UIManagerControllerBase 
{
    /// <summary>
    /// Inspector-assigned references; m_labManager is replaced by a new instance whenever
    /// CreateManager runs.
    /// </summary>
    [SerializeField]
    LabManager m_labManager = null;
    [SerializeField]
    PopUpManager m_popupManager = null;
    [SerializeField]
    LabZombieScreenController m_zombieScreenController = null;
    [SerializeField]
    LabEquipmentController    m_equipmentController    = null;
    [SerializeField]
    NewStateController m_newStateController = null;
    [SerializeField]
    LabOptionsController m_optionsController = null;
    [SerializeField]
    LabClassSelector m_zombieClassSelector = null;
    [SerializeField]
    EquipmentDurabilityAlertController m_equipmentDurabilityPopupCondition = null;
    [SerializeField]
    ZombieEquipSoundHandler m_zombieEquipHandler = null;
    [SerializeField]
    EquipmentEquipSoundHandler m_equipmentSoundHandler = null;

    /// <summary>
    /// Colours set in the inspector and only exposed through the read-only properties further down.
    /// </summary>
    public Color32[] m_classBgColor = null;
    public Color32 m_purchasedColor;
    public Color32 m_equippedColor;
    public Color32 m_nonPurchasedColor;
    public Color32 m_lockColor;

    public Color32 m_offerColor;
    public Color32 m_noEnergyColor;

    public Color32 m_meleePackColor;
    public Color32 m_meleePackBorderColor;

    public Color32 m_zombieLevelBgEquippedColor;

    public Color32 m_zombieLevelBgUnEquippedColor;

    public Color32 m_equipmentIconDisableColor;
    public Color32 m_equipmentIconEnableColor;

    /// <summary>
    /// Stays null until CreateManager runs; SetState calls LoadZombieConfigManager on it, so
    /// CreateManager must come first.
    /// </summary>
    MeleePackManager m_meleePackMgr = null;

    /// <summary>
    /// Current lab tab state
    /// </summary>
    eLabScreenStates            m_currentLabScreenStates= eLabScreenStates.New;

    /// <summary>
    /// Created by CreateLabStateMachine or assigned through the property; Update skips the tick
    /// while it is null, but SetState, ChangeState and Reset call it directly.
    /// </summary>
    LabStateMachine             m_labStateMachine       = null;
    MenuTopBarController        m_topBarController      = null;
    /// <summary>
    /// Set by SetParentStateMachine; used to leave the lab (PRE_FIGHT on Next, previous state on
    /// back) and to check whether the lab was entered from RESULT.
    /// </summary>
    MenuStateMachine            m_parentStateMachine    = null;
    MainMenuUIController        m_parentStateMachineUIController  = null;

    //Data of the item selected from store 
    LabItemStructure m_itemSelectedFromSelection = null;

    //used to animate top bar only when required for better behaviour 
    bool[]                      m_isToBeSnappedSelectionScreen   = null;

    /// <summary>
    /// FTUE hooks, each invoked only when non-null: OnFtueCardClick after a card is opened,
    /// OnFtueZombieBuy on a zombie purchase during the store FTUE, OnFtueNextBtn on Next during the
    /// armor FTUE, and OnFtueArmorWeapon after any tab change while the weapon or armor FTUE flag
    /// is set.
    /// </summary>
    public Action<eStoreTab> OnFtueCardClick = null;

    public Action OnFtueZombieBuy = null;

    public Action OnFtueNextBtn = null;
    public Action<eStoreTab> OnFtueArmorWeapon = null;

    #region Properties
    public PopUpManager PopUpManager
    {
        get { return m_popupManager; }
    }

    public MenuStateMachine ParentStateMachine
    {
        get { return m_parentStateMachine; }
    }

    public LabManager LabManager
    {
        get { return m_labManager; }
    }

    public LabStateMachine LabStateMachine
    {
        get { return m_labStateMachine; }
        set { m_labStateMachine = value; }
    }

    public MenuTopBarController TopBarController
    {
        get { return m_topBarController; }
        set { m_topBarController = value; }
    }

    public MainMenuUIController MenuUIController
    {
        get { return m_parentStateMachineUIController; }
        set { m_parentStateMachineUIController = value; }
    }

    public LabZombieScreenController LabZombieScreenController
    {
        get { return m_zombieScreenController; }
    }

    public LabEquipmentController LabEquipmentScreenController
    {
        get { return m_equipmentController; }
    }

    public NewStateController NewStateController
    {
        get { return m_newStateController; }
    }

    public MeleePackManager MeleePackManager
    {
        get { return m_meleePackMgr; }
    }

    public LabItemStructure ItemFromSelection
    {
        get { return m_itemSelectedFromSelection; }
    }

    public LabOptionsController OptionsController
    {
        get { return m_optionsController; }
    }

    public EquipmentDurabilityAlertController EquipmentDurabilityPopupCondition
    {
        get { return m_equipmentDurabilityPopupCondition; }
    }

    public ZombieEquipSoundHandler ZombieSoundHandler
    {
        get { return m_zombieEquipHandler; }
    }

    public EquipmentEquipSoundHandler EquipmentSoundHandler
    {
        get { return m_equipmentSoundHandler; }
    }

    public Color32[] ClassBgColor
    {
        get { return m_classBgColor; }
    }

    public Color32 PurchasedColor
    {
        get { return m_purchasedColor; }
    }

    public Color32 EquippedColor
    {
        get { return m_equippedColor; }
    }

    public Color32 NonPurchasedColor
    {
        get { return m_nonPurchasedColor; }
    }

    public Color32 LockColor
    {
        get { return m_lockColor; }
    }

    public Color32 OfferColor
    {
        get { return m_offerColor; }
    }

    public Color32 NoEnergyColor
    {
        get { return m_noEnergyColor; }
    }

    public Color32 ZombieLevelBgEquippedColor
    {
        get { return m_zombieLevelBgEquippedColor; }
    }

    public Color32 ZombieLevelBgUnEquippedColor
    {
        get { return m_zombieLevelBgUnEquippedColor; }
    }

    public Color32 EquipmentIconDisableColor
    {
        get { return m_equipmentIconDisableColor; }
    }

    public Color32 EquipmentIconEnableColor
    {
        get { return m_equipmentIconEnableColor; }
    }

    public Color32 MeleePackBgColor
    {
        get { return m_meleePackColor; }
    }

    public Color32 MeleePackBorderColor
    {
        get { return m_meleePackBorderColor; }
    }
    #endregion

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        // One flag per store tab, indexed by the enum value; eStoreTab.Max is the length, so it is
        // not itself a valid index.
        m_isToBeSnappedSelectionScreen = new bool[(int)eStoreTab.Max];

        for (int index = 0; index < m_isToBeSnappedSelectionScreen.Length; ++index)
        {
            // Every tab starts flagged true, so IsToSnapCard reports true for each tab on first
            // use.
            SetIsToSnapArray((eStoreTab)index, true);
        }
    }
    
    /// <summary>
    /// Update
    /// </summary>
    void Update ()
    {
        // The state machine is created later by CreateLabStateMachine, so early frames skip the
        // tick.
        if (m_labStateMachine != null)
            m_labStateMachine.OnUpdate();

        // Not guarded: m_topBarController must be assigned before the first Update or this throws.
        UpdateTopBar();
	}

    /// <summary>
    /// If the script is enable
    /// </summary>
    void OnEnable()
    {

    }

    /// <summary>
    /// If script is disbale
    /// </summary>
    void OnDisable()
    {

    }

    /// <summary>
    /// If object is Destroy clear memory
    /// </summary>
    void OnDestroy()
    {
        m_meleePackMgr = null;
        m_isToBeSnappedSelectionScreen = null;
    }

    #region UITextUpdationMethods
    /// <summary>
    /// Check selected item cost either in silver coin or gold coin
    /// </summary>
    public eCurrencyType CheckCurrencyType(CurrencyHolder a_cost)
    {
        // Any gold value other than -9 and -8 counts as a gold price, including 0; e.g. GoldCoins
        // 0 gives CURRENCY_GOLD_COINS, GoldCoins -8 gives CURRENCY_SILVER_COINS without looking at
        // SilverCoins.
        if (a_cost.GoldCoins != -9 && a_cost.GoldCoins != -8)
            return eCurrencyType.CURRENCY_GOLD_COINS;
        else
            return eCurrencyType.CURRENCY_SILVER_COINS;
    }

    /// <summary>
    /// Set currency Icon and Text
    /// </summary>
    public void SetCurrencyOnLabel(UILabel a_label ,CurrencyHolder a_cost)
    {
        // Silver is shown only when gold is -9 or -8; e.g. Gold -9, Silver 250 sets the label to
        // "250", and Gold 40, Silver 250 sets it to "40".
        eCurrencyType cointype = CheckCurrencyType(a_cost);
        if( cointype == eCurrencyType.CURRENCY_SILVER_COINS)
        {
            a_label.text = a_cost.SilverCoins.ToString() ;
        }
        else
        {
            a_label.text = a_cost.GoldCoins.ToString();
        }
    }

    /// <summary>
    /// Same choice as SetCurrencyOnLabel, returned as a string instead of written to a label.
    /// </summary>
    public string GetSingleCostString(CurrencyHolder a_cost)
    {
        eCurrencyType cointype = CheckCurrencyType(a_cost);
        if( cointype == eCurrencyType.CURRENCY_SILVER_COINS)
        {
            return a_cost.SilverCoins.ToString() ;
        }
        else
        {
            return a_cost.GoldCoins.ToString();
        }
    }

    /// <summary>
    /// Gets the gold currency.
    /// </summary>
    /// <param name="a_cost">Cost.</param>
    public int GetGoldCurrency(CurrencyHolder a_cost)
    {
        // Both -9 and -8 come back as -9, so a caller cannot tell the two apart from this result.
        if (a_cost.GoldCoins != -9 && a_cost.GoldCoins != -8)
        {
            return a_cost.GoldCoins;
        }
        return -9;
    }

    /// <summary>
    /// Gets the silver currency.
    /// </summary>
    /// <param name="a_cost">Cost.</param>
    public int GetSilverCurrency(CurrencyHolder a_cost)
    {
        // Checks only the silver field; it does not consult the gold value, so a cost can return
        // valid amounts from both getters.
        if (a_cost.SilverCoins != -9 && a_cost.SilverCoins != -8)
        {
            return a_cost.SilverCoins;
        }
        return -9;
    }

    #endregion

    /// <summary>
    /// Creates the manager.
    /// </summary>
    public void CreateManager()
    {
        // Passes this controller so the LabManager can reach back into it; overwrites any
        // inspector-assigned LabManager.
        m_labManager = new LabManager(this);

        m_meleePackMgr = new MeleePackManager();
    }

    /// <summary>
    /// Changes the state.
    /// </summary>
    /// <param name="a_state">A state.</param>
    public void ChangeState(eStoreTab a_state)
    {
        // Must run before SelectedTab is overwritten, because it reads the tab being left to
        // decide which sub-screen's LeaveState to call.
        CleanOnTabChange();

        // Flags the tab being left so IsToSnapCard reports true for it when it is shown again.
        SetIsToSnapArray(m_labManager.SelectedTab, true);
        m_labManager.SelectedTab = a_state;
        switch(a_state)
        {
            case eStoreTab.New:
                m_zombieClassSelector.SetVisibilityOfClassButtons(false);
                m_labStateMachine.ChangeState((int)eLabScreenStates.New);
                AnalyticsEventHandler.VirtualItemShop("New");
                break;
            case eStoreTab.Zombies:
                m_zombieClassSelector.SetVisibilityOfClassButtons(true);
                m_labStateMachine.ChangeState((int)eLabScreenStates.Zombies);
                m_currentLabScreenStates = eLabScreenStates.Zombies;
                AnalyticsEventHandler.VirtualItemShop("Zombie");
                break;
            // Weapons and Armors share the Equipment screen state; only the analytics label
            // differs.
            case eStoreTab.Weapons:
            case eStoreTab.Armors:
                if( a_state == eStoreTab.Armors)
                {
                    AnalyticsEventHandler.VirtualItemShop("Armors");
                }
                else
                {
                    AnalyticsEventHandler.VirtualItemShop("Weapons");
                }
                m_zombieClassSelector.SetVisibilityOfClassButtons(true);
                m_labStateMachine.ChangeState((int)eLabScreenStates.Equipment);
                m_currentLabScreenStates = eLabScreenStates.Equipment;
                break;
            // Next is not a screen: SelectedTab briefly holds Next, then Reset puts the lab back
            // on New and the parent menu moves to PRE_FIGHT.
            case eStoreTab.Next:
               Reset();
               GameManager.Instance.MenuConfigObj.ResetStoreEntryConditions();
               ParentStateMachine.ChangeState((int)eMenuStates.PRE_FIGHT);   
               if(OnFtueNextBtn != null && GameManager.Instance.ISZombieArmorFTUE)
                {
                    OnFtueNextBtn();
                }
               break;
        }
        // Runs after every tab change, including Next, whenever either the weapon or the armor
        // FTUE flag is set.
        if(OnFtueArmorWeapon != null)
        {
            if((GameManager.Instance.ISZombieWeaponFTUE || GameManager.Instance.ISZombieArmorFTUE))
            {
                OnFtueArmorWeapon(a_state);
            }           
        }
    }

    /// <summary>
    /// Update distination state here
    /// </summary>
    public void OnItemSelectedFromSelectionScreen(eStoreTab a_state, LabItemStructure a_selectedCard)
    {
        //Here get the details of card which got clicked. In ZombieItemstructure or EquipmentItemstructure
        m_itemSelectedFromSelection = a_selectedCard;
        // Hides the tab options while a card's detail screen is open.
        m_optionsController.gameObject.SetActive(false);

        switch (a_state)
        {
            // The New tab mixes card kinds, so the card's own CardType picks zombie detail or
            // equipment detail; a zombie card is expected to be a LabZombieItemStructure,
            // otherwise the cast throws.
            case eStoreTab.New:
                //Track in new list which card to show in detail
                if (a_selectedCard.CardType == eStoreTab.Zombies)
                {
                    m_labManager.SelectedZombieConfigOnScreen = ((LabZombieItemStructure)ItemFromSelection).Config;
                    m_newStateController.ChangeState(NewStateController.eNewTabtates.ZombieDetail, eStoreTab.Zombies);
                }
                else
                {
                    m_labManager.SelectedEquipment = m_labManager.GetEquipment(a_selectedCard.Key, a_selectedCard.CardType);
                    m_newStateController.ChangeState(NewStateController.eNewTabtates.EquipmentDetail, a_selectedCard.CardType);
                }
                break;
            // Zombies tab: the card's config becomes the on-screen zombie before the stats screen
            // opens, so that screen reads the new selection.
            case eStoreTab.Zombies:
                m_labManager.SelectedZombieConfigOnScreen = ((LabZombieItemStructure)ItemFromSelection).Config;
                m_zombieScreenController.ChangeState(LabZombieScreenController.eZombieLabStates.StatsScreen);
                break;
            case eStoreTab.Weapons:
            case eStoreTab.Armors:
                // Equipment is looked up by the card's key and type before the stats screen opens.
                m_labManager.SelectedEquipment = m_labManager.GetEquipment(a_selectedCard.Key, a_selectedCard.CardType);
                m_equipmentController.ChangeState(LabEquipmentController.eEquipmentStates.StatsScreen);
                break;
        }

        if( OnFtueCardClick != null)
        {
            OnFtueCardClick(a_state);
        }

        // The sub-screen just left SelectionScreen, which changes the RESULT back-button check in
        // SetTopBarForResult.
        SetTopBarForResult();
    }
    
    /// <summary>
    /// Used to update the top Bar 
    /// </summary>
    public void UpdateTopBar()
    {
        // for now always update top bar from here
        m_topBarController.SetCurrencies(GameManager.Instance.PlayerProfile.Currency);
        // Level and XP are cast to int before being handed to the top bar together with the XP
        // step.
        m_topBarController.SetXP((int)GameManager.Instance.PlayerProfile.WranglerInfo.WranglerLevel, (int)GameManager.Instance.PlayerProfile.XpInfo.XP, GameManager.Instance.PlayerProfile.XpInfo.XPStep);
        m_topBarController.SetStar(GameManager.Instance.PlayerProfile.StarsCollected);
    }
    
    /// <summary>
    /// Used to Created the Lab State Machine for the States of the Lab UI
    /// </summary>
    public void CreateLabStateMachine()
    {
        // ChangeState, SetState and Reset call this machine without a null check, so this must run
        // before any of them.
        m_labStateMachine = new LabStateMachine(this);
        m_labStateMachine.ChangeSameState = true;
    }

    /// <summary>
    /// Used to set the parent state machine of the Shop State Machine
    /// </summary>
    public void SetParentStateMachine(UIStateMachineBase a_stateMachine)
    {
        // The cast throws InvalidCastException if the machine passed in is not a MenuStateMachine.
        m_parentStateMachine = (MenuStateMachine)a_stateMachine;
    }
    
    /// <summary>
    /// Sets the state machines state
    /// </summary>
    public void SetState()
    {
        // Sub-controllers are re-initialised first so no detail screen from an earlier visit
        // survives re-entry.
        ResetAllSubStates();

        m_meleePackMgr.LoadZombieConfigManager();

        //Ftue:To select Zombie tab in store
        if (GameManager.Instance.MenuConfigObj.SelectTabInStore != eStoreTab.Max)
        {
            // A pending request from the menu config wins over the last selected tab; Max means no
            // request, and it is reset to Max at the end of SetState.
            m_labManager.SelectedTab = GameManager.Instance.MenuConfigObj.SelectTabInStore;
        }

        // New is kept only when IsHighlightNewTab is true; e.g. FTUE complete but an empty unlock
        // list sends the player to Zombies instead.
        if ( m_labManager.SelectedTab == eStoreTab.New )
        {
            if( IsHighlightNewTab())
            {
                m_labManager.SelectedTab = eStoreTab.New;
            }
            else
            {
                m_labManager.SelectedTab = eStoreTab.Zombies;
            }
        }

        // Runs after the tab choice so it overrides it: with a temporary zombie config and the
        // FTUE complete, the lab opens on Zombies, shows the try-out purchase popup and restores
        // the equipped zombie.
        if( GameManager.Instance.PlayerProfile.ZombieConfigMgr.TemporaryZombieConfig != null && GameManager.Instance.MyFtueManager.CurrentStage == eFtuePhases.FTUE_COMPLET)
        {
            m_labManager.SelectedTab = eStoreTab.Zombies;
            TryOutZombiePurchasePopup popup = (TryOutZombiePurchasePopup)PopUpManager.CreatePop("TryOutPurchasePopup", ePopupType.BYGAME, true);
            popup.SetPopup(this);
            m_parentStateMachineUIController.MenuManager.SetEquippedZombieConfigBackOnTryOut();
        }

        // The screen state is derived from the final tab, so the state machine enters the screen
        // matching all the overrides above.
        m_currentLabScreenStates = GetLabScreenStatesFromSelectedTab();
        m_labStateMachine.ChangeState((int)m_currentLabScreenStates);
        
        m_optionsController.SetOptionsScreen(m_labManager.SelectedTab);

        // Class buttons are hidden only on the New screen and shown on Zombies and Equipment.
        if ( m_currentLabScreenStates == eLabScreenStates.New )
        {
             m_zombieClassSelector.SetVisibilityOfClassButtons(false);
        }
        else
        {
             m_zombieClassSelector.SetVisibilityOfClassButtons(true);
        }

        //Ftue:Move directly to stats screen
        MoveDirectToSubStates();

        // Called after MoveDirectToSubStates because the RESULT check reads the sub-controllers'
        // current states.
        SetTopBarForResult();

        // Consumes the tab request so the next entry into the lab falls back to the last selected
        // tab.
        GameManager.Instance.MenuConfigObj.SelectTabInStore = eStoreTab.Max;
    }

    /// <summary>
    /// Gets the screen controller.
    /// </summary>
    /// <returns>The screen controller.</returns>
    /// <param name="a_state">A state.</param>
    public UIControllerBase GetScreenController( eLabScreenStates a_state)
    {
        // None, and any value without a case, returns null.
        switch( a_state)
        {
            case eLabScreenStates.New:
                return m_newStateController;
            case eLabScreenStates.Zombies:
                return m_zombieScreenController;
            case eLabScreenStates.Equipment:
                return m_equipmentController;
        }
        return null;
    }
    
    /// <summary>
    /// Used to Register the TopBar functions with the UI buttons respesenting that function
    /// </summary>
    public void RegisterTopBarCallbacks()
    {
        // Pairs with UnRegisterTopBarCallbacks; the same method reference must be passed to both.
        m_topBarController.RegisterCallback(OnBackPressed);
    }
    
    /// <summary>
    /// Used to Un Register the TopBar functions with the UI buttons respesenting that function
    /// </summary>
    public void UnRegisterTopBarCallbacks()
    {
        m_topBarController.UnRegisterCallBacks(OnBackPressed);
    }
    #region UI CallBackMethods
    
    /// <summary>
    /// Used to Set the Lab top bar and enable or disable the back button according to the result state 
    /// </summary>
    public void SetTopBarForResult()
    {
        // ResultLAb is true only when the menu came from RESULT and the current tab's sub-screen
        // is on its SelectionScreen; every branch calls SetScreenTopBar(LAB), so only the flag
        // differs.
        if (m_parentStateMachine.PreviousState == (uint)eMenuStates.RESULT)
        {
            if (m_labManager.SelectedTab == eStoreTab.New && m_newStateController.NewTabState == NewStateController.eNewTabtates.SelectionScreen)
            {
                m_topBarController.ResultLAb = true;
                m_topBarController.SetScreenTopBar(eMenuStates.LAB);
            }
            else if ((m_labManager.SelectedTab == eStoreTab.Weapons || m_labManager.SelectedTab == eStoreTab.Armors) && m_equipmentController.EquipState == LabEquipmentController.eEquipmentStates.SelectionScreen)
            {
                m_topBarController.ResultLAb = true;
                m_topBarController.SetScreenTopBar(eMenuStates.LAB);
            }
            else if( m_labManager.SelectedTab == eStoreTab.Zombies && m_zombieScreenController.ZombieState == LabZombieScreenController.eZombieLabStates.SelectionScreen)
            {
                m_topBarController.ResultLAb = true;
                m_topBarController.SetScreenTopBar(eMenuStates.LAB);
            }
            else
            {
                m_topBarController.ResultLAb = false;
                m_topBarController.SetScreenTopBar(eMenuStates.LAB);
            }
        }
        else
        {
            m_topBarController.ResultLAb = false;
            m_topBarController.SetScreenTopBar(eMenuStates.LAB);
        }
    }
   
    /// <summary>
    /// Reset this instance.
    /// </summary>
    void Reset()
    {
        // Returns the lab to its entry layout: machine reset, New tab, New options, fresh
        // sub-screens and every snap flag set back to true.
        m_labStateMachine.ResetStateMachine();
        //Set Tab as New
        m_labManager.SelectedTab = eStoreTab.New;
        m_currentLabScreenStates = eLabScreenStates.New;
        //Reset Options screen
        m_optionsController.SetOptionsScreen(m_labManager.SelectedTab);
        //ResetAll SubTabs
        ResetAllSubStates();
        for (int index = 0; index < m_isToBeSnappedSelectionScreen.Length; ++index)
        {
            SetIsToSnapArray((eStoreTab)index, true);
        }
    }

    /// <summary>
    /// Resets all sub states.
    /// </summary>
    void ResetAllSubStates()
    {
        // All three are re-initialised regardless of which tab is active.
        m_zombieScreenController.Init();
        m_equipmentController.Init();
        m_newStateController.Init();
    }

    /// <summary>
    /// Updates the selection screen on back press.
    /// </summary>
    public void OnBackPressed(MenuTopBarController.eStateMachineEnum a_state = MenuTopBarController.eStateMachineEnum.LabStateMachine)
    {
        // Holds the active sub-screen's ChangeToPreviousState result; if it stays false, including
        // for a tab with no case such as Next, the lab is reset and the menu returns to its
        // previous state.
        bool can_exit = false;
        switch (m_labManager.SelectedTab)
        {
            case eStoreTab.Zombies:
                    AnalyticsEventHandler.BackButtonPress("Zombie_" + m_zombieScreenController.ZombieState.ToString());
                    m_zombieScreenController.LeaveState();
                    can_exit = m_zombieScreenController.ChangeToPreviousState();
                break;
            case eStoreTab.New:
                    AnalyticsEventHandler.BackButtonPress("New_" + m_newStateController.NewTabState.ToString());
                    m_newStateController.LeaveState();
                    can_exit = m_newStateController.ChangeToPreviousState();
                break;
            case eStoreTab.Weapons:
            case eStoreTab.Armors:
                    // LeaveState runs before the analytics call here, so the logged EquipState is
                    // read after leaving, unlike the Zombies and New branches.
                    m_equipmentController.LeaveState();
                    if( m_labManager.SelectedTab == eStoreTab.Weapons)
                    {
                        AnalyticsEventHandler.BackButtonPress("Weapon_" + m_equipmentController.EquipState.ToString());
                    }
                    else
                    {
                        AnalyticsEventHandler.BackButtonPress("Armor_" + m_equipmentController.EquipState.ToString());
                    }
                    can_exit = m_equipmentController.ChangeToPreviousState();
                break;
        }
        // Refreshed before the exit check so the flag reflects the sub-screen just returned to.
        SetTopBarForResult();
        if (!can_exit)
        {
            Reset();
            GameManager.Instance.MenuConfigObj.ResetStoreEntryConditions();
            // Cleared after Reset so a lab opened later does not start with the RESULT back-button
            // setting.
            m_topBarController.ResultLAb = false;
            m_parentStateMachine.ChangeStateToPreviousState(MenuTopBarController.eStateMachineEnum.MenuStateMachine);            
        }      
    }

    /// <summary>
    /// Used For Managing outside lab when button is been pressed
    /// </summary>
    public void OnLeaveState()
    {
        // Leaves only the current tab's sub-screen; unlike OnBackPressed it resets nothing and
        // does not change the menu state.
        switch (m_labManager.SelectedTab)
        {
            case eStoreTab.Zombies:
                m_zombieScreenController.LeaveState();
                break;
            case eStoreTab.New:
                m_newStateController.LeaveState();              
            break;
            case eStoreTab.Weapons:
            case eStoreTab.Armors:
                m_equipmentController.LeaveState();
                break;
        }
    }
    
    /// <summary>
    /// Clean previous state on Tab change
    /// </summary>
    void CleanOnTabChange()
    {
        // Same dispatch as OnLeaveState; called by ChangeState while SelectedTab still holds the
        // old tab.
        switch (m_labManager.SelectedTab)
        {
            case eStoreTab.Zombies:
               m_zombieScreenController.LeaveState();
               break;
            case eStoreTab.New:
               m_newStateController.LeaveState();
               break;
            case eStoreTab.Weapons:
            case eStoreTab.Armors:
               m_equipmentController.LeaveState();
               break;
        }
    }

    /// <summary>
    /// Used to Set the Current Lab Screen state as per Tab selection 
    /// </summary>
    eLabScreenStates GetLabScreenStatesFromSelectedTab()
    {
        // Next and Max map to None.
        switch(m_labManager.SelectedTab)
        {
            case eStoreTab.Zombies:
                return eLabScreenStates.Zombies;
            case eStoreTab.Weapons:
            case eStoreTab.Armors:
                return eLabScreenStates.Equipment;
            case eStoreTab.New:
                return eLabScreenStates.New;
            default:
                return eLabScreenStates.None;
        }
    }

    public void OverrideSelectedZombieConfigForMeleePack()
    {
        MeleePackDefination meleePack;            

        // Expects the current selection to be a zombie card whose MeleePackKey is present in the
        // container; the TryGetValue result is not checked before meleePack.ZombieKey is read.
        string meleePackKey = ((LabZombieItemStructure)m_itemSelectedFromSelection).MeleePackKey;
        MeleePackManager.MeleePackContainer.TryGetValue(meleePackKey, out meleePack);
        // The on-screen zombie becomes the melee pack's zombie rather than the card's own config.
        m_labManager.SelectedZombieConfigOnScreen = m_labManager.GetZombieConfig(meleePack.ZombieKey);
        
    }

    public bool IsToSnapCard (eStoreTab a_tab)
    {
        // Indexes by the enum value, so eStoreTab.Max is outside the array and throws
        // IndexOutOfRangeException.
        return m_isToBeSnappedSelectionScreen[(int)a_tab];
    }

    public void SetIsToSnapArray (eStoreTab a_tab, bool a_flag = false)
    {
        // Max is ignored; called with only a tab, the default false clears that tab's flag.
        if (a_tab != eStoreTab.Max)
        {
           m_isToBeSnappedSelectionScreen[(int)a_tab] = a_flag;
        }
    }
    #endregion

    #region Event Handler Methods

    public void OnRechargeBattleUseEquipment(Equipment a_equipment)
    {
        Debug.Log("Here");
        // Recharging is handled by LabManager; this method only forwards the equipment.
        m_labManager.RechargeEquipmentBattleUse(a_equipment);
    }

    public void UpdateTint()
    {
        // Applies the on-screen zombie's tint to the stats screen's player controller; needs
        // SelectedZombieConfigOnScreen to be set.
        m_zombieScreenController.ZombieStatsController.PlayerController.UpdateTint(m_labManager.SelectedZombieConfigOnScreen.MyZombie);
    }

    /// <summary>
    /// Check for any new unlocked item
    /// </summary>
    bool IsNewItemsUnlocked()
    {
        // True as soon as the monitor system's main unlock list holds at least one entry.
        MonitorSystem release = GameManager.Instance.MonitorSys;
        if (release.MainUnlockList.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Check for FTUE is complete and any unlocked item before Entering form main menu to lab 
    /// </summary>
    bool IsHighlightNewTab()
    {
        // Both normal and forced FTUE completion count; during the FTUE this is always false.
        if ( GameManager.Instance.MyFtueManager.CurrentStage == eFtuePhases.FTUE_COMPLET || GameManager.Instance.MyFtueManager.CurrentStage == eFtuePhases.FTUE_FORCE_COMPLETE)
        {
            if (IsNewItemsUnlocked())
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Creates the move unlock popup and it decide which all move it should unlock.
    /// </summary>
    public void ShowMoveUnlockPopup()
    {
        // Popup is created by name as a user popup and set up for the zombie currently on screen.
        MoveUnlockPopupController movePopup = (MoveUnlockPopupController)m_popupManager.CreatePop("MoveUnlock", ePopupType.BYUSER);
        movePopup.SetPopup(m_labManager.SelectedZombieConfigOnScreen.MyZombie);
    }


    /// <summary>
    /// Returns bool if the selected move is either in unlock or purchase state
    /// </summary>
    public bool IsMoveIsLocked(Zombie a_zombie, BasicMove a_basicMove)
    {
        // Looks up per-type lock flags keyed by animation state; a state missing from that
        // dictionary is unlocked.
        Dictionary<Custom.UFE.eAnimationMovesState, bool> lockList = GameManager.Instance.PlayerProfile.Inventory.ZombieMgr.GetLockListOfType(a_zombie.Type);
        if (lockList.ContainsKey(a_basicMove.AnimationState))
        {
            // Either way the result is the stored flag: a key match in LockedMoveList returns
            // true, and otherwise the flag, which is true here, is returned.
            if (lockList[a_basicMove.AnimationState])
            {
                List<BasicMove> lockMovelist = a_zombie.LockedMoveList;
                for (int index = 0; index < lockMovelist.Count; ++index)
                {
                    if (lockMovelist[index].Key == a_basicMove.Key)
                    {
                        return true;
                    }
                }
                return lockList[a_basicMove.AnimationState];
            }
            else
            {
                return lockList[a_basicMove.AnimationState];
            }
        }
        return false;
    }

    /// <summary>
    /// Buying Zombie Logic
    /// </summary>
    public void OnBuyZombie(bool a_isMoveUnLocked)
    {
        // Both branches refresh tint and top bar and then equip; during the store FTUE the FTUE
        // hook runs instead of the move-unlock popup.
        if(GameManager.Instance.ISZombieStoreFTUE)
		{
            UpdateTint();
            UpdateTopBar();
            m_labManager.EquipZombie();
			if(OnFtueZombieBuy != null)
			{
				OnFtueZombieBuy();
			}
		}
		else
		{
			UpdateTint();
			UpdateTopBar();
			m_labManager.EquipZombie();            
			if(a_isMoveUnLocked)
			{
				ShowMoveUnlockPopup();
			}
		}        

        //check to achivements as soon as cost is over
        GameManager.Instance.AchievementMgr.CheckAchievementsForZombiesOwned(m_labManager.SelectedZombieConfigOnScreen.MyZombie);

        // Runs after EquipZombie so the top bar shows the newly equipped zombie's icon.
        m_topBarController.LoadSeletedZombieIcon();
    }

    public bool MoveDirectToSubStates()
    {
        // A requested zombie stats screen wins; the equipment request is then not looked at. The
        // zombie's stats screen is opened; the equipment's state field is set directly, without
        // going through ChangeState. Returns true when a sub-screen was forced.
        LabZombieScreenController.eZombieLabStates zombieSubState = GameManager.Instance.MenuConfigObj.m_zombieLabState;
        // Only StatsScreen acts; any other requested zombie state falls through to the equipment
        // check.
        switch(zombieSubState)
        {
            case LabZombieScreenController.eZombieLabStates.StatsScreen:
            {
                m_optionsController.gameObject.SetActive(false);
                // The config comes from the menu config rather than from a card, so
                // ItemFromSelection keeps its previous value.
                m_labManager.SelectedZombieConfigOnScreen = GameManager.Instance.MenuConfigObj.m_selectedZombieConfig;
                m_zombieScreenController.ChangeState(LabZombieScreenController.eZombieLabStates.StatsScreen);
                return true;
            }
        }

        // Reached only when no zombie stats screen was requested.
        LabEquipmentController.eEquipmentStates equipState = GameManager.Instance.MenuConfigObj.m_equipmentState;
        switch(equipState)
        {
            case LabEquipmentController.eEquipmentStates.StatsScreen:
            {
                // Options are hidden as in OnItemSelectedFromSelectionScreen, since a detail
                // screen replaces them.
                m_optionsController.gameObject.SetActive(false);
                m_labManager.SelectedEquipment = GameManager.Instance.MenuConfigObj.m_selectedEquipment;
                m_equipmentController.EquipState = LabEquipmentController.eEquipmentStates.StatsScreen;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Values are cast to int for LabStateMachine.ChangeState; None is returned by
    /// GetLabScreenStatesFromSelectedTab for tabs without a screen.
    /// </summary>
    public enum eLabScreenStates
    {
        None,
        New,
        Zombies,
        Equipment
    }
}
