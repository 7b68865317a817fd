using UnityEngine;

/// <summary>
/// Weapon purchases.
/// ItemsCollected = # of matching weapons bought
/// ItemsRequired = # of weapons required
/// m_weaponKey names the weapon to buy, or "any" for every weapon.
/// </summary>
[System.Serializable]
public class AcheievmentWeapons : AchievementBase
{
    #region Inspector Variables

    const string m_weaponCountKey = "WeaponCount";

    public string m_weaponKey = "any";
    public int m_weaponCount;

    #endregion Inspector Variables

    #region Private Variables

    private int m_weaponsBought;

    #endregion Private Variables

    #region Constructors

    public AcheievmentWeapons()
    {
        m_myType = eAchievementType.WEAPON;
    }

    #endregion Constructors

    #region Public Functions

    public override void SaveRelevantData()
    {
        DataSaveUtility.Instance.SetInt(m_key + m_weaponCountKey, m_weaponsBought);
        base.SaveRelevantData();
    }

    public override void LoadRelevantData()
    {
        base.LoadRelevantData();
        m_weaponsBought = DataSaveUtility.Instance.GetInt(m_key + m_weaponCountKey);
        m_itemsCollected = m_weaponsBought;
        m_itemsToCollect = m_weaponCount;
    }

    /// <summary>
    /// Called when a weapon is bought, with its key.
    /// </summary>
    public override void CheckForAchievement(string _weaponKey)
    {
        if (m_weaponKey.Trim() != "any" && m_weaponKey.Trim() != _weaponKey)
        {
            return;
        }

        m_weaponsBought++;
        m_itemsCollected = m_weaponsBought;

        if (m_weaponsBought >= m_weaponCount)
        {
            m_achievementUnlocked(m_key);
        }
    }

    public override void Reset()
    {
        m_weaponsBought = m_itemsCollected = 0;
        base.Reset();
    }

    #endregion Public Functions
}
