/*
 * Builds analytics events for menu navigation, fights, shop purchases, upgrades,
 * first-time-user-experience (FTUE) steps, asset bundle downloads and narrative, and hands each
 * one to PluginsManager.SendAnalyticsEvent as an event name plus a value string. Multi-field
 * values are joined with semicolons, missing equipment is written as "NULL", and many payloads are
 * padded with empty fields so they end in an eleventh field holding the FTUE marker.
 * Purchase-style events pass three more strings: the numeric currency type, the cost in that
 * currency and the player's current balance in it. Many methods read live state from
 * GameManager.Instance, such as the current game and fight mode, the player profile and the FTUE
 * stage, so they need that singleton ready when called. The class keeps no fields, and every
 * public method is static.
 */
using ZalreLia;
using GalneLin;
using UnityEngine;

/// <summary>
/// Abstract with a private constructor, so no instance can be created from outside and only types
/// nested inside it could derive from it; callers use the static methods directly.
/// </summary>
public abstract class AnalyticsEventHandler
{
    private AnalyticsEventHandler() { }
    ~AnalyticsEventHandler() { }

    /// <summary>
    /// Value is the screen and the decision joined by ";", for example "Settings" and "Yes" give
    /// "Settings;Yes".
    /// </summary>
    public static void GameExit(string a_srcScreen, string a_decision)
    {
        PluginsManager.SendAnalyticsEvent("Game_Exit_Confirm", a_srcScreen + ";" + a_decision);
    }

    public static void GameFirstLaunch()
    {
        // The event name and its value are the same literal, so no other data travels with it.
        PluginsManager.SendAnalyticsEvent("firstLaunch", "firstLaunch");
    }

    public static void GameLaunch()
    {
        PluginsManager.SendAnalyticsEvent("gameLaunch", "gameLaunch");
    }

    public static void MainMenu(string a_menuLocation)
    {
        // The event name "Main_Menu" differs from the "MainMenu" name that SourceScreenName sends,
        // so the two cannot be told apart by a prefix match.
        PluginsManager.SendAnalyticsEvent("Main_Menu", a_menuLocation);
    }

    public static void PreFight(string a_fightKey)
    {
        PluginsManager.SendAnalyticsEvent("PreFight", a_fightKey);

    }

    public static void LeagueChange(string a_currentLeagueKey, string a_nextLeagueKey)
    {
        // Value holds the current league key, then the next one, separated by ";".
        PluginsManager.SendAnalyticsEvent("Next_League_Tapped", a_currentLeagueKey + ";" + a_nextLeagueKey);
    }

    public static void PlayerProfileClicked(string a_sunShineValue)
    {
        PluginsManager.SendAnalyticsEvent("Player_Clicked", a_sunShineValue);
    }

    /// <summary>
    /// Reports which screen was left when opening the player, store or achievement screen, using
    /// GetNextScreenKey to name the destination. For example, current LAB and next ACHIEVEMENTS
    /// sends event "VIShop" with value "Achievement".
    /// </summary>
    public static void SourceScreenName(eMenuStates m_currentState, eMenuStates m_nextState)
    {
        string nextScreenKey = GetNextScreenKey(m_nextState);
        if (nextScreenKey == "NULL") // it doesnt matter if we dont go to [player, store, achievement] from any other screens [mainmenu, prefight, vishop, result)
        {
            return;
        }
        // Here the event name is the source screen and the value is the destination; any current
        // state not listed below sends nothing, even when the destination is valid.
        switch (m_currentState)
        {
            case eMenuStates.LEAGUE_SELECTION: // from mainmenu to player, store and achivement
                PluginsManager.SendAnalyticsEvent("MainMenu", nextScreenKey);
                break;
            case eMenuStates.PRE_FIGHT: // from prefight to player, store and achivement
                PluginsManager.SendAnalyticsEvent("Prefight", nextScreenKey);
                break;
            case eMenuStates.LAB: // from vi shop to player, store and achievement
                PluginsManager.SendAnalyticsEvent("VIShop", nextScreenKey);
                break;
            case eMenuStates.RESULT: // from result to player, store and achievement
                PluginsManager.SendAnalyticsEvent("Result", nextScreenKey);
                break;
        }
    }

    /// <summary>
    /// Maps the three destination states to their labels and returns the string "NULL" for every
    /// other state, which SourceScreenName checks for by string comparison.
    /// </summary>
    private static string GetNextScreenKey(eMenuStates m_nextState)
    {
        switch (m_nextState)
        {
            case eMenuStates.PLAYER_PROFILE:
                return "Player";
            case eMenuStates.IN_APP_PURCHASE_SERVER:
                return "Store";
            case eMenuStates.ACHIEVEMENTS:
                return "Achievement";
            default:
                return "NULL";
        }
    }

    public static void FbLoginSuccessEvent()
    {
        PluginsManager.SendAnalyticsEvent("Settings", "FB_Login_Success");
    }

    ///////////////////////////////////GAMEPLAY ANALYTICS/////////////////////////////////////////////////
    public static void FightStart(LeagueMode a_league, FightModeBase a_fight, AbstractZombieConfig a_zombie, string a_boosts)
    {
        // Payload has eleven fields: league_fight key, zombie key, zombie level, weapon key or
        // "NULL", armor key or "NULL", boosts, four empty fields and the FTUE marker, so it lines
        // up with the Fight_Result layout, where fields seven to ten carry time, win status,
        // zombies owned and rip.
        PluginsManager.SendAnalyticsEvent("Fight_Start", a_league.Key + "_" + a_fight.Key + ";" + a_zombie.MyZombie.Key + ";" + a_zombie.MyZombie.ZombieLevel + ";"
            + (a_zombie.MyWeapon != null ? a_zombie.MyWeapon.Key : "NULL") + ";" + (a_zombie.MyArmor != null ? a_zombie.MyArmor.Key : "NULL") + ";" + a_boosts + ";;;;;" + GetFtueStatus());
    }

    public static void FightResult(LeagueMode a_league, FightModeBase a_fight, AbstractZombieConfig a_zombieConfig, string a_boost, int a_fightTime, string a_winStatus, int a_zombiesOwned, string a_ripPerformed)
    {
        // Joins the league key and fight key with "_", the same first field every fight event
        // uses.
        string l_zombieKey = a_league.Key + "_" + a_fight.Key;

        // Eleven fields as in Fight_Start, with fight time, win status, zombies owned and rip
        // status filling fields seven to ten; the integers are turned into text by string
        // concatenation.
        string strValue = l_zombieKey + ";" + a_zombieConfig.MyZombie.Key + ";" + a_zombieConfig.MyZombie.ZombieLevel + ";"
            + (a_zombieConfig.MyWeapon != null ? a_zombieConfig.MyWeapon.Key : "NULL") + ";" + (a_zombieConfig.MyArmor != null ? a_zombieConfig.MyArmor.Key : "NULL") + ";" + a_boost + ";" + a_fightTime + ";" + a_winStatus + ";" + a_zombiesOwned + ";" + a_ripPerformed + ";"
            + GetFtueStatus();

        PluginsManager.SendAnalyticsEvent("Fight_Result", strValue);
    }

    public static void FightReward(GameModeBase a_league, FightModeBase a_fight, AbstractZombieConfig a_zombieConfig, string a_boost, int a_fightTime, string a_winStatus, string _currencyID, string _rewarVal, string _rewardBal)
    {
        string l_fightModeKey = a_league.Key + "_" + a_fight.Key;

        string strValue = l_fightModeKey + ";" + a_zombieConfig.MyZombie.Key + ";" + a_zombieConfig.MyZombie.ZombieLevel + ";"
            + (a_zombieConfig.MyWeapon != null ? a_zombieConfig.MyWeapon.Key : "NULL") + ";" + (a_zombieConfig.MyArmor != null ? a_zombieConfig.MyArmor.Key : "NULL") + ";" + a_boost + ";" + a_fightTime + ";" + a_winStatus + ";;;"
            + GetFtueStatus();

        // Unlike purchase events, the currency id, reward value and reward balance are passed
        // through as given, not worked out by GetCurrencyValue or GetCurrencyBalance.
        PluginsManager.SendAnalyticsEvent("Fight_Reward", strValue, _currencyID, _rewarVal, _rewardBal);
    }

    public static void FightWon(AbstractZombieConfig a_zombieConfig, string a_boosts, int a_fightTime, string a_winStatus)
    {
        // Takes the game and fight mode from GameManager instead of parameters, so the report
        // names whatever modes are current at the moment of the call.
        string l_zombieKey = GalneLin.GameManager.Instance.CurrentGameMode.Key + "_" + GalneLin.GameManager.Instance.CurrentFightMode.Key;
        // Fields one to eight match Fight_Result; ";;;" leaves fields nine and ten empty before
        // the FTUE marker in field eleven.
        PluginsManager.SendAnalyticsEvent("Fight_Won", l_zombieKey + ";" + a_zombieConfig.MyZombie.Key + ";" + a_zombieConfig.MyZombie.ZombieLevel + ";"
            + (a_zombieConfig.MyWeapon != null ? a_zombieConfig.MyWeapon.Key : "NULL") + ";" + (a_zombieConfig.MyArmor != null ? a_zombieConfig.MyArmor.Key : "NULL") + ";" + a_boosts + ";" + a_fightTime + ";" + a_winStatus + ";;;" + GetFtueStatus());
    }

    public static void FightLost(AbstractZombieConfig a_zombieConfig, string a_boosts, int a_fightTime, string a_winStatus)
    {
        string l_zombieKey = GalneLin.GameManager.Instance.CurrentGameMode.Key + "_" + GalneLin.GameManager.Instance.CurrentFightMode.Key;
        // Same eleven-field layout as Fight_Won, differing only in the event name.
        PluginsManager.SendAnalyticsEvent("Fight_Lost", l_zombieKey + ";" + a_zombieConfig.MyZombie.Key + ";" +
            a_zombieConfig.MyZombie.ZombieLevel + ";" + (a_zombieConfig.MyWeapon != null ? a_zombieConfig.MyWeapon.Key : "NULL") + ";" + (a_zombieConfig.MyArmor != null ? a_zombieConfig.MyArmor.Key : "NULL") + ";" + a_boosts + ";" + a_fightTime + ";" + a_winStatus + ";;;" + GetFtueStatus());
    }

    public static void FightAction(AbstractZombieConfig a_zombieConfig, int a_lightAttack, int a_medAttack, int a_heavyAttack, int a_secAttack)
    {
        string l_zombieKey = GalneLin.GameManager.Instance.CurrentGameMode.Key + "_" + GalneLin.GameManager.Instance.CurrentFightMode.Key;
        // Eight fields with no armor key and no FTUE marker: mode key, zombie key, level, weapon
        // key or "NULL", then the light, medium, heavy and secondary attack counts.
        PluginsManager.SendAnalyticsEvent("Fight_Action", l_zombieKey + ";" + a_zombieConfig.MyZombie.Key + ";" + a_zombieConfig.MyZombie.ZombieLevel + ";" + (a_zombieConfig.MyWeapon != null ? a_zombieConfig.MyWeapon.Key : "NULL") + ";" + a_lightAttack + ";" + a_medAttack + ";" + a_heavyAttack + ";" + a_secAttack);


    }

    public static void FightChallenges(AbstractZombieConfig a_zombieConfig, string a_challengeCompletedThis, string a_challengeCompletedTotal, string a_winStatus)
    {
        // Despite its name the string is the whole payload: mode key, zombie key, completed this
        // fight, completed in total, win status, five empty fields and the FTUE marker, eleven
        // fields in all.
        string l_zombieKey = GalneLin.GameManager.Instance.CurrentGameMode.Key + "_" + GalneLin.GameManager.Instance.CurrentFightMode.Key + ";" + a_zombieConfig.MyZombie.Key + ";" + a_challengeCompletedThis + ";" + a_challengeCompletedTotal + ";" + a_winStatus + ";;;;;;" + GetFtueStatus();
        // The three extra arguments are the literal "4", the challenges completed this fight and
        // the profile's total collected stars.
        PluginsManager.SendAnalyticsEvent("Fight_Challenges", l_zombieKey, "4", a_challengeCompletedThis, GalneLin.GameManager.Instance.PlayerProfile.StarsCollected.ToString());
    }


    //////////////////////////////////Game Shop//////////////////////////////////
    public static void VirtualItemShop(string a_itemSelectionScreen)
    {
        PluginsManager.SendAnalyticsEvent("VIShop", a_itemSelectionScreen);

    }

    /// <summary>
    /// Returns the gold cost when the type is gold and the silver cost for any other type, so a
    /// third currency type would be reported as its silver amount.
    /// </summary>
    private static string GetCurrencyValue(eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost)
    {
        return a_currencyType == eCurrencyType.CURRENCY_GOLD_COINS ? a_purchaseCost.GoldCoins.ToString() : a_purchaseCost.SilverCoins.ToString();
    }

    /// <summary>
    /// Reads the profile balance at the moment of the call, so the reported value depends on
    /// whether the caller updates the currency before or after sending.
    /// </summary>
    private static string GetCurrencyBalance(eCurrencyType a_currencyType)
    {
        CurrencyHolder currencyHolder = GalneLin.GameManager.Instance.PlayerProfile.Currency;
        return (a_currencyType == eCurrencyType.CURRENCY_GOLD_COINS ? currencyHolder.GoldCoins : currencyHolder.SilverCoins).ToString();
    }

    public static void BuyBoost(string a_boostKey, eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost)
    {
        // Ten semicolons after the boost key give eleven fields, with the FTUE marker last.
        string strValue = a_boostKey + ";;;;;;;;;;" + GetFtueStatus();
        // The cast sends the enum's numeric value as text rather than its name.
        PluginsManager.SendAnalyticsEvent("Buy_Boost", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));
    }

    public static void BuyZombie(GalneLin.Zombie a_zombie, eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost)
    {
       
        string strValue = a_zombie.Key;

        // During FTUE the purchase goes out as event "FTUE" with the fixed value "Buy_Killian"
        // instead of the zombie key; only one of the two events is sent.
        if (GetFtueStatus() == "FTUE")
        {
            PluginsManager.SendAnalyticsEvent("FTUE", "Buy_Killian", ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));
        }
        else
        {
            PluginsManager.SendAnalyticsEvent("Buy_Zombie", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));
        }
    }

    public static void EquipZombie(string a_zombieKey)
    {
        PluginsManager.SendAnalyticsEvent("Equip_Zombie", a_zombieKey);
    }

    public static void UpgradeZombie(UpgradeBase a_upgrade, AbstractZombieConfig a_zombieConfig, eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost)
    {
        // Records the upgrade level as LevelIndex unchanged, and weapon and armor presence as
        // "True" or "False", followed by four empty fields and the FTUE marker.
        string strValue = a_zombieConfig.MyZombie.Key + ";" + a_upgrade.RgaKey + ";" + a_upgrade.LevelIndex + ";" + a_zombieConfig.MyZombie.ZombieLevel + ";" + (a_zombieConfig.MyWeapon == null ? "False" : "True") + ";" + (a_zombieConfig.MyArmor == null ? "False" : "True") + ";;;;;" + GetFtueStatus();
        PluginsManager.SendAnalyticsEvent("Upgrade_Zombie", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));
    }

    public static void UpgradeZombie(SpecialMoveUpgrade a_upgrade, AbstractZombieConfig a_zombieConfig, eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost)
    {
        // Overload for special moves: sends Index + 1 in the level field, with the same
        // eleven-field layout as the other UpgradeZombie.
        string strValue = a_zombieConfig.MyZombie.Key + ";" + a_upgrade.RgaKey + ";" + (a_upgrade.Index + 1) + ";" + a_zombieConfig.MyZombie.ZombieLevel + ";" + (a_zombieConfig.MyWeapon == null ? "False" : "True") + ";" + (a_zombieConfig.MyArmor == null ? "False" : "True") + ";;;;;" + GetFtueStatus();
        PluginsManager.SendAnalyticsEvent("Upgrade_Zombie", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));
    }

    public static void BuyZombieEnergy(Zombie a_zombie, eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost)
    {
        string strValue = a_zombie.Key;
        PluginsManager.SendAnalyticsEvent("Buy_Energy_Slot", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));
    }


    public static void RefillZombieEnergy(Zombie a_zombie, eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost, int a_slotsFilled)
    {
        // Value is the zombie key and the number of slots filled, joined by ";".
        string strValue = a_zombie.Key + ";" + a_slotsFilled;
        PluginsManager.SendAnalyticsEvent("Recharge_Energy_Slot", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));
    }

    public static void BuyMelee(Zombie a_zombie, eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost)
    {
        string strValue = a_zombie.Key;
        PluginsManager.SendAnalyticsEvent("Buy_Melee", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));
    }


    public static void BuyWeapon(Equipment a_equipment, eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost)
    {
        string strValue = a_equipment.Key + ";;;;;;;;;;" + GetFtueStatus();
        PluginsManager.SendAnalyticsEvent("Buy_Weapon", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));
    }

    public static void EquipWeapon(Equipment a_weapon)
    {
        // The zombie key comes from the profile's selected zombie config, not from a parameter.
        PluginsManager.SendAnalyticsEvent("Equip_Weapon", a_weapon.Key + ";" + GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Key);
    }

    public static void UpgradeWeapon(UpgradeBase a_upgrade, Equipment a_weapon, eCurrencyType a_currencyType)
    {
        // Sends LevelIndex + 1, and the cost comes from the upgrade's own Cost rather than a
        // parameter.
        string strValue = a_weapon.Key + ";" + a_upgrade.RgaKey + ";" + (a_upgrade.LevelIndex + 1);

        // Silver payments are reported as "Upgrade_Weapon"; every other currency type goes to
        // "Upgrade_Weapon_Now".
        if (a_currencyType == eCurrencyType.CURRENCY_SILVER_COINS)
        {
            PluginsManager.SendAnalyticsEvent("Upgrade_Weapon", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_upgrade.Cost), GetCurrencyBalance(a_currencyType));
        }
        else
        {
            PluginsManager.SendAnalyticsEvent("Upgrade_Weapon_Now", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_upgrade.Cost), GetCurrencyBalance(a_currencyType));
        }

    }

    public static void RefillWeaponEnergySlot(string a_equipmentName, eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost)
    {
        // The equipment name is sent alone, with no padding fields or FTUE marker.
        string strValue = a_equipmentName;
        PluginsManager.SendAnalyticsEvent("Refill_WeaponEnergy_Slot", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));
    }

    public static void BuyArmor(Equipment a_equipment, eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost)
    {
        string strValue = a_equipment.Key + ";;;;;;;;;;" + GetFtueStatus();
        PluginsManager.SendAnalyticsEvent("Buy_Armor", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));
    }

    public static void EquipArmor(Equipment a_armor)
    {
        // Value is the armor key and the selected zombie's key, as in EquipWeapon.
        PluginsManager.SendAnalyticsEvent("Equip_Armor", a_armor.Key + ";" + GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Key);
    }

    public static void UpgradeArmor(UpgradeBase a_upgrade, Equipment a_armor, eCurrencyType a_currencyType)
    {
        string strValue = a_armor.Key + ";" + a_upgrade.RgaKey + ";" + (a_upgrade.LevelIndex + 1);

        // Same split as UpgradeWeapon: silver goes to "Upgrade_Armor", anything else to
        // "Upgrade_Armor_Now".
        if (a_currencyType == eCurrencyType.CURRENCY_SILVER_COINS)
        {
            PluginsManager.SendAnalyticsEvent("Upgrade_Armor", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_upgrade.Cost), GetCurrencyBalance(a_currencyType));
        }
        else
        {
            PluginsManager.SendAnalyticsEvent("Upgrade_Armor_Now", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_upgrade.Cost), GetCurrencyBalance(a_currencyType));
        }
    }


    public static void RefillArmorEnergySlot(string a_equipmentName, eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost)
    {
        // Ten semicolons pad to eleven fields, but no FTUE marker is added, so the last field is
        // always empty.
        string strValue = a_equipmentName + ";;;;;;;;;;";
        PluginsManager.SendAnalyticsEvent("Refill_ArmorEnergy_Slot", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));
    }

    public static void BackButtonPress(string a_param)
    {
        PluginsManager.SendAnalyticsEvent("Back", a_param);
    }

    public static void Boost(string a_event, string a_param)
    {
        // The caller chooses the event name as well as the value.
        PluginsManager.SendAnalyticsEvent(a_event, a_param);
    }


    public static void InAppStore(string a_bundleID, string a_desc, string a_reciept, string a_status, eCurrencyType a_currencyType, CurrencyHolder a_purchaseCost)
    {
        // Five fields: bundle id, description, receipt, status and the player's wrangler level
        // read from the profile.
        string strValue = a_bundleID + ";" + a_desc + ";" + a_reciept + ";" + a_status + ";" + GalneLin.GameManager.Instance.PlayerProfile.WranglerInfo.WranglerLevel.ToString();
        PluginsManager.SendAnalyticsEvent("Store", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_purchaseCost), GetCurrencyBalance(a_currencyType));

    }

    public static void WranglerLevelUp(string a_level, eCurrencyType a_currencyType, CurrencyHolder a_value)
    {
        string strValue = a_level;
		// During FTUE two events go out, an "FTUE" event with value "Level_Up" and the regular
		// "Level_Up" event; outside FTUE only the second is sent.
		if (GetFtueStatus() == "FTUE")
        {
            PluginsManager.SendAnalyticsEvent("FTUE", "Level_Up", ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_value), GetCurrencyBalance(a_currencyType));
        }
        PluginsManager.SendAnalyticsEvent("Level_Up", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, a_value), GetCurrencyBalance(a_currencyType));
    }



    public static void Achievement(string a_achievementName, eCurrencyType a_currencyType, FakeCurrency a_value)
    {
        string strValue = a_achievementName + ";;;;;;;;;;";
        // FakeCurrency is copied into a CurrencyHolder, silver first and gold second, so
        // GetCurrencyValue can pick the amount for the given type.
        PluginsManager.SendAnalyticsEvent("Achievement_CR", strValue, ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, new CurrencyHolder(a_value.SilverCoins, a_value.GoldCoins)), GetCurrencyBalance(a_currencyType));
    }

    public static void AchievementRewardClaim(eCurrencyType a_currencyType, FakeCurrency a_value)
    {
        // Outside FTUE this method sends nothing at all.
        if (GetFtueStatus() == "FTUE")
        {
            PluginsManager.SendAnalyticsEvent("FTUE", "Claim_Reward", ((int)a_currencyType).ToString(), GetCurrencyValue(a_currencyType, new CurrencyHolder(a_value.SilverCoins, a_value.GoldCoins)), GetCurrencyBalance(a_currencyType));
        }
    }

    public static void FreeCoins(string a_sourceName)
    {
        PluginsManager.SendAnalyticsEvent("Free_Coins", a_sourceName);
    }

    public static void SuggestionSystemEvent(bool a_YesNo)
    {
        // True sends "Take_Me_There" and false sends "No_Thank_You", both under "Suggestion".
        if (a_YesNo)
        {
            PluginsManager.SendAnalyticsEvent("Suggestion", "Take_Me_There");
        }
        else
        {
            PluginsManager.SendAnalyticsEvent("Suggestion", "No_Thank_You");
        }
    }

    public static void FtueSingle(string a_param)
    {
        PluginsManager.SendAnalyticsEvent("FTUE", a_param);
    }

    public static void FtueDual(string a_param, string a_param1)
    {
        // Joins the two values with ";" under the shared "FTUE" event.
        PluginsManager.SendAnalyticsEvent("FTUE", a_param + ";" + a_param1);
    }

    public static void Ftue_Lucrezia_Tap(string a_param)
    {
        PluginsManager.SendAnalyticsEvent("Lucrezia_Tap", a_param);
    }

    public static void FtueTripple(string a_param, string a_param1, string a_param2)
    {
        // Three values joined by ";" under the same "FTUE" event as FtueSingle and FtueDual.
        PluginsManager.SendAnalyticsEvent("FTUE", a_param + ";" + a_param1 + ";" + a_param2);
    }

    public static void FtueSkip()
    {
        // Skipping and choosing to learn share the "Learn_Basics" event and differ only in the
        // value.
        PluginsManager.SendAnalyticsEvent("Learn_Basics", "IGotThis");
    }

    public static void FtueLearn()
    {
        PluginsManager.SendAnalyticsEvent("Learn_Basics", "TeachMe");
    }

    private static string GetFtueStatus()
    {
        // Returns an empty string once the stage is FTUE_COMPLET and "FTUE" otherwise; callers
        // compare against "FTUE", and padded payloads end with an empty field after completion,
        // for example "...;NULL;;;;;;" instead of "...;NULL;;;;;;FTUE".
        return GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_COMPLET ? string.Empty:  "FTUE";

    }

    public static void FtueBlock()
    {
        PluginsManager.SendAnalyticsEvent("FTUE", "Block");
    }

    public static void AssetDundleDownload(string a_value)
    {
        // The caller's value is sent as is, with no formatting added.
        PluginsManager.SendAnalyticsEvent("Ab_Download", a_value);
    }

    public static void AssetDundleDownloadFail(string a_error)
    {
        // The error text is sent unchanged as the event value.
        PluginsManager.SendAnalyticsEvent("Ab_Download_Fail", a_error);
    }

    public static void Narrative(string a_value)
    {
        PluginsManager.SendAnalyticsEvent("Narrative", a_value);
    }
}
