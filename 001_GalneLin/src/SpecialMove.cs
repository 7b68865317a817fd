using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One special move of a zombie with its upgrade levels. The lowest level is the one a zombie
/// starts with; each bought level raises the zombie's level. The move stays locked until the
/// zombie reaches the level it asks for.
/// </summary>
[System.Serializable]
public class SpecialMove
{
    #region VARIABLE_DECLARATIONS
    private string m_key;
    private int m_totalDamage;
    private int m_reqZombieLevel;
    private Dictionary<string, SpecialMoveUpgrade> m_upgradeCollection;
    private string m_currentUpgradeKey = "NULL";
    private GalneLin.Zombie m_parent;
    #endregion VARIABLE_DECLARATIONS

    #region CONSTRUCTOR_DESTRUCTOR
    public SpecialMove()
    {
        m_upgradeCollection = new Dictionary<string, SpecialMoveUpgrade>();
    }
    ~SpecialMove()
    {
    }
    #endregion CONSTRUCTOR_DESTRUCTOR

    #region DATA_ACCESSORS
    /// <summary>
    /// Also the start of its upgrade keys: key "z_Special_moves_sp_1" has levels
    /// "z_Special_moves_sp_1level_1", "..._2" and so on.
    /// </summary>
    public string Key
    {
        get { return m_key; }
        set { m_key = value; }
    }

    public int TotalDamage
    {
        get { return m_totalDamage; }
        set { m_totalDamage = value; }
    }

    public int ReqZombieLevel
    {
        get { return m_reqZombieLevel; }
        set { m_reqZombieLevel = value; }
    }

    /// <summary>
    /// Setting the levels makes the lowest one current.
    /// </summary>
    public Dictionary<string, SpecialMoveUpgrade> UpgradeCollection
    {
        get { return m_upgradeCollection; }
        set
        {
            m_upgradeCollection = value;
            SpecialMoveUpgrade l_first = null;
            foreach (KeyValuePair<string, SpecialMoveUpgrade> pair in m_upgradeCollection)
            {
                if (l_first == null || pair.Value.Index < l_first.Index)
                {
                    l_first = pair.Value;
                    m_currentUpgradeKey = pair.Key;
                }
            }
        }
    }

    /// <summary>
    /// The zombie owning the move.
    /// </summary>
    public GalneLin.Zombie Parent
    {
        get { return m_parent; }
        set { m_parent = value; }
    }

    public SpecialMoveUpgrade CurrentUpgrade
    {
        get
        {
            SpecialMoveUpgrade l_upgrade;
            m_upgradeCollection.TryGetValue(m_currentUpgradeKey, out l_upgrade);
            return l_upgrade;
        }
    }

    /// <summary>
    /// Index of the level a zombie starts with.
    /// </summary>
    public int DefaultSpIndex
    {
        get
        {
            int l_index = int.MaxValue;
            foreach (KeyValuePair<string, SpecialMoveUpgrade> pair in m_upgradeCollection)
            {
                l_index = Mathf.Min(l_index, pair.Value.Index);
            }
            return l_index == int.MaxValue ? 0 : l_index;
        }
    }

    public bool IsLocked
    {
        get { return m_reqZombieLevel > m_parent.ZombieLevel; }
    }

    private string SaveKey
    {
        get { return m_key + "_Upgrade"; }
    }
    #endregion DATA_ACCESSORS

    #region SPECIAL_MOVE_METHODS
    /// <summary>
    /// The level after the one with this key; null after the last.
    /// </summary>
    public SpecialMoveUpgrade GetNextUpgrade(string a_currentKey)
    {
        SpecialMoveUpgrade l_current;
        SpecialMoveUpgrade l_next = null;
        if (!m_upgradeCollection.TryGetValue(a_currentKey, out l_current))
        {
            return null;
        }
        foreach (KeyValuePair<string, SpecialMoveUpgrade> pair in m_upgradeCollection)
        {
            if (pair.Value.Index > l_current.Index && (l_next == null || pair.Value.Index < l_next.Index))
            {
                l_next = pair.Value;
            }
        }
        return l_next;
    }

    /// <summary>
    /// The level before the one with this key; null for the first.
    /// </summary>
    public SpecialMoveUpgrade GetPreviousUpgrade(string a_key)
    {
        SpecialMoveUpgrade l_current;
        SpecialMoveUpgrade l_previous = null;
        if (!m_upgradeCollection.TryGetValue(a_key, out l_current))
        {
            return null;
        }
        foreach (KeyValuePair<string, SpecialMoveUpgrade> pair in m_upgradeCollection)
        {
            if (pair.Value.Index < l_current.Index && (l_previous == null || pair.Value.Index > l_previous.Index))
            {
                l_previous = pair.Value;
            }
        }
        return l_previous;
    }

    /// <summary>
    /// Boost of the next level; the current boost at the last level.
    /// </summary>
    public float GetNextUpgradeBoost()
    {
        SpecialMoveUpgrade l_next = GetNextUpgrade(m_currentUpgradeKey);
        return l_next != null ? l_next.Boost : CurrentUpgrade.Boost;
    }

    internal float GetMaxUpgradeBoost()
    {
        float l_boost = 0f;
        foreach (KeyValuePair<string, SpecialMoveUpgrade> pair in m_upgradeCollection)
        {
            l_boost = Mathf.Max(l_boost, pair.Value.Boost);
        }
        return l_boost;
    }

    /// <summary>
    /// Moves to the next level (already paid for), raises the zombie's level and saves.
    /// </summary>
    public void UpgradeLevel()
    {
        SpecialMoveUpgrade l_next = GetNextUpgrade(m_currentUpgradeKey);
        if (l_next != null)
        {
            SetUpgradeFromKey(l_next.Key);
            if (!m_parent.IsWarehouseZombie)
            {
                DataSaveUtility.Instance.SetString(SaveKey, m_currentUpgradeKey);
            }
        }
    }

    /// <summary>
    /// Makes the level with this key current, raising the zombie's level by what it gains over
    /// the level it replaces. Unknown keys are ignored.
    /// </summary>
    public void SetUpgradeFromKey(string a_key)
    {
        if (!m_upgradeCollection.ContainsKey(a_key))
        {
            return;
        }
        int l_previousGain = CurrentUpgrade != null ? CurrentUpgrade.ZombieLevelGained : 0;
        m_currentUpgradeKey = a_key;
        m_parent.IncrementSelfLevel(CurrentUpgrade.ZombieLevelGained - l_previousGain);
    }

    /// <summary>
    /// Takes the saved level back without touching the zombie's level, which is saved with it.
    /// </summary>
    internal void LoadUpgrade()
    {
        string l_key = DataSaveUtility.Instance.GetString(SaveKey, "NULL");
        if (m_upgradeCollection.ContainsKey(l_key))
        {
            m_currentUpgradeKey = l_key;
        }
    }
    #endregion SPECIAL_MOVE_METHODS
}
