using UnityEngine;

/// <summary>
/// Moves performed.
/// ItemsCollected = # of times the player went into m_moveState
/// ItemsRequired = # of times required
/// With m_isInOneFight the count has to be reached within a single fight: it starts again at the
/// end of every fight.
/// </summary>
[System.Serializable]
public class AcheievmentMoves : AchievementBase
{
    #region Inspector Variables

    const string m_moveCountKey = "MoveCount";

    public CharacterStateMonitor.eCharacterStates m_moveState;
    public int m_moveCount;
    public bool m_isInOneFight;

    #endregion Inspector Variables

    #region Private Variables

    private int m_movesDone;

    #endregion Private Variables

    #region Constructors

    public AcheievmentMoves()
    {
        m_myType = eAchievementType.MOVES;
    }

    #endregion Constructors

    #region Public Functions

    public override void SaveRelevantData()
    {
        DataSaveUtility.Instance.SetInt(m_key + m_moveCountKey, m_movesDone);
        base.SaveRelevantData();
    }

    public override void LoadRelevantData()
    {
        base.LoadRelevantData();
        m_movesDone = DataSaveUtility.Instance.GetInt(m_key + m_moveCountKey);
        m_itemsCollected = m_movesDone;
        m_itemsToCollect = m_moveCount;
    }

    /// <summary>
    /// Called when the player's fighter goes into a new state, and once more at the end of the
    /// fight with _isEndOfMatch set.
    /// </summary>
    public override void CheckForAchievement(CharacterStateMonitor.eCharacterStates _state, bool _isEndOfMatch)
    {
        if (_isEndOfMatch)
        {
            if (m_isInOneFight)
            {
                m_movesDone = m_itemsCollected = 0;
            }
            return;
        }

        if (_state != m_moveState)
        {
            return;
        }

        m_movesDone++;
        m_itemsCollected = m_movesDone;

        if (m_movesDone >= m_moveCount)
        {
            m_achievementUnlocked(m_key);
        }
    }

    public override void Reset()
    {
        m_movesDone = m_itemsCollected = 0;
        base.Reset();
    }

    #endregion Public Functions
}
