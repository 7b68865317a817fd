using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels of a weapon or an armour: its value (damage or protection) raised by upgrades,
/// which are bought and delivered as a zombie's are, and its durability slots, used up in fights
/// and refilled one by one on a timer. The durability level follows the player's wrangler level.
/// Only the player's own items (those given Initialize) save.
/// </summary>
[System.Serializable]
public abstract class EquipmentBase : GalneLin.MyGameObjectBase
{
    #region VARIABLE_DECLARATIONS
    private int m_baseValue;
    private Dictionary<string, GalneLin.UpgradeBase> m_upgradeCollection;
    private Dictionary<string, GalneLin.BattleUseBase> m_battleUseCollection;
    private string m_currentUpgradeKey = "NULL";
    private string m_currentBattleUseKey = "NULL";
    private int m_battleSlots;
    private bool m_isRefillTimerOn;
    protected bool m_isInventoryItem;

    private MyDelegates.DelegateVoidSingleParam<string> m_upgradeDeliveredCallback;
    private MyDelegates.DelegateVoidSingleParam<string> m_refillTimerCallback;
    #endregion VARIABLE_DECLARATIONS

    #region CONSTRUCTOR_DESTRUCTOR
    public EquipmentBase()
    {
        m_upgradeCollection = new Dictionary<string, GalneLin.UpgradeBase>();
        m_battleUseCollection = new Dictionary<string, GalneLin.BattleUseBase>();
    }
    ~EquipmentBase()
    {
    }
    #endregion CONSTRUCTOR_DESTRUCTOR

    #region DATA_ACCESSORS
    /// <summary>
    /// Value before any upgrade.
    /// </summary>
    public int BaseValue
    {
        get { return m_baseValue; }
        set { m_baseValue = value; }
    }

    /// <summary>
    /// Setting the levels makes the lowest one current.
    /// </summary>
    public Dictionary<string, GalneLin.UpgradeBase> UpgradeCollection
    {
        get { return m_upgradeCollection; }
        set
        {
            m_upgradeCollection = value;
            GalneLin.UpgradeBase l_first = null;
            foreach (KeyValuePair<string, GalneLin.UpgradeBase> pair in m_upgradeCollection)
            {
                if (l_first == null || pair.Value.LevelIndex < l_first.LevelIndex)
                {
                    l_first = pair.Value;
                    m_currentUpgradeKey = pair.Key;
                }
            }
            SetUpgradeStatuses();
        }
    }

    /// <summary>
    /// Levels in the order the asset lists them; the first is current, with its slots full.
    /// </summary>
    public Dictionary<string, GalneLin.BattleUseBase> BattleUseCollection
    {
        get { return m_battleUseCollection; }
        set
        {
            m_battleUseCollection = value;
            foreach (KeyValuePair<string, GalneLin.BattleUseBase> pair in m_battleUseCollection)
            {
                m_currentBattleUseKey = pair.Key;
                break;
            }
            SetBattleUseStatuses();
            m_battleSlots = CurrentLevelTotalSlots;
        }
    }

    public string CurrentUpgradeKey
    {
        get { return m_currentUpgradeKey; }
    }

    public GalneLin.UpgradeBase CurrentUpgrade
    {
        get
        {
            GalneLin.UpgradeBase l_upgrade;
            m_upgradeCollection.TryGetValue(m_currentUpgradeKey, out l_upgrade);
            return l_upgrade;
        }
    }

    /// <summary>
    /// Null at the last level.
    /// </summary>
    public GalneLin.UpgradeBase NextUpgrade
    {
        get { return GetNextUpgrade(m_currentUpgradeKey); }
    }

    /// <summary>
    /// Level index of the level an item starts with.
    /// </summary>
    public int BaseUpgradeIndex
    {
        get
        {
            int l_index = int.MaxValue;
            foreach (KeyValuePair<string, GalneLin.UpgradeBase> pair in m_upgradeCollection)
            {
                l_index = Mathf.Min(l_index, pair.Value.LevelIndex);
            }
            return l_index == int.MaxValue ? 0 : l_index;
        }
    }

    /// <summary>
    /// Value at the current level.
    /// </summary>
    public int TotalValue
    {
        get { return m_baseValue + GetBoost(CurrentUpgrade); }
    }

    /// <summary>
    /// Value after the next level; the current value at the last level.
    /// </summary>
    public int NextUpgradeValue
    {
        get { return NextUpgrade != null ? m_baseValue + GetBoost(NextUpgrade) : TotalValue; }
    }

    public int MaxUpgradeValue
    {
        get
        {
            int l_maxBoost = 0;
            foreach (KeyValuePair<string, GalneLin.UpgradeBase> pair in m_upgradeCollection)
            {
                l_maxBoost = Mathf.Max(l_maxBoost, GetBoost(pair.Value));
            }
            return m_baseValue + l_maxBoost;
        }
    }

    public string CurrentBattleUseKey
    {
        get { return m_currentBattleUseKey; }
    }

    public GalneLin.BattleUseBase CurrentBattleUse
    {
        get
        {
            GalneLin.BattleUseBase l_battleUse;
            m_battleUseCollection.TryGetValue(m_currentBattleUseKey, out l_battleUse);
            return l_battleUse;
        }
    }

    /// <summary>
    /// Durability slots still filled; setting it saves and starts the refill timer when some are
    /// empty.
    /// </summary>
    public int BattleSlots
    {
        get { return m_battleSlots; }
        set
        {
            m_battleSlots = value;
            if (m_isInventoryItem)
            {
                DataSaveUtility.Instance.SetInt(m_key + "_BattleSlots", m_battleSlots);
                StartRefillTimer(false);
            }
        }
    }

    public int CurrentLevelTotalSlots
    {
        get { return CurrentBattleUse != null ? CurrentBattleUse.BattleUseSlot : 0; }
    }

    /// <summary>
    /// Slots of the next durability level; the current ones at the last level.
    /// </summary>
    public int NextLevelTotalSlots
    {
        get
        {
            GalneLin.BattleUseBase l_next = GetNextBattleUse(m_currentBattleUseKey);
            return l_next != null ? l_next.BattleUseSlot : CurrentLevelTotalSlots;
        }
    }

    public int MaxBattleSlots
    {
        get
        {
            int l_maxSlots = 0;
            foreach (KeyValuePair<string, GalneLin.BattleUseBase> pair in m_battleUseCollection)
            {
                l_maxSlots = Mathf.Max(l_maxSlots, pair.Value.BattleUseSlot);
            }
            return l_maxSlots;
        }
    }

    public int TotalEmptyBattleSlots
    {
        get { return CurrentLevelTotalSlots - m_battleSlots; }
    }

    /// <summary>
    /// Called with the item's key when an upgrade has been delivered.
    /// </summary>
    public MyDelegates.DelegateVoidSingleParam<string> UpgradeDeliveredCallback
    {
        get { return m_upgradeDeliveredCallback; }
        set { m_upgradeDeliveredCallback = value; }
    }

    /// <summary>
    /// Called with the item's key each time the refill timer fills a slot.
    /// </summary>
    public MyDelegates.DelegateVoidSingleParam<string> RefillTimerCallback
    {
        get { return m_refillTimerCallback; }
        set { m_refillTimerCallback = value; }
    }

    private string RefillTimerKey
    {
        get { return m_key + "_RefillTimer"; }
    }
    #endregion DATA_ACCESSORS

    #region LEVEL_METHODS
    /// <summary>
    /// The level after the one with this key; null after the last.
    /// </summary>
    public GalneLin.UpgradeBase GetNextUpgrade(string a_currentKey)
    {
        GalneLin.UpgradeBase l_current;
        GalneLin.UpgradeBase l_next = null;
        if (!m_upgradeCollection.TryGetValue(a_currentKey, out l_current))
        {
            return null;
        }
        foreach (KeyValuePair<string, GalneLin.UpgradeBase> pair in m_upgradeCollection)
        {
            if (pair.Value.LevelIndex > l_current.LevelIndex && (l_next == null || pair.Value.LevelIndex < l_next.LevelIndex))
            {
                l_next = pair.Value;
            }
        }
        return l_next;
    }

    /// <summary>
    /// The durability level listed after the given one; null after the last.
    /// </summary>
    public GalneLin.BattleUseBase GetNextBattleUse(string a_currentKey)
    {
        bool l_isCurrentFound = false;
        foreach (KeyValuePair<string, GalneLin.BattleUseBase> pair in m_battleUseCollection)
        {
            if (l_isCurrentFound)
            {
                return pair.Value;
            }
            l_isCurrentFound = (pair.Key == a_currentKey);
        }
        return null;
    }

    /// <summary>
    /// Takes the saved levels and slots back, gives pending upgrades their timer again and moves
    /// the durability level up to what the wrangler level allows.
    /// </summary>
    protected void LoadLevels()
    {
        string l_upgradeKey = DataSaveUtility.Instance.GetString(m_key + "_Upgrade", "NULL");
        if (m_upgradeCollection.ContainsKey(l_upgradeKey))
        {
            m_currentUpgradeKey = l_upgradeKey;
            SetUpgradeStatuses();
        }
        string l_battleUseKey = DataSaveUtility.Instance.GetString(m_key + "_BattleUse", "NULL");
        if (m_battleUseCollection.ContainsKey(l_battleUseKey))
        {
            m_currentBattleUseKey = l_battleUseKey;
            SetBattleUseStatuses();
        }
        m_battleSlots = DataSaveUtility.Instance.GetInt(m_key + "_BattleSlots", CurrentLevelTotalSlots);
        if (NextUpgrade != null)
        {
            NextUpgrade.LoadPurchaseStatus();
        }
        SetBattleUseOnWranglerLevelUp();
        StartRefillTimer(true);
    }
    #endregion LEVEL_METHODS

    #region MyGameObjectBase
    /// <summary>
    /// Makes the upgrade level with this key current; unknown keys are ignored.
    /// </summary>
    public override void SetUpgradeFromKey(string a_key)
    {
        if (m_upgradeCollection.ContainsKey(a_key))
        {
            m_currentUpgradeKey = a_key;
            SetUpgradeStatuses();
        }
    }

    public override void SaveUpgradeStatus()
    {
        if (m_isInventoryItem)
        {
            DataSaveUtility.Instance.SetString(m_key + "_Upgrade", m_currentUpgradeKey);
        }
    }

    /// <summary>
    /// Makes the durability level with this key current; unknown keys are ignored.
    /// </summary>
    public override void SetBattleUseFromKey(string a_key)
    {
        if (m_battleUseCollection.ContainsKey(a_key))
        {
            m_currentBattleUseKey = a_key;
            SetBattleUseStatuses();
        }
    }

    public override void SaveBattleUseStatus()
    {
        if (m_isInventoryItem)
        {
            DataSaveUtility.Instance.SetString(m_key + "_BattleUse", m_currentBattleUseKey);
        }
    }

    /// <summary>
    /// Items have no level of their own beyond their upgrade level.
    /// </summary>
    public override void IncrementSelfLevel(int a_valueToIncrement)
    {
    }

    /// <summary>
    /// The next level was delivered: it becomes current, is saved, and the delivery is reported.
    /// </summary>
    public override void UpgradeTimerOver()
    {
        GalneLin.UpgradeBase l_next = NextUpgrade;
        if (l_next != null && l_next.IsDelivered)
        {
            SetUpgradeFromKey(l_next.LevelIdentifier);
        }
        SaveUpgradeStatus();
        if (m_upgradeDeliveredCallback != null)
        {
            m_upgradeDeliveredCallback(m_key);
        }
    }

    /// <summary>
    /// Moves to the last durability level the player's wrangler level allows; the slots it adds
    /// come filled.
    /// </summary>
    public override void SetBattleUseOnWranglerLevelUp()
    {
        int l_wranglerLevel = (int)GalneLin.GameManager.Instance.PlayerProfile.WranglerInfo.WranglerLevel;
        int l_previousSlots = CurrentLevelTotalSlots;
        GalneLin.BattleUseBase l_next = GetNextBattleUse(m_currentBattleUseKey);
        while (l_next != null && l_next.WranglerLevelReq <= l_wranglerLevel)
        {
            SetBattleUseFromKey(l_next.LevelKey);
            l_next = GetNextBattleUse(m_currentBattleUseKey);
        }
        if (CurrentLevelTotalSlots != l_previousSlots)
        {
            SaveBattleUseStatus();
            BattleSlots = m_battleSlots + CurrentLevelTotalSlots - l_previousSlots;
        }
    }
    #endregion MyGameObjectBase

    #region PRIVATE_METHODS
    /// <summary>
    /// Levels up to the current one count as bought and delivered, the rest as not.
    /// </summary>
    private void SetUpgradeStatuses()
    {
        GalneLin.UpgradeBase l_current = CurrentUpgrade;
        foreach (KeyValuePair<string, GalneLin.UpgradeBase> pair in m_upgradeCollection)
        {
            pair.Value.SetDeliveredStatus(l_current != null && pair.Value.LevelIndex <= l_current.LevelIndex);
        }
    }

    private void SetBattleUseStatuses()
    {
        bool l_isPurchased = true;
        foreach (KeyValuePair<string, GalneLin.BattleUseBase> pair in m_battleUseCollection)
        {
            pair.Value.SetPurchasedStatus(l_isPurchased);
            if (pair.Key == m_currentBattleUseKey)
            {
                l_isPurchased = false;
            }
        }
    }

    private static int GetBoost(GalneLin.UpgradeBase a_upgrade)
    {
        return a_upgrade != null ? (int)a_upgrade.Boost : 0;
    }

    /// <summary>
    /// Runs the refill timer while slots are empty. On load the timer is registered again with
    /// the time it still has; otherwise a new one starts only when none is running.
    /// </summary>
    private void StartRefillTimer(bool a_isLoading)
    {
        if (m_battleSlots >= CurrentLevelTotalSlots || (m_isRefillTimerOn && !a_isLoading))
        {
            return;
        }
        float l_seconds = CurrentBattleUse.RefilTimer;
        if (a_isLoading && GalneLin.GameManager.Instance.TimerMgr.GetTimeRemainingInSeconds(RefillTimerKey) >= 0f)
        {
            l_seconds = GalneLin.GameManager.Instance.TimerMgr.GetTimeRemainingInSeconds(RefillTimerKey);
        }
        m_isRefillTimerOn = true;
        GalneLin.GameManager.Instance.TimerMgr.RegisterTimeEvent(RefillTimerKey, OnRefillTimerOver, TimerManager.eUnitType.SECONDS, Mathf.CeilToInt(l_seconds), true);
    }

    /// <summary>
    /// Fills one slot; the next timer starts from the slot count setter while any is empty.
    /// </summary>
    private void OnRefillTimerOver()
    {
        m_isRefillTimerOn = false;
        if (m_battleSlots < CurrentLevelTotalSlots)
        {
            BattleSlots = m_battleSlots + 1;
            if (m_refillTimerCallback != null)
            {
                m_refillTimerCallback(m_key);
            }
        }
    }
    #endregion PRIVATE_METHODS
}
