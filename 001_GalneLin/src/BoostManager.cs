/*
 * Holds the boost templates read from the boost data file and tracks one equipped special boost
 * and one equipped normal boost. The equipped boost IDs are persisted through DataSaveUtility as
 * strings, with "NULL" meaning none. InitializeAIBoosts must run first: it fills both template
 * dictionaries and links each boost to this manager. InitializePlayerBoosts then initialises the
 * same templates for the player and restores the saved choices. Equipping builds a new boost from
 * the template, and unequipping and saving are separate calls.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BoostManager
{
    enum eBoostType
    {
        Special,
        Normal,
        Max
    }

    /// <summary>
    /// Index 0 holds special boosts and index 1 normal ones, matching eBoostType and the slot order
    /// BoostInfoReader returns.
    /// </summary>
    Dictionary<string, BoostBase>[] m_BoostCollection;
    SpecialBoost m_EquippedSpecialBoost;
    BoostBase m_EquippedNormalBoost;
    /// <summary>
    /// Storage keys for the equipped boost IDs; changing one redirects both loading and saving.
    /// </summary>
    public string m_strEquippedSpecialBoostKey = "EquippedSPBoost";
    public string m_strEquippedNormalBoostKey = "EquippedNormalBoost";

    InGameEventManager m_InGameEventMgr;

    public BoostManager()
    {
        // Two empty dictionaries let the properties and lookups work, finding nothing, before
        // InitializeAIBoosts replaces the array.
        m_BoostCollection = new Dictionary<string, BoostBase>[2];
        for (int i = 0; i < 2; i++)
        {
            m_BoostCollection[i] = new Dictionary<string, BoostBase>();
        }
    }
    public Dictionary<string, BoostBase> BoostCollection
    {
        get
        {
            return m_BoostCollection[(int)eBoostType.Normal];
        }
    }
    public Dictionary<string, BoostBase> SpBoostCollection
    {
        get
        {
            return m_BoostCollection[(int)eBoostType.Special];
        }
    }

    DataSaveUtility DataUtility
    {
        get
        {
            return DataSaveUtility.Instance;
        }
    }

    public SpecialBoost CurrentSPBoost
    {
        get
        {
            return m_EquippedSpecialBoost;
        }
    }

    public BoostBase CurrentNormalBoost
    {
        get
        {
            return m_EquippedNormalBoost;
        }
    }

    public InGameEventManager InGameEventMgr
    {
        get
        {
            return m_InGameEventMgr;
        }
        set
        {
            m_InGameEventMgr = value;
        }
    }

    ~BoostManager()
    {
        m_BoostCollection = null;
    }

    public void InitializeAIBoosts()
    {
        BoostInfoReader boostInfoReaderObj = new BoostInfoReader("Boosts/", "BoostsData", eFileExtension.txt, GalneLin.eParserType.GAME_VAR_DATA, true);
        m_BoostCollection = boostInfoReaderObj.GetAllBoosts();
        // Runs from Special (0) up to but not including Max (2), so both slots are visited.
        for (int i = (int)eBoostType.Special; i < (int)eBoostType.Max; i++)
        {
            foreach (KeyValuePair<string, BoostBase> pair in m_BoostCollection[i])
            {
                pair.Value.BoostMgr = this;
                pair.Value.InitializeAIBoost();
            }
        }
    }

    public void InitializePlayerBoosts()
    {
        for (int i = (int)eBoostType.Special; i < (int)eBoostType.Max; i++)
        {
            foreach (KeyValuePair<string, BoostBase> pair in m_BoostCollection[i])
            {
                pair.Value.InitializePlayerBoost();
            }
        }
        // Restoring needs the templates; without an earlier InitializeAIBoosts a saved ID reaches
        // SetSelectedBoostByBoostID with a null lookup and throws.
        LoadSelectedSPBoost();
        LoadSelectedNormalBoost();
    }

    public BoostBase GetBoostByStringID(string BoostStringID)
    {
        // Normal boosts are searched before special ones; an ID found in neither logs an error and
        // yields null.
        if (BoostCollection.ContainsKey(BoostStringID))
        {
            return BoostCollection[BoostStringID];
        }
        else if (SpBoostCollection.ContainsKey(BoostStringID))
        {
            return SpBoostCollection[BoostStringID];
        }
        else
        {
            Debug.LogError("Boost Key Not Found: " + BoostStringID);
        }
        return null;
    }

    void LoadSelectedSPBoost()
    {
        string tempBoostStringID = DataUtility.GetString(m_strEquippedSpecialBoostKey, "NULL");
        if (tempBoostStringID != "NULL")
        {
            // The slot that gets filled follows the stored ID's case in SetSelectedBoostByBoostID,
            // not the key it was read from.
            SetSelectedBoostByBoostID(tempBoostStringID);
        }
        else
        {
            m_EquippedSpecialBoost = null;
        }
    }

    void LoadSelectedNormalBoost()
    {
        string tempBoostStringID = DataUtility.GetString(m_strEquippedNormalBoostKey, "NULL");
        if (tempBoostStringID != "NULL")
        {
            SetSelectedBoostByBoostID(tempBoostStringID);
        }
        else
        {
            m_EquippedNormalBoost = null;
        }
    }

    public BoostBase SetSelectedBoostByBoostID(string a_strBoostID)
    {
        // An unknown ID returns null here and makes the switch below throw, so the ID must exist
        // in one of the dictionaries.
        BoostBase tempBoost = GetBoostByStringID(a_strBoostID);
        switch (tempBoost.BoostStringID)
        {
            case "DOUBLE_DAMAGE":
                {
                    // A new instance is built from the template, so the countdown in Update runs
                    // on the copy while the template keeps its configured values.
                    m_EquippedNormalBoost = new DoubleDamageBoost((DoubleDamageBoost)tempBoost);
                    break;
                }
            case "HEALTH_REFILL":
                {
                    m_EquippedNormalBoost = new HealthRefillBoost((HealthRefillBoost)tempBoost);
                    break;
                }
            case "INVINCIBILITY":
                {
                    m_EquippedNormalBoost = new InvincibilityBoost((InvincibilityBoost)tempBoost);
                    break;
                }
            case "ORGAN_DONAR":
                {
                    m_EquippedNormalBoost = new OrganDonarBoost((OrganDonarBoost)tempBoost);
                    break;
                }
            case "REFLEXES":
                {
                    m_EquippedNormalBoost = new ReflexesBoost((ReflexesBoost)tempBoost);
                    break;
                }
            case "SPECIAL_BOOST":
                {
                    m_EquippedSpecialBoost = new SpecialBoost((SpecialBoost)tempBoost);
                    break;
                }
        }
        // The returned slot depends on the argument: only the exact ID SPECIAL_BOOST returns the
        // special slot, and any other ID returns the normal slot.
        if (a_strBoostID == "SPECIAL_BOOST")
        {
            return m_EquippedSpecialBoost;
        }
        else
        {
            return m_EquippedNormalBoost;
        }
    }

    public void SaveEquippedSPBoost()
    {
        if (m_EquippedSpecialBoost != null)
        {
            DataUtility.SetString(m_strEquippedSpecialBoostKey, m_EquippedSpecialBoost.BoostStringID);
        }
        else
        {
            DataUtility.SetString(m_strEquippedSpecialBoostKey, "NULL");
        }
    }

    public void SaveEquippedNormalBoost()
    {
        if (m_EquippedNormalBoost != null)
        {
            DataUtility.SetString(m_strEquippedNormalBoostKey, m_EquippedNormalBoost.BoostStringID);
        }
        else
        {
            DataUtility.SetString(m_strEquippedNormalBoostKey, "NULL");
        }
    }

    /// <summary>
    /// Only the saved key is cleared; the equipped field stays set, and a later SaveEquippedSPBoost
    /// writes it back unless it was unequipped first.
    /// </summary>
    public void DeleteSpBoostOnConsume()
    {
        DataUtility.SetString(m_strEquippedSpecialBoostKey, "NULL");
    }

    public void DeleteNormalBoostOnConsume()
    {
        DataUtility.SetString(m_strEquippedNormalBoostKey, "NULL");
    }

    /// <summary>
    /// Clears only the in-memory slot, and any ID other than SPECIAL_BOOST clears the normal one;
    /// the saved key changes only through a Save or Delete call.
    /// </summary>
    public void UnEquipBoostByBoostID(string a_strBoostID)
    {
        if (a_strBoostID == "SPECIAL_BOOST")
        {
            m_EquippedSpecialBoost = null;
        }
        else
        {
            m_EquippedNormalBoost = null;
        }
    }

    public void UnequipAllBoosts()
    {
        m_EquippedNormalBoost = null;
        m_EquippedSpecialBoost = null;
    }
}
