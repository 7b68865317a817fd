using UnityEngine;

/// <summary>
/// Fights played.
/// ItemsCollected = # of fights counted
/// ItemsRequired = # of fights required
/// With m_isWinRequired only won fights count; m_zombieType limits the count to fights played with
/// a zombie of that class (NONE for any).
/// </summary>
[System.Serializable]
public class AcheievmentFights : AchievementBase
{
    #region Inspector Variables

    const string m_fightCountKey = "FightCount";

    public GalneLin.eZombieType m_zombieType = GalneLin.eZombieType.NONE;
    public int m_numberOfFightsRequired;

    #endregion Inspector Variables

    #region Private Variables

    private int m_fightsCounted;

    #endregion Private Variables

    #region Constructors

    public AcheievmentFights()
    {
        m_myType = eAchievementType.FIGHT;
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
    /// Called at the end of each fight with its result; the player's controller is CharacterContRef.
    /// </summary>
    public override void CheckForAchievement(bool _isWon)
    {
        if (m_isWinRequired && !_isWon)
        {
            return;
        }

        if (m_zombieType != GalneLin.eZombieType.NONE && CharacterContRef.MyZombieConfig.MyZombie.Type != m_zombieType)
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
