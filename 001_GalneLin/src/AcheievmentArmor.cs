using UnityEngine;

/// <summary>
/// Armour purchases.
/// ItemsCollected = # of matching armours bought
/// ItemsRequired = # of armours required
/// m_armorKey names the armour to buy, or "any" for every armour.
/// </summary>
[System.Serializable]
public class AcheievmentArmor : AchievementBase
{
    #region Inspector Variables

    const string m_armorCountKey = "ArmorCount";

    public string m_armorKey = "any";
    public int m_armorCount;

    #endregion Inspector Variables

    #region Private Variables

    private int m_armorsBought;

    #endregion Private Variables

    #region Constructors

    public AcheievmentArmor()
    {
        m_myType = eAchievementType.ARMOR;
    }

    #endregion Constructors

    #region Public Functions

    public override void SaveRelevantData()
    {
        DataSaveUtility.Instance.SetInt(m_key + m_armorCountKey, m_armorsBought);
        base.SaveRelevantData();
    }

    public override void LoadRelevantData()
    {
        base.LoadRelevantData();
        m_armorsBought = DataSaveUtility.Instance.GetInt(m_key + m_armorCountKey);
        m_itemsCollected = m_armorsBought;
        m_itemsToCollect = m_armorCount;
    }

    /// <summary>
    /// Called when an armour is bought, with its key.
    /// </summary>
    public override void CheckForAchievement(string _armorKey)
    {
        if (m_armorKey.Trim() != "any" && m_armorKey.Trim() != _armorKey)
        {
            return;
        }

        m_armorsBought++;
        m_itemsCollected = m_armorsBought;

        if (m_armorsBought >= m_armorCount)
        {
            m_achievementUnlocked(m_key);
        }
    }

    public override void Reset()
    {
        m_armorsBought = m_itemsCollected = 0;
        base.Reset();
    }

    #endregion Public Functions
}
