/*
 * Drives the pre-fight screen: its properties read the selected player zombie's and the current
 * fight opponent's stats, equipment and brain power from GameManager on every access, and its
 * handlers react to fight, store and try-out clicks. FightClicked checks pre-fight conditions and
 * then either goes on to the fight, possibly through a boost suggestion popup, or opens an
 * insufficient-energy popup whose buy, recharge, free refill and close callbacks are methods here.
 * Paid actions share one pattern: CheckCurrencyType picks gold or silver from the cost,
 * ExecutePurchase charges it, and on failure CreateInsufficientCoinsPopup stores the currency so
 * OnPopupStoreClicked can open the matching store tab. UIController and StateController must be
 * set before the handlers run, since they reach the menu, popups and screen through them.
 */
using UnityEngine;
using GalneLin;

[System.Serializable]
public class PreFightUIManager :UIManagerbase
{

    MainMenuUIController m_uiController;

    /// <summary>
    /// Set only in FightClicked's low-energy branch; BuyZombieBrainPower and RechargeBrainPower
    /// close it on a failed purchase, so they rely on that popup having been created first.
    /// </summary>
    InsufficientEnergyPopup m_insufficientEnergyPopup;

    /// <summary>
    /// Write-only through StateController; nearly every handler dereferences it, so it has to be
    /// assigned before any click arrives.
    /// </summary>
    PreFightStateController m_stateController;

    /// <summary>
    /// Shared between CreateInsufficientCoinsPopup, which writes it, and OnPopupStoreClicked, which
    /// reads it later to choose the store tab.
    /// </summary>
    eCurrencyType m_currencyTypeForPurchasing;

	/// <summary>
	/// Created lazily on the first FightClicked that passes the brain power check, then reused on
	/// later clicks.
	/// </summary>
	BoostSuggestionSystem m_boostSuggestionSystem=null;

    public GameManager GameMgr
    {
        get { return GameManager.Instance; }
    }

    public MainMenuUIController UIController
    {
        get { return m_uiController; }
        set { m_uiController = value; }
    }

    public PreFightStateController StateController
    {
        set { m_stateController = value; }
    }

   
    /// <summary>
    /// These player getters walk the selected zombie config each time instead of caching, so a
    /// change of selection shows up on the next read.
    /// </summary>
    public Zombie PlayerZombie
    {
        get { return GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie; }
    }
    public PlayerZombieConfig PlayerCurrentZombieConfig
    {
        get { return GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig; }
    }
    public Equipment PlayerArmor
    {
        get { return GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyArmor; }
    }

    public Equipment PlayerWeapon
    {
        get { return GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyWeapon; }
    }
    
    public UpgradeBase CurrentHealthUpgradeZombie
    {
        get { return PlayerCurrentZombieConfig.MyZombie.CurrentHealthUpgradeLevel; }
    }
    public UpgradeBase CurrentDamageUpgradeZombie
    {
        get { return PlayerCurrentZombieConfig.MyZombie.CurrentDamageUpgradeLevel; }
    }
    public BattleUseBase CurrentBattleUseZombie
    {
        get { return PlayerCurrentZombieConfig.MyZombie.CurrentBrainPower; }
    }
    
    public bool IsZombiePurchased
    {
        get { return PlayerCurrentZombieConfig.MyZombie.IsPurchased; } 
    }

    public bool IsZombieLocked
    {
        get { return PlayerCurrentZombieConfig.MyZombie.IsLocked; }
    }

    public int MaxBattleSlotsPlayer
    {
        get { return PlayerCurrentZombieConfig.MyZombie.MaxBattleSlots; }
    }

    public int TotalPurchasedBattleSlotsPlayer
    {
        get { return PlayerCurrentZombieConfig.MyZombie.CurrentLevelTotalSlots; }
    }

    public int TotalFilledSlotsPlayer
    {
        get { return PlayerCurrentZombieConfig.MyZombie.BrainPowerFilledSlots; }
    }

    public int MaxHealthAllZombies
    {
        get { return GameMgr.PlayerProfile.Inventory.ZombieMgr.GetMaxHealthValueForZombies(); }
    }

    public int MaxHealthUpgradeValuePlayer
    {
        get { return PlayerCurrentZombieConfig.MyZombie.MaxHealthUpgradeValue; }
    }

    public int CurrentLevelHealthUpgradeValuePlayer
    {
        get { return PlayerCurrentZombieConfig.MyZombie.Health; }
    }

    public int NextLevelHealthUpgradeValuePlayer
    {
        get { return PlayerCurrentZombieConfig.MyZombie.NextHealthUpgradeValue; }
    }

    public int MaxDamageAllZombies
    {
        get { return GameMgr.PlayerProfile.Inventory.ZombieMgr.GetMaxDamageValueForZombies(); }
    }

    public int MaxDamageUpgradeValuePlayer
    {
        get { return PlayerCurrentZombieConfig.MyZombie.MaxDamageUpgradeValue; }
    }

    public int CurrentLevelDamageUpgradeValuePlayer
    {
        get { return PlayerCurrentZombieConfig.MyZombie.Damage; }
    }

    public int NextLevelDamageUpgradeValuePlayer
    {
        get { return PlayerCurrentZombieConfig.MyZombie.NextDamageUpgradeValue; }
    }

    public float MaxSPForPl
    {
        get { return PlayerCurrentZombieConfig.MyZombie.GetMaxValueForAllSpecials(); }
    }

    public float CurrentSPForPl
    {
        get { return PlayerCurrentZombieConfig.MyZombie.GetCurrentValueForAllSP(); }
    }

    public FightModeBase CurrentFight
    {
        get { return GameMgr.CurrentGameMode.CurrentFight; }
    }

    public GameModeBase CurrentGameMode
    {
        get { return GameMgr.CurrentGameMode; }
    }

    /// <summary>
    /// The opponent getters all go through CurrentFight, so they only make sense while the current
    /// game mode has a fight set up.
    /// </summary>
    public OppZombieConfigDefinition OpponentZombieConfigDef
    {
        get
        {
            return CurrentFight.OppZombieConfigDefinition;
        }
    }

    public OpponentZombieConfig OpponentZombieConfig
    {
        get
        {
            return CurrentFight.OppZombieConfig;
        }
    }

    public Equipment OppenentArmor
    {
        get
        {
            return OpponentZombieConfig.MyArmor;
        }
    }

    public Equipment OpponentWeapon
    {
        get
        {
            return OpponentZombieConfig.MyWeapon;
        }
    }

    public int MaxHealthUpgradeValueOpp
    {
        get { return OpponentZombieConfig.MyZombie.MaxHealthUpgradeValue; }
    }

    public int CurrentLevelHealthUpgradeValueOpp
    {
        get { return OpponentZombieConfig.MyZombie.Health; }
    }

    public int NextLevelHealthUpgradeValueOpp
    {
        get { return OpponentZombieConfig.MyZombie.NextHealthUpgradeValue; }
    }

    public int MaxDamageUpgradeValueOpp
    {
        get { return OpponentZombieConfig.MyZombie.MaxDamageUpgradeValue; }
    }

    public int CurrentLevelDamageUpgradeValueOpp
    {
        get { return OpponentZombieConfig.MyZombie.Damage; }
    }

    public int NextLevelDamageUpgradeValueOpp
    {
        get { return OpponentZombieConfig.MyZombie.NextDamageUpgradeValue; }
    }

    public float MaxSPForOpp
    {
        get { return OpponentZombieConfig.MyZombie.GetMaxValueForAllSpecials(); }
    }

    public float CurrentSPForOpp
    {
        get { return OpponentZombieConfig.MyZombie.GetCurrentValueForAllSP(); }
    }


    /// <summary>
    /// The finalizer only drops the boost suggestion reference.
    /// </summary>
    ~PreFightUIManager()
    {
		m_boostSuggestionSystem=null;
    }

    public void CreateOpponentConfig()
    { }

    /// <summary>
    /// Returns null both when the asset is missing and when it loads but is not a Texture, since
    /// the as cast yields null; either case logs an error.
    /// </summary>
    public Texture LoadResource(string a_resource)
    {
        Texture tRetVal = AssetBundles.LoadResource(a_resource) as Texture;
        if (tRetVal != null) return tRetVal;
        else
        {
            Debug.LogError("Resource not found :- " + a_resource);
            return null;
        }
    }

    public void StoreClicked()
    {
        // Leaves the pre-fight screen by switching the menu state machine to the LAB state.
        m_uiController.MenuManager.StateMachine.ChangeState(eMenuStates.LAB);
    }

    /// <summary>
    /// With enough brain power the fight starts at once when no boost is suggested or when the
    /// screen is a try-out match; only a normal match with a suggestion shows the boost popup
    /// first. Without enough brain power the energy popup opens and the fight does not start.
    /// </summary>
    public void FightClicked()
    {
        Zombie tSelectedZombie = GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie;
		BoostManager tBoostMngr=GameMgr.PlayerProfile.Inventory.BoostMgr;

        PreFightConditionsManager conditionMgr = new PreFightConditionsManager();
        PreFightConditionsManager.PreFightResult conditionresult = conditionMgr.CheckPreFightConditionsResult();

        if (conditionresult.ZombieBrainPowerRes == true)
        {
			if(m_boostSuggestionSystem==null)
			{
				m_boostSuggestionSystem=new BoostSuggestionSystem();
			}

			// BOOST SUGGESTION
			if(!m_boostSuggestionSystem.IsBoostSuggestionAvailable())
			{
				MoveToIngame();
			}
			else if(! m_stateController.ScreenController.IsTryOutMatch)
			{
				SetBoostPopup();
			}
			else
			{
				MoveToIngame();
			}

			//END BOOST SUGGESTION
        }
        else
        {
            // The popup is kept in a field so the buy and recharge callbacks passed next can close
            // it if the purchase fails.
            m_insufficientEnergyPopup = m_uiController.PopupManager.CreatePop(typeof(InsufficientEnergyPopup).Name, ePopupType.BYGAME, true) as InsufficientEnergyPopup;
            m_insufficientEnergyPopup.InitialisePopup(tSelectedZombie, BuyZombieBrainPower, RechargeBrainPower, FreeRefill, OnEnergyPopupClose);
        }
    }

    /// <summary>
    /// Leaves the screen and hands it to the consumption animation before charging any battle uses.
    /// </summary>
    private void MoveToIngame()
    {
        m_stateController.ScreenController.LeaveScreen();
        m_stateController.ScreenController.HandlePrefightScreenWhileConsumptionAnim();

		// After the first-time flow is complete and outside tutorial fights, the brain power
		// animation plays and MoveToIngameFight runs when it ends; otherwise the deduction and
		// scene change happen immediately. The analytics call below runs in both cases, before the
		// animation finishes.
		if(GameManager.Instance.MyFtueManager.CurrentStage==eFtuePhases.FTUE_COMPLET 
            && GameManager.Instance.CurrentFightMode.FightType != eFightType.TUTORIAL_FIGHT)
        {
            m_stateController.ScreenController.m_consumptionAnimController.ConsumeBrainPower();
            m_stateController.ScreenController.m_consumptionAnimController.CallBackOnAnimOver = MoveToIngameFight;
        }
        else
        {
            
            MoveToIngameFight();
        }

		//Analytics
		AnalyticsEventHandler.PreFight(GalneLin.GameManager.Instance.CurrentFightMode.Key);
		//Analytics
    }

    /// <summary>
    /// The fight costs its battle uses from the zombie's brain power and the equipped weapon's and
    /// armour's slots; each refill timer starts as the slots go down.
    /// </summary>
    void MoveToIngameFight()
    {
        PlayerZombie.BrainPowerFilledSlots -= CurrentFight.ZombieBattleUse;
        if (PlayerWeapon != null)
        {
            PlayerWeapon.BattleSlots -= CurrentFight.WeaponBattleUse;
        }
        if (PlayerArmor != null)
        {
            PlayerArmor.BattleSlots -= CurrentFight.ArmorBattleUse;
        }
        m_uiController.MenuManager.MoveToIngameFight();
    }

    /// <summary>
    /// A try-out goes straight to the fight without touching brain power or equipment slots.
    /// </summary>
    public void TryOutClicked()
    {
        m_uiController.MenuManager.MoveToIngameFight();
    }

    /// <summary>
    /// Buys the next brain power tier after the current key and grows the zombie's slots by the
    /// difference between the two tiers.
    /// </summary>
    void BuyZombieBrainPower()
    {
        Zombie tSelectedZombie = GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie;
        BattleUseBase tNextSlotEnergyBase = tSelectedZombie.GetNextBrainPower(tSelectedZombie.CurrentBrainPowerKey);

        // placing the current battle slot hear due to unlockers
        int tPreBattleSlot = tSelectedZombie.CurrentBrainPower.BattleUseSlot;

        eCurrencyType tCostCurrencyType = CheckCurrencyType(tNextSlotEnergyBase.Cost);
        if (GalneLin.GameManager.Instance.PlayerProfile.Currency.ExecutePurchase(tCostCurrencyType, tNextSlotEnergyBase.Cost))
        {
            tNextSlotEnergyBase.IsPurchased = true;

            // Example: with 3 slots in the current tier and 5 in the next,
            // UpdateSlotsOnBattleUsePurchase receives 2.
            tSelectedZombie.UpdateSlotsOnBattleUsePurchase(tNextSlotEnergyBase.BattleUseSlot - tPreBattleSlot);
            
            UIController.UpdateTopBar();

            m_stateController.PlayerController.UpdateTint(tSelectedZombie);

            //Analytics
            AnalyticsEventHandler.BuyZombieEnergy(tSelectedZombie, tCostCurrencyType, tNextSlotEnergyBase.Cost);
            //Analytics
        }
        else
        {
            // On failure the energy popup is closed before the currency popup opens, so the two
            // are not shown together.
            m_insufficientEnergyPopup.Close();

            CreateInsufficientCoinsPopup(tCostCurrencyType);
        }
    }

    /// <summary>
    /// Pays the current tier's refill cost and fills brain power back to that tier's full slot
    /// count.
    /// </summary>
    void RechargeBrainPower()
    {
        Zombie tSelectedZombie = GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie;
        BattleUseBase tBattleUse = tSelectedZombie.CurrentBrainPower;

        eCurrencyType tCostCurrencyType = CheckCurrencyType(tBattleUse.RefilTimerCost);
        if (GalneLin.GameManager.Instance.PlayerProfile.Currency.ExecutePurchase(tCostCurrencyType, tBattleUse.RefilTimerCost))
        {
            tSelectedZombie.BrainPowerFilledSlots = tSelectedZombie.CurrentBrainPower.BattleUseSlot;
            UIController.UpdateTopBar();

            m_stateController.PlayerController.UpdateTint(tSelectedZombie);
        }
        else
        {
            m_insufficientEnergyPopup.Close();

            CreateInsufficientCoinsPopup(tCostCurrencyType);
        }
    }

    void FreeRefill()
    {
        // Opens the free recharge popup as a user-initiated popup; nothing more is done with it
        // here.
        FreeRechargePopup tFreePopup = (FreeRechargePopup)m_uiController.PopupManager.CreatePop(typeof(FreeRechargePopup).Name, ePopupType.BYUSER, true);
    }

    /// <summary>
    /// When the energy popup closes, the screen refreshes the zombie's upgrade display and stops
    /// its animation.
    /// </summary>
    void OnEnergyPopupClose()
    {
        m_stateController.ScreenController.SetZombieUpgrades(PlayerZombie.Key);
        m_stateController.ScreenController.StopAnimation();
    }

    public void CreateInsufficientCoinsPopup(eCurrencyType a_currencyType)
    {
        m_currencyTypeForPurchasing = a_currencyType;
        InsufficientCurrencyPopup insufficientPopup = m_uiController.PopupManager.CreatePop(typeof(InsufficientCurrencyPopup).Name, ePopupType.BYUSER, true) as InsufficientCurrencyPopup;
        insufficientPopup.RegisterCallbacks(OnPopupStoreClicked);
    }

    /// <summary>
    /// Only gold and silver pick a tab; for any other stored currency the IAP state keeps whatever
    /// tab it already had.
    /// </summary>
    private void OnPopupStoreClicked()
    {
        IAPState iapState = m_uiController.MenuManager.StateMachine.GetState(eMenuStates.IN_APP_PURCHASE_SERVER) as IAPState;
        switch (m_currencyTypeForPurchasing)
        {
            case eCurrencyType.CURRENCY_GOLD_COINS:
                iapState.SelectIAPTab = eIAPTabs.GoldCoins;
                break;
            case eCurrencyType.CURRENCY_SILVER_COINS:
                iapState.SelectIAPTab = eIAPTabs.SilverCoins;
                break;
        }
        m_uiController.MenuManager.StateMachine.ChangeState(eMenuStates.IN_APP_PURCHASE_SERVER);
    }

    /// <summary>
    /// The cast requires the current state to be a PrefightState; the recharge handler is only
    /// wired when arriving from the result screen and the durability controller reports an alert.
    /// </summary>
    public void CheckForDurabilityAlert()
    {
        if (((PrefightState)m_stateController.CurrentStateBase).ComingFromResult
            && m_stateController.EquipmentDurabilityAlertController.CheckForInsufficientDurabilityAlertForEquipment(eMenuStates.RESULT, m_uiController))
        {
            
            m_stateController.EquipmentDurabilityAlertController.RechargeClicked = RechargeEquipmentBattleUse;
        }
    }

    /// <summary>
    /// Pays the equipment's refill cost and restores its BattleSlots to the current battle use's
    /// slot count; unlike the brain power recharge there is no popup to close on failure.
    /// </summary>
    public void RechargeEquipmentBattleUse(Equipment a_equipItem)
    {
        Debug.Log("Here");
        BattleUseBase tBattleUse = a_equipItem.CurrentBattleUse;

        eCurrencyType tCostCurrencyType = CheckCurrencyType(tBattleUse.RefilTimerCost);
        if (GalneLin.GameManager.Instance.PlayerProfile.Currency.ExecutePurchase(tCostCurrencyType, tBattleUse.RefilTimerCost))
        {
            a_equipItem.BattleSlots = a_equipItem.CurrentBattleUse.BattleUseSlot;

            UIController.UpdateTopBar();
        }
        else
        {
            CreateInsufficientCoinsPopup(tCostCurrencyType);
            
        }
    }

    /// <summary>
    /// Gold is chosen only when GoldCoins as an int is neither -9 nor zero or below; for example 5
    /// gives gold, while 0 or -9 give silver.
    /// </summary>
    private eCurrencyType CheckCurrencyType(CurrencyHolder a_cost)
    {
        if (((int)a_cost.GoldCoins != -9) && (int)a_cost.GoldCoins > 0)
        {
            return eCurrencyType.CURRENCY_GOLD_COINS;
        }
        else
        {
            return eCurrencyType.CURRENCY_SILVER_COINS;
        }
    }

    /// <summary>
    /// Returns true after charging and refreshing the top bar; on failure the insufficient currency
    /// popup opens and false is returned so the caller can skip applying the boost.
    /// </summary>
    public bool PurchaseBoost(BoostBase a_boost)
    {
        eCurrencyType tCostCurrencyType = CheckCurrencyType(a_boost.Cost);
        if (GameMgr.PlayerProfile.Currency.ExecutePurchase(tCostCurrencyType, a_boost.Cost))
        {
            UIController.UpdateTopBar();

            //Analytics
            AnalyticsEventHandler.BuyBoost(a_boost.BoostStringID, tCostCurrencyType, a_boost.Cost);
            //Analytics

            return true;
        }
        else
        {
            CreateInsufficientCoinsPopup(tCostCurrencyType);
            return false;
        }
    }

    /// <summary>
    /// Only the weapon is checked here; when it is removed, the profile, the displayed model and
    /// the slot icon are updated in that order.
    /// </summary>
    public void CheckAndSetEquipment(PreFightConditionsManager.PreFightResult a_prefightConditionresult)
    {
        if (IsRemoveEquipmentInKnucklesOnly(a_prefightConditionresult, PlayerWeapon))
        {
            GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.UnEquipWeapon();
            m_stateController.PlayerController.UnloadWeapon();
            m_stateController.ScreenController.SetEquipmentIconInknucklesOnlyAfterUnequiping();
        }
    }
    /// <summary>
    /// Returns true whenever a piece of equipment is present and KnucklesOnlyRes is false.
    /// </summary>
    bool IsRemoveEquipmentInKnucklesOnly(PreFightConditionsManager.PreFightResult a_prefightConditionresult,Equipment a_equipment)
    {
        if (a_equipment != null && a_prefightConditionresult.KnucklesOnlyRes == false)
        {
            Debug.Log(a_prefightConditionresult.KnucklesOnlyRes + " " + a_equipment.BattleSlots);
            return true;
        }
        return false;
    }
    /// <summary>
    /// True for equipment whose BattleSlots is zero or negative, for example 0 or -1.
    /// </summary>
    bool IsUnequipEquipmentInDurabilityZero(Equipment a_equipment)
    {
        if (a_equipment != null && a_equipment.BattleSlots <= 0)
        {
            return true; 
        }
        return false;
    }
    /// <summary>
    /// Armor and weapon are checked independently, so both can be unequipped in one call.
    /// </summary>
    public void UnequipEquipmentOnZeroDurability()
    {
        if (PlayerArmor != null && IsUnequipEquipmentInDurabilityZero(PlayerArmor))
        {
            GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.UnEquipArmor();
            m_stateController.PlayerController.UnloadArmor();
        }
        if (PlayerWeapon != null && IsUnequipEquipmentInDurabilityZero(PlayerWeapon))
        {
            GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.UnEquipWeapon();
            m_stateController.PlayerController.UnloadWeapon();
        }
    }

	/// <summary>
	/// The popup gets this manager and sends its close event to the screen's boost handler.
	/// </summary>
	void SetBoostPopup()
	{
		BoostIAPPopup boostPopup=(BoostIAPPopup)UIController.PopupManager.CreatePop(typeof(BoostIAPPopup).Name,ePopupType.BYUSER,true);
		boostPopup.SetPopup(this);
		boostPopup.OnClosed=m_stateController.ScreenController.PrefightBoostHandler.OnPopUpClose;
	

		// The tab controller is optional; without it only the popup itself is configured.
		BoostTabController boostTabCont=boostPopup.GetComponent<BoostTabController>(); 
		if(boostTabCont!=null)
		{
			boostTabCont.OnNormalEquipClicked=m_stateController.ScreenController.PrefightBoostHandler.SetPlayerNormalBoostDisplay;
			boostTabCont.OnSpecialBuyClicked=m_stateController.ScreenController.PrefightBoostHandler.SetPlayerSpecialBoostDisplay;
			boostTabCont.OnSpecialEquipClicked=m_stateController.ScreenController.PrefightBoostHandler.SetPlayerSpecialBoostDisplay;
			boostTabCont.SetFightButton(null);
			// The fight callback is MoveToIngameFight, not MoveToIngame, so the screen leave,
			// consumption animation and pre-fight analytics in MoveToIngame are not part of this
			// path.
			boostTabCont.CallBackOnFightClicked=MoveToIngameFight;
			boostTabCont.m_labTips.text=I2.Loc.ScriptLocalization.Get("KEY_BOOST_SUGGESTION_TIP");
			boostTabCont.m_labTips.fontSize=25;
		}
	}
}
