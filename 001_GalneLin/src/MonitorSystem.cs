using System.Collections.Generic;

/// <summary>
/// Keeps track of the zombies, weapons and armours (and their upgrades) the player has newly
/// unlocked, so the lab can show them in its new section until the player opens them.
/// MainUnlockList holds every unlock not yet looked at; CurrentUnlockInfo holds only what the last
/// wrangler level-up unlocked.
/// </summary>
public class MonitorSystem
{
    #region Attributes

    private Dictionary<string, MonitorStructure> m_mainUnlockList;
    private Dictionary<string, MonitorStructure> m_currentUnlockInfo;

    #endregion

    #region Initialization

    public MonitorSystem()
    {
        m_mainUnlockList = new Dictionary<string, MonitorStructure>();
        m_currentUnlockInfo = new Dictionary<string, MonitorStructure>();
    }

    ~MonitorSystem()
    {
        m_mainUnlockList = null;
        m_currentUnlockInfo = null;
    }

    #endregion

    #region Properties

    public Dictionary<string, MonitorStructure> MainUnlockList
    {
        get { return m_mainUnlockList; }
    }

    public Dictionary<string, MonitorStructure> CurrentUnlockInfo
    {
        get { return m_currentUnlockInfo; }
    }

    #endregion

    #region Public_Functions

    /// <summary>
    /// Records that the item with this key (a_isParent) or one of its upgrades was unlocked. An
    /// item already in the list keeps its entry and gains the new flag.
    /// </summary>
    public void AddItemUnlockInfo(ref Dictionary<string, MonitorStructure> a_list, string a_key, bool a_isParent, eEntityType a_type)
    {
        MonitorStructure l_info;
        if (!a_list.TryGetValue(a_key, out l_info))
        {
            l_info = new MonitorStructure();
            l_info.m_entityType = a_type;
            a_list.Add(a_key, l_info);
        }

        if (a_isParent)
        {
            l_info.m_parent = true;
        }
        else
        {
            l_info.m_upgrade = true;
        }
    }

    /// <summary>
    /// The item has been looked at; a key not in the list is ignored.
    /// </summary>
    public void RemoveItemFromList(string a_key)
    {
        m_mainUnlockList.Remove(a_key);
    }

    /// <summary>
    /// A copy of the main list ordered zombies first, then weapons, then armours; items of one kind
    /// keep the order they were unlocked in.
    /// </summary>
    public Dictionary<string, MonitorStructure> GetDataInSortedFormat()
    {
        Dictionary<string, MonitorStructure> l_sorted = new Dictionary<string, MonitorStructure>();
        for (eEntityType l_type = eEntityType.TYPE_ZOMBIE; l_type < eEntityType.MAX; l_type++)
        {
            foreach (KeyValuePair<string, MonitorStructure> l_pair in m_mainUnlockList)
            {
                if (l_pair.Value.m_entityType == l_type)
                {
                    l_sorted.Add(l_pair.Key, l_pair.Value);
                }
            }
        }
        return l_sorted;
    }

    #endregion
}
