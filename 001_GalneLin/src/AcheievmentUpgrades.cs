/*
 * Counts upgrades bought toward the target set in m_upgradeCount. The count is stored under the
 * achievement's key plus "UpgradeCount": loading restores it into the shown progress, each
 * purchase adds one and reports the unlock once the target is reached, and Reset sets it back to
 * zero.
 */
using UnityEngine;

/// <summary>
/// Upgrades bought.
/// ItemsCollected = # of upgrades bought
/// ItemsRequired = # of upgrades required
/// </summary>
[System.Serializable]
public class AcheievmentUpgrades : AchievementBase
{
    #region Inspector Variables

    const string m_upgradeCountKey = "UpgradeCount";

    public int m_upgradeCount;

    #endregion Inspector Variables

    #region Private Variables

    private int m_upgradesBought;

    #endregion Private Variables

    #region Constructors

    public AcheievmentUpgrades()
    {
        m_myType = eAchievementType.UPGRADES;
    }

    #endregion Constructors

    #region Public Functions

    public override void SaveRelevantData()
    {
        DataSaveUtility.Instance.SetInt(m_key + m_upgradeCountKey, m_upgradesBought);
        base.SaveRelevantData();
    }

    public override void LoadRelevantData()
    {
        base.LoadRelevantData();
        m_upgradesBought = DataSaveUtility.Instance.GetInt(m_key + m_upgradeCountKey);
        m_itemsCollected = m_upgradesBought;
        m_itemsToCollect = m_upgradeCount;
    }

    /// <summary>
    /// Called each time an upgrade is bought.
    /// </summary>
    public override void CheckForAchievement()
    {
        m_upgradesBought++;
        // Keeps the shown progress equal to the stored count.
        m_itemsCollected = m_upgradesBought;

        // With m_upgradeCount 3, the third purchase calls m_achievementUnlocked, and so does every
        // later purchase, because the count keeps rising past the target.
        if (m_upgradesBought >= m_upgradeCount)
        {
            m_achievementUnlocked(m_key);
        }
    }

    public override void Reset()
    {
        m_upgradesBought = m_itemsCollected = 0;
        base.Reset();
    }

    #endregion Public Functions
}
