using UnityEngine;

/// <summary>
/// Zombies defeated.
/// ItemsCollected = # of matching opponents defeated
/// ItemsRequired = # of defeats required
/// An opponent matches when its key is m_opponentKey ("any" for every key) and its class is
/// m_opponentType (NONE for any); m_myZombieType limits the count to wins with a zombie of that
/// class (NONE for any).
/// </summary>
[System.Serializable]
public class AcheievmentZombies : AchievementBase
{
    #region Inspector Variables

    const string m_defeatCountKey = "DefeatCount";

    public string m_opponentKey = "any";
    public GalneLin.eZombieType m_opponentType = GalneLin.eZombieType.NONE;
    public GalneLin.eZombieType m_myZombieType = GalneLin.eZombieType.NONE;
    public int m_defeatCount;

    #endregion Inspector Variables

    #region Private Variables

    private int m_zombiesDefeated;

    #endregion Private Variables

    #region Constructors

    public AcheievmentZombies()
    {
        m_myType = eAchievementType.ZOMBIEDEF;
    }

    #endregion Constructors

    #region Public Functions

    public override void SaveRelevantData()
    {
        DataSaveUtility.Instance.SetInt(m_key + m_defeatCountKey, m_zombiesDefeated);
        base.SaveRelevantData();
    }

    public override void LoadRelevantData()
    {
        base.LoadRelevantData();
        m_zombiesDefeated = DataSaveUtility.Instance.GetInt(m_key + m_defeatCountKey);
        m_itemsCollected = m_zombiesDefeated;
        m_itemsToCollect = m_defeatCount;
    }

    /// <summary>
    /// Called after a won fight with the defeated opponent and the player's zombie.
    /// </summary>
    public override void CheckForAchievement(GalneLin.Zombie _opponent, GalneLin.Zombie _myZombie)
    {
        if (m_opponentKey.Trim() != "any" && m_opponentKey.Trim() != _opponent.Key)
        {
            return;
        }
        if (m_opponentType != GalneLin.eZombieType.NONE && m_opponentType != _opponent.Type)
        {
            return;
        }
        if (m_myZombieType != GalneLin.eZombieType.NONE && m_myZombieType != _myZombie.Type)
        {
            return;
        }

        m_zombiesDefeated++;
        m_itemsCollected = m_zombiesDefeated;

        if (m_zombiesDefeated >= m_defeatCount)
        {
            m_achievementUnlocked(m_key);
        }
    }

    public override void Reset()
    {
        m_zombiesDefeated = m_itemsCollected = 0;
        base.Reset();
    }

    #endregion Public Functions
}
