/*
 * Tracks a star-count achievement for one league key, or for the player's total stars when the key
 * is "any". The count is saved under the achievement key plus "stars". On load it is copied into
 * the base collected count, with m_starCount as the target. CheckForAchievement updates the count
 * and raises the unlock callback once the target is met.
 */
using System;
using UnityEngine;

/// <summary>
/// Achievement progression.
/// ItemsCollected = # of stars collected
/// ItemsRequired = # of stars required
/// </summary>
public class AchievementProgression : AchievementBase
{
    #region Inspector Variables

    public string m_leagueKey;
    public int m_starCount;

    #endregion Inspector Variables

    #region Private Variables

    private int m_starsCollected;

    #endregion Private Variables

    #region Constructors

    public AchievementProgression()
    {
        m_myType = eAchievementType.PROGRESSION;
    }

    #endregion Constructors

    #region Public Functions

    public override void SaveRelevantData()
    {
        DataSaveUtility.Instance.SetInt(m_key + "stars", m_starsCollected);
        base.SaveRelevantData();
    }

    public override void LoadRelevantData()
    {
        m_starsCollected = DataSaveUtility.Instance.GetInt(m_key + "stars");
        m_itemsToCollect = m_starCount;
        m_itemsCollected = m_starsCollected;
        base.LoadRelevantData();
    }

    //========================================================
    /// <summary>
    /// starter function to be called by game manager
    /// with the league key and its star count.
    /// </summary>
    public override void CheckForAchievement(string _leagueKey, int starCount)
    {
        //walk away if this isn't what we're looking for
        if (m_leagueKey.Trim() != "any" && _leagueKey != m_leagueKey.Trim())
        {
            // Skips calls for other leagues; the configured key is trimmed, but the incoming key
            // is compared exactly as given.
            return;
        }

        if (m_leagueKey.Trim() != "any")
        {
            // A specific league replaces the count with the value passed in rather than adding to
            // it.
            m_starsCollected = starCount;
            m_itemsCollected = m_starsCollected;
        }
        else
        {
            // For "any", the passed count is ignored and the profile's total stars are read
            // instead.
            m_starsCollected = GalneLin.GameManager.Instance.PlayerProfile.StarsCollected;
            m_itemsCollected = m_starsCollected;
            
            Debug.Log("itmes collected : " + m_itemsCollected);
        }
        

        // Fires on every call that meets the target; for example, a target of 30 with 32 stars
        // unlocks.
        if (m_itemsCollected >= m_itemsToCollect)
        {
            m_achievementUnlocked(m_key);
        }
    }

    public override void Reset()
    {
        m_starsCollected = 0;
        base.Reset();
    }

    #endregion Public Functions
}
