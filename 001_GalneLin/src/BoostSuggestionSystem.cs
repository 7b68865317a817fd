/*
 * Decides whether to suggest boosts before a fight. The suggestion is offered only when the
 * opponent has a boost, outranks the player by enough levels, the prefight tutorial phase is at
 * least 3, and the player has neither boost equipped. The suggestion is given at most once per
 * instance.
 */
using UnityEngine;
using GalneLin;

public class BoostSuggestionSystem
{
    bool m_isAllConditionsMeet;
    /// <summary>
    /// Number of levels the opponent must be above the player for a suggestion.
    /// </summary>
    int m_ratingDiffCondition = 5;

    OppZombieConfigDefinition m_oppZombieConfigDef;
    OpponentZombieConfig m_oppZombieConfig;
    PlayerZombieConfig m_playerZombieConfig;
    GameManager m_gameManager;

    public bool BoostPopupShown { set; get; }

    public BoostSuggestionSystem()
    {
        BoostPopupShown = false;
        m_gameManager = GameManager.Instance;
        m_oppZombieConfigDef = m_gameManager.CurrentFightMode.OppZombieConfigDefinition;
        m_playerZombieConfig = m_gameManager.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;
        m_oppZombieConfig = m_gameManager.CurrentFightMode.OppZombieConfig;
    }

    ~BoostSuggestionSystem()
    {
    }

    public bool IsBoostSuggestionAvailable()
    {
        Debug.Log("Is Opponenet Has Boost.." + IsOpponentHasBoost() + " " + m_oppZombieConfigDef.BoostNormal + " " + m_oppZombieConfigDef.BoostSpecial);
        // Setting BoostPopupShown here makes every later call on this instance return false.
        if (IsOpponentHasBoost() && IsOpponentRatingHigherConditionValid() && !BoostPopupShown && IsBoostFtueOver() && IsPlayerBoostConditionValid())
        {
            BoostPopupShown = true;
            return true;
        }
        return false;
    }

    bool IsBoostFtueOver()
    {
        FtuePrefightDataManager ftuePrefightManager = new FtuePrefightDataManager();
        // Phases below 3 count as the tutorial still running.
        return ftuePrefightManager.GetCurrentPhase() >= 3 ? true : false;
    }

    bool IsPlayerBoostConditionValid()
    {
        if (GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost == null && GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost == null)
        {
            return true;
        }
        return false;
    }

    bool IsOpponentHasBoost()
    {
        // The definition marks a missing boost with the literal text "NULL", not a null reference.
        return m_oppZombieConfigDef.BoostNormal != "NULL" || m_oppZombieConfigDef.BoostSpecial != "NULL" ? true : false;
    }

    bool IsOpponentRatingHigherConditionValid()
    {
        // Example: at player level 10 the opponent needs level 15 or more.
        if (m_oppZombieConfig.MyZombie.ZombieLevel >= m_playerZombieConfig.MyZombie.ZombieLevel + m_ratingDiffCondition)
        {
            return true;
        }
        return false;
    }
}
