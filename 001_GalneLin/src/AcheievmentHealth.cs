using UnityEngine;

/// <summary>
/// Fights ended with health to spare.
/// ItemsCollected = # of fights ended with at least m_minHealthPercent percent of health left
/// ItemsRequired = # of such fights required
/// With m_isWinRequired only won fights count.
/// </summary>
[System.Serializable]
public class AcheievmentHealth : AchievementBase
{
    #region Inspector Variables

    const string m_fightCountKey = "FightCount";

    public float m_minHealthPercent;
    public int m_numberOfFightsRequired;

    #endregion Inspector Variables

    #region Private Variables

    private int m_fightsCounted;

    #endregion Private Variables

    #region Constructors

    public AcheievmentHealth()
    {
        m_myType = eAchievementType.HEALTH;
    }

    #endregion Constructors

    #region Public Functions

    public override void SaveRelevantData()
    {
        DataSaveUtility.Instance.SetInt(m_key + m_fightCountKey, m_fightsCounted);
        base.SaveRelevantData();
    }

    public override void LoadRelevantData()
    {
        base.LoadRelevantData();
        m_fightsCounted = DataSaveUtility.Instance.GetInt(m_key + m_fightCountKey);
        m_itemsCollected = m_fightsCounted;
        m_itemsToCollect = m_numberOfFightsRequired;
    }

    /// <summary>
    /// Called at the end of each fight with the player's health left as a percentage (0 to 100).
    /// </summary>
    public override void CheckForAchievement(float _healthPercent)
    {
        if (m_isWinRequired && !GalneLin.GameManager.Instance.ScoreMgr.IsWin)
        {
            return;
        }

        if (_healthPercent < m_minHealthPercent)
        {
            return;
        }

        m_fightsCounted++;
        m_itemsCollected = m_fightsCounted;

        if (m_fightsCounted >= m_numberOfFightsRequired)
        {
            m_achievementUnlocked(m_key);
        }
    }

    public override void Reset()
    {
        m_fightsCounted = m_itemsCollected = 0;
        base.Reset();
    }

    #endregion Public Functions
}
