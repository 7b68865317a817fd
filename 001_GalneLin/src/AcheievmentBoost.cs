/*
 * Tracks a boost achievement in one of two modes. In one mode it counts uses of one boost type, or
 * of any boost when the target is MAX, until a minimum is reached; in the other it fills five
 * slots with distinct boost types. CheckForAchievement maps each boost name to an enum, updates
 * the count or slots, and raises the unlock event once the goal is met. State is saved through
 * DataSaveUtility under keys prefixed by m_key.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AcheievmentBoost : AchievementBase
{
    //================Properties==================
    const string            m_boostCountKey = "BoostCount";

    //=============Achievement Specific============

    public  bool            m_useAllBoosts;
    /// <summary>
    /// Holds boost enum values as ints, with 999 marking an empty slot; the list starts empty and
    /// LoadRelevantData adds its five entries.
    /// </summary>
    private List<int>       m_boostEquipped;
    public  GalneLin.eBoostType
                            m_typeOfBoost;
    public  int             m_minBoostCount;
    private int             m_boostCount;

    //=============================================

    /// <summary> constructor for boost achievement </summary>
    public AcheievmentBoost()
    {
        m_myType = eAchievementType.BOOSTS;
        m_boostEquipped = new List<int>(5);
    }

    public int BoostCount { get { return m_boostCount; } set { m_boostCount = value; } }

    public override void SaveRelevantData()
    {
        DataSaveUtility.Instance.SetInt(m_key + m_boostCountKey , BoostCount);

        // Slot values are written only in the all-boosts mode; the count is saved in both modes.
        if (m_useAllBoosts)
            for(int i = 0 ; i < m_boostEquipped.Count ; i++)
                DataSaveUtility.Instance.SetInt(m_key + "Boosts" + i , m_boostEquipped[i]);

        base.SaveRelevantData();
    }

    public override void LoadRelevantData()
    {
        BoostCount = DataSaveUtility.Instance.GetInt(m_key + m_boostCountKey);

        if (m_useAllBoosts)
        {
            // A missing key yields 999, so unsaved slots load as empty; slots [1,4,999,999,999]
            // give 2 of 5 collected.
            for (int i = 0; i < 5 ; i++)
                m_boostEquipped.Add(DataSaveUtility.Instance.GetInt(m_key + "Boosts" + i , 999));

            m_itemsToCollect = m_boostEquipped.Count;

            for (int i = 0 ; i < m_boostEquipped.Count ; i++)
                if (m_boostEquipped[i] != 999)
                    m_itemsCollected++;
        }
        else
        {
            m_itemsToCollect    = m_minBoostCount;
            m_itemsCollected    = BoostCount;
        }

        base.LoadRelevantData();
    }

    public override void CheckForAchievement(string _boostType)
    {
        GalneLin.eBoostType boost = GetBoostEnumForString(_boostType);

        if (!m_useAllBoosts)
        {
            // A MAX target makes every boost count, including unknown names, which
            // GetBoostEnumForString also maps to MAX.
            if (boost == m_typeOfBoost
                || m_typeOfBoost == GalneLin.eBoostType.MAX)
            {
                m_boostCount++;

                m_itemsCollected = m_boostCount;

                // With a minimum of 3, the third matching boost raises the count to 3 and unlocks
                // the achievement.
                if (m_boostCount >= m_minBoostCount)
                    m_achievementUnlocked.Invoke(m_key);
            }

           
        }
        else
        {
            // A boost already held in a slot adds nothing.
            if (m_boostEquipped.Contains((int)boost))
                return;

            for (int i = 0; i < m_boostEquipped.Count; i++)
            {
                // Only the first empty slot is filled, and an unknown name (MAX) fills none.
                if (m_boostEquipped[i] == 999 
                    && boost != GalneLin.eBoostType.MAX)
                {
                    m_itemsCollected++;
                    m_boostEquipped[i] = (int)boost;
                    break;
                }
            }

            if (!m_boostEquipped.Contains(999))
                m_achievementUnlocked.Invoke(m_key);
        }
    }

    /// <summary> Returns the eBoost enum type for a string</summary>
    /// <param name="_boost"> Boost type as string </param>
    ///<returns> eBoostType </returns>
    public GalneLin.eBoostType GetBoostEnumForString(string _boost)
    {
        switch (_boost)
        {
            case "DOUBLE_DAMAGE":
                    return GalneLin.eBoostType.DOUBLEDAMAGE;

            case "HEALTH_REFILL": 
                    return GalneLin.eBoostType.HEALTHBOOST;

            case "REFLEXES": 
                    return GalneLin.eBoostType.REFLEXBOOST;

            case "SPECIAL_BOOST": 
                    return GalneLin.eBoostType.SPECIALBOOST;

            case "INVINCIBILITY":
                    return GalneLin.eBoostType.INVINCIBILITY;

            case "ORGAN_DONAR":
                    return GalneLin.eBoostType.ORGAN_DONAR;

            // Unmatched names, null included, fall through to MAX.
            default: 
                    return GalneLin.eBoostType.MAX;
        }
    }

    public override void Reset()
    {
        // Clears the counters before the base reset runs.
        m_boostCount = m_itemsCollected = 0;
        base.Reset();
    }
}
