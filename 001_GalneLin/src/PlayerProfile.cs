using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using GalneLin;

/// <summary>
/// The player: coins, XP and wrangler level, collected sunshine, the player's own zombies,
/// weapons, armours and boosts (Inventory) with their zombie configurations, and the stars won
/// (counted from the leagues, never stored). Coins, XP, level and sunshine are kept in the save
/// data under PP_SilverCoins, PP_GoldCoins, PP_XP, PP_WranglerLevel and PP_SunShine; a fresh
/// profile starts at level 1 with a few hundred silver and a few gold coins.
/// </summary>
public class PlayerProfile
{
    #region Nested

    /// <summary>
    /// XP earned toward the next wrangler level. Reaching the level's step levels the wrangler up,
    /// and what is over the step counts toward the following level.
    /// </summary>
    public class XpHolder
    {
        private PlayerProfile m_profile;
        private ObscuredInt m_xp;
        private MyDelegates.DelegateVoidSingleParam<int> m_onXPIncremented;

        public XpHolder(PlayerProfile a_profile)
        {
            m_profile = a_profile;
        }

        /// <summary>
        /// XP within the current level, from 0 up to XPStep.
        /// </summary>
        public ObscuredInt XP
        {
            get { return m_xp; }
        }

        /// <summary>
        /// XP the current level needs.
        /// </summary>
        public int XPStep
        {
            get { return m_profile.WranglerInfo.GetXPStepForWrangler(m_profile.WranglerInfo.WranglerLevel); }
        }

        /// <summary>
        /// Called with the XP just added.
        /// </summary>
        public MyDelegates.DelegateVoidSingleParam<int> OnXPIncremented
        {
            get { return m_onXPIncremented; }
            set { m_onXPIncremented = value; }
        }

        /// <summary>
        /// Adds XP, levels the wrangler up as often as the XP reaches the step (level 1 with 80 of
        /// 100 XP plus 50 gives level 2 with 30 XP), and saves XP, level and coins.
        /// </summary>
        public void IncrementXP(int a_xp)
        {
            m_xp = m_xp + a_xp;
            bool l_isLevelUp = false;
            while (m_xp >= XPStep)
            {
                m_xp = m_xp - XPStep;
                m_profile.WranglerInfo.LevelUp();
                l_isLevelUp = true;
            }

            DataSaveUtility.Instance.SetInt(XP_KEY, m_xp);
            m_profile.SavePlayerCurrency();

            if (m_onXPIncremented != null)
            {
                m_onXPIncremented(a_xp);
            }
            if (l_isLevelUp && m_profile.WranglerInfo.CallBackOnWrangLvlUP != null)
            {
                m_profile.WranglerInfo.CallBackOnWrangLvlUP();
            }
        }

        internal void Load()
        {
            m_xp = DataSaveUtility.Instance.GetInt(XP_KEY, 0);
        }
    }

    /// <summary>
    /// The wrangler level. Level n needs 100 x n XP; reaching it pays 50 x n silver and 1 gold,
    /// brings the equipment's durability up to what the level allows, and reports what the level
    /// unlocks to the unlock monitor.
    /// </summary>
    public class WranglerHolder
    {
        private const int XP_STEP_PER_LEVEL = 100;
        private const int SILVER_REWARD_PER_LEVEL = 50;
        private const int GOLD_REWARD_PER_LEVEL = 1;

        private PlayerProfile m_profile;
        private ObscuredInt m_wranglerLevel;
        private bool m_isWranglerLevelUp;
        private MyDelegates.DelegateVoid m_callBackOnWrangLvlUP;

        public WranglerHolder(PlayerProfile a_profile)
        {
            m_profile = a_profile;
            m_wranglerLevel = 1;
        }

        /// <summary>
        /// Setting it saves it.
        /// </summary>
        public ObscuredInt WranglerLevel
        {
            get { return m_wranglerLevel; }
            set
            {
                m_wranglerLevel = value;
                DataSaveUtility.Instance.SetInt(WRANGLER_LEVEL_KEY, m_wranglerLevel);
            }
        }

        /// <summary>
        /// Set when the level goes up; the screen that shows the level-up clears it.
        /// </summary>
        public bool IsWranglerLevelUp
        {
            get { return m_isWranglerLevelUp; }
            set { m_isWranglerLevelUp = value; }
        }

        /// <summary>
        /// Called once after XP has raised the level (by one or more).
        /// </summary>
        public MyDelegates.DelegateVoid CallBackOnWrangLvlUP
        {
            get { return m_callBackOnWrangLvlUP; }
            set { m_callBackOnWrangLvlUP = value; }
        }

        public int GetXPStepForWrangler(int a_level)
        {
            return XP_STEP_PER_LEVEL * a_level;
        }

        /// <summary>
        /// The coins reaching the current level paid.
        /// </summary>
        public CurrencyHolder GetCurrentCurrencyReward()
        {
            return new CurrencyHolder(SILVER_REWARD_PER_LEVEL * m_wranglerLevel, GOLD_REWARD_PER_LEVEL);
        }

        internal void Load()
        {
            m_wranglerLevel = DataSaveUtility.Instance.GetInt(WRANGLER_LEVEL_KEY, 1);
        }

        /// <summary>
        /// One level up: the level is saved, its coins are paid (saved by the caller), and the
        /// player's items get what the level gives them.
        /// </summary>
        internal void LevelUp()
        {
            WranglerLevel = m_wranglerLevel + 1;
            CurrencyHolder l_reward = GetCurrentCurrencyReward();
            m_profile.Currency.AddCurrency(eCurrencyType.CURRENCY_SILVER_COINS, l_reward.SilverCoins);
            m_profile.Currency.AddCurrency(eCurrencyType.CURRENCY_GOLD_COINS, l_reward.GoldCoins);
            m_isWranglerLevelUp = true;

            RegisterUnlocksForLevel(m_wranglerLevel);
            foreach (KeyValuePair<string, ZombieBase> l_pair in m_profile.Inventory.ZombieMgr.ZombieCollection)
            {
                l_pair.Value.SetBattleUseOnWranglerLevelUp();
            }
            foreach (KeyValuePair<string, EquipmentBase> l_pair in m_profile.Inventory.WeaponMgr.WeaponCollection)
            {
                l_pair.Value.SetBattleUseOnWranglerLevelUp();
            }
            foreach (KeyValuePair<string, EquipmentBase> l_pair in m_profile.Inventory.ArmorMgr.ArmorCollection)
            {
                l_pair.Value.SetBattleUseOnWranglerLevelUp();
            }
        }

        /// <summary>
        /// The zombies, weapons and armours this level opens, and the upgrades marked to be
        /// announced that it opens, become the monitor's current unlocks and join its main list.
        /// </summary>
        private void RegisterUnlocksForLevel(int a_level)
        {
            MonitorSystem l_monitor = GameManager.Instance.MonitorSys;
            Dictionary<string, MonitorStructure> l_currentList = l_monitor.CurrentUnlockInfo;
            Dictionary<string, MonitorStructure> l_mainList = l_monitor.MainUnlockList;
            l_currentList.Clear();

            foreach (KeyValuePair<string, ZombieBase> l_pair in m_profile.Inventory.ZombieMgr.ZombieCollection)
            {
                Zombie l_zombie = (Zombie)l_pair.Value;
                if (l_zombie.ReqWranglerLevel == a_level)
                {
                    l_monitor.AddItemUnlockInfo(ref l_currentList, l_zombie.Key, true, l_zombie.EntityType);
                    l_monitor.AddItemUnlockInfo(ref l_mainList, l_zombie.Key, true, l_zombie.EntityType);
                }
                if (HasUpgradeUnlockedAt(l_zombie.HealthUpgradesCollection.Values, a_level) || HasUpgradeUnlockedAt(l_zombie.DamageUpgradesCollection.Values, a_level))
                {
                    l_monitor.AddItemUnlockInfo(ref l_currentList, l_zombie.Key, false, l_zombie.EntityType);
                    l_monitor.AddItemUnlockInfo(ref l_mainList, l_zombie.Key, false, l_zombie.EntityType);
                }
            }

            List<EquipmentBase> l_equipments = new List<EquipmentBase>(m_profile.Inventory.WeaponMgr.WeaponCollection.Values);
            l_equipments.AddRange(m_profile.Inventory.ArmorMgr.ArmorCollection.Values);
            for (int i = 0; i < l_equipments.Count; i++)
            {
                Equipment l_equipment = (Equipment)l_equipments[i];
                if (l_equipment.WranglerLevelReq == a_level)
                {
                    l_monitor.AddItemUnlockInfo(ref l_currentList, l_equipment.Key, true, l_equipment.EntityType);
                    l_monitor.AddItemUnlockInfo(ref l_mainList, l_equipment.Key, true, l_equipment.EntityType);
                }
                if (HasUpgradeUnlockedAt(l_equipment.UpgradeCollection.Values, a_level))
                {
                    l_monitor.AddItemUnlockInfo(ref l_currentList, l_equipment.Key, false, l_equipment.EntityType);
                    l_monitor.AddItemUnlockInfo(ref l_mainList, l_equipment.Key, false, l_equipment.EntityType);
                }
            }
        }

        private static bool HasUpgradeUnlockedAt<T>(IEnumerable<T> a_upgrades, int a_level) where T : UpgradeBase
        {
            foreach (T l_upgrade in a_upgrades)
            {
                if (l_upgrade.ShouldRegisterUnlock && l_upgrade.WranglerLevelReq == a_level)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Sunshine collected in fights; setting it saves it.
    /// </summary>
    public class SunShineHolder
    {
        private int m_collected;

        public int Collected
        {
            get { return m_collected; }
            set
            {
                m_collected = value;
                DataSaveUtility.Instance.SetInt(SUNSHINE_KEY, m_collected);
            }
        }

        internal void Load()
        {
            m_collected = DataSaveUtility.Instance.GetInt(SUNSHINE_KEY, 0);
        }
    }

    #endregion

    #region Attributes

    private const string SILVER_COINS_KEY = "PP_SilverCoins";
    private const string GOLD_COINS_KEY = "PP_GoldCoins";
    private const string XP_KEY = "PP_XP";
    private const string WRANGLER_LEVEL_KEY = "PP_WranglerLevel";
    private const string SUNSHINE_KEY = "PP_SunShine";

    /// <summary>
    /// A fresh profile's coins: enough for the cheapest zombie, weapon or boost, not for all.
    /// </summary>
    private const int START_SILVER_COINS = 500;
    private const int START_GOLD_COINS = 10;

    private CurrencyHolder m_currency;
    private DataWareHouse m_inventory;
    private ZombieConfigManager m_zombieConfigMgr;
    private XpHolder m_xpInfo;
    private WranglerHolder m_wranglerInfo;
    private SunShineHolder m_sunShine;
    private PlayerStatHolder m_playerStats;

    #endregion

    #region Initialization

    /// <summary>
    /// Creates the empty profile; nothing is read until Initialize.
    /// </summary>
    public PlayerProfile()
    {
        m_currency = new CurrencyHolder(START_SILVER_COINS, START_GOLD_COINS);
        m_inventory = new DataWareHouse();
        m_xpInfo = new XpHolder(this);
        m_wranglerInfo = new WranglerHolder(this);
        m_sunShine = new SunShineHolder();
        m_playerStats = new PlayerStatHolder();
    }

    ~PlayerProfile()
    {
        m_currency = null;
        m_inventory = null;
        m_zombieConfigMgr = null;
    }

    #endregion

    #region Properties

    public CurrencyHolder Currency
    {
        get { return m_currency; }
    }

    /// <summary>
    /// The player's own zombies, weapons, armours and boosts.
    /// </summary>
    public DataWareHouse Inventory
    {
        get { return m_inventory; }
    }

    public ZombieConfigManager ZombieConfigMgr
    {
        get { return m_zombieConfigMgr; }
    }

    public XpHolder XpInfo
    {
        get { return m_xpInfo; }
    }

    public WranglerHolder WranglerInfo
    {
        get { return m_wranglerInfo; }
    }

    public SunShineHolder SunShine
    {
        get { return m_sunShine; }
    }

    public PlayerStatHolder PlayerStats
    {
        get { return m_playerStats; }
    }

    /// <summary>
    /// Stars won in every league.
    /// </summary>
    public int StarsCollected
    {
        get
        {
            int l_stars = 0;
            List<GameModeBase> l_leagues = GameManager.Instance.GameModeManagersList[eGameMode.LEAGUE].ModeList;
            for (int i = 0; i < l_leagues.Count; i++)
            {
                l_stars += l_leagues[i].GetStarsCollected();
            }
            return l_stars;
        }
    }

    #endregion

    #region Public_Functions

    /// <summary>
    /// Reads the saved coins, XP, level and sunshine, then loads the player's items and builds a
    /// zombie configuration for each zombie (restoring the selected one).
    /// </summary>
    public void Initialize()
    {
        m_currency.SilverCoins = DataSaveUtility.Instance.GetInt(SILVER_COINS_KEY, START_SILVER_COINS);
        m_currency.GoldCoins = DataSaveUtility.Instance.GetInt(GOLD_COINS_KEY, START_GOLD_COINS);
        m_xpInfo.Load();
        m_wranglerInfo.Load();
        m_sunShine.Load();

        m_inventory.InitializeAllManagers();

        m_zombieConfigMgr = new ZombieConfigManager();
        m_zombieConfigMgr.Initialize();
    }

    public void SavePlayerCurrency()
    {
        DataSaveUtility.Instance.SetInt(SILVER_COINS_KEY, m_currency.SilverCoins);
        DataSaveUtility.Instance.SetInt(GOLD_COINS_KEY, m_currency.GoldCoins);
    }

    /// <summary>
    /// Saves coins, XP, level, sunshine and the selected zombie.
    /// </summary>
    public void SaveAllPlayerData()
    {
        SavePlayerCurrency();
        DataSaveUtility.Instance.SetInt(XP_KEY, m_xpInfo.XP);
        DataSaveUtility.Instance.SetInt(WRANGLER_LEVEL_KEY, m_wranglerInfo.WranglerLevel);
        DataSaveUtility.Instance.SetInt(SUNSHINE_KEY, m_sunShine.Collected);
        m_zombieConfigMgr.SaveSelectedZombie();
    }

    #endregion
}
