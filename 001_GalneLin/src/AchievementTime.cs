/*
 * Counts fights finished within a time limit toward an achievement. Each CheckForAchievement call
 * whose time falls within m_timeVal adds one fight, and reaching m_numberOfFightsRequired raises
 * the unlock callback. The count is saved under the achievement key plus "FightCount" and restored
 * into the base collected and target counts on load.
 */
using UnityEngine;

/// <summary>
/// Achievement time.
/// ItemsCollected = # of fights played within the time limit
/// ItemsRequired = # of fights required
/// </summary>
public class AchievementTime : AchievementBase
{
    #region Inspector Variables

    const string m_fightCountKey = "FightCount";

    /// <summary>
    /// The limit is compared against the time passed to CheckForAchievement, after any conversion;
    /// a time equal to the limit still counts.
    /// </summary>
    public int m_timeVal;
    /// <summary>
    /// When set, the first argument is subtracted from the total before the comparison.
    /// </summary>
    public bool m_isTimeRemaining;

    public int m_numberOfFightsRequired;


    #endregion Inspector Variables

    #region Private Variables

    private int m_fightsPlayed;

    #endregion Private Variables

    #region Properties

    public int FightsPlayed
    {
        get { return m_fightsPlayed; }
        set { m_fightsPlayed = value; }
    }

    #endregion Properties

    #region Constructors

    public AchievementTime()
    {
        m_myType = eAchievementType.TIME;
    }

    #endregion Constructors

    #region Public Functions

    public override void SaveRelevantData()
    {
        DataSaveUtility.Instance.SetInt(m_key + m_fightCountKey, FightsPlayed);
        base.SaveRelevantData();
    }

    public override void LoadRelevantData()
    {
        // Base data is loaded first here, so the fight values set below are applied after base
        // loading.
        base.LoadRelevantData();
        FightsPlayed = DataSaveUtility.Instance.GetInt(m_key + m_fightCountKey);
        m_itemsCollected = FightsPlayed;
        m_itemsToCollect = m_numberOfFightsRequired;
    }

    //========================================================
    /// <summary>
    /// starter function to be called by game manager
    /// goal is to use X fights within a specified amount of time.
    /// </summary>
    public override void CheckForAchievement(float _timeElapsed,float _totalTime)
    {
        
        if (m_isTimeRemaining)
        {
            // For example, a total of 90 and a value of 60 give 30, which counts if m_timeVal is
            // 30 or more.
            _timeElapsed = _totalTime - _timeElapsed;
        }
        
        // Fights over the limit are not counted and leave the tally unchanged.
        if (_timeElapsed <= m_timeVal)
        {
            m_fightsPlayed++;
            m_itemsCollected = FightsPlayed;
            // With 5 required, the fifth qualifying fight unlocks, and every later qualifying
            // fight calls the callback again.
            if (m_fightsPlayed >= m_numberOfFightsRequired)
            {
                m_achievementUnlocked(m_key);
            }
        }
    }

    public override void Reset()
    {
        m_fightsPlayed = 0;
        base.Reset();
    }

    #endregion Public Functions
}
