using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Zombies owned.
/// ItemsCollected = # of zombies of class m_zombieType (NONE for any) the player owns
/// ItemsRequired = # of zombies required
/// The count is taken from the player's inventory each time, so it is never more than the zombies
/// actually bought.
/// </summary>
[System.Serializable]
public class AcheievmentZombiesOwnership : AchievementBase
{
    #region Inspector Variables

    public GalneLin.eZombieType m_zombieType = GalneLin.eZombieType.NONE;
    public int m_zombieCount;

    #endregion Inspector Variables

    #region Constructors

    public AcheievmentZombiesOwnership()
    {
        m_myType = eAchievementType.ZOMBIEOWN;
    }

    #endregion Constructors

    #region Public Functions

    public override void LoadRelevantData()
    {
        base.LoadRelevantData();
        m_itemsToCollect = m_zombieCount;
    }

    /// <summary>
    /// Called when the player gets a zombie; a zombie of another class changes nothing.
    /// </summary>
    public override void CheckForAchievement(GalneLin.Zombie _zombie)
    {
        if (m_zombieType != GalneLin.eZombieType.NONE && m_zombieType != _zombie.Type)
        {
            return;
        }

        int l_owned = 0;
        foreach (KeyValuePair<string, GalneLin.ZombieBase> l_pair in GalneLin.GameManager.Instance.PlayerProfile.Inventory.ZombieMgr.ZombieCollection)
        {
            GalneLin.Zombie l_zombie = (GalneLin.Zombie)l_pair.Value;
            if (l_zombie.IsPurchased && (m_zombieType == GalneLin.eZombieType.NONE || m_zombieType == l_zombie.Type))
            {
                l_owned++;
            }
        }
        m_itemsCollected = l_owned;

        if (m_itemsCollected >= m_zombieCount)
        {
            m_achievementUnlocked(m_key);
        }
    }

    public override void Reset()
    {
        m_itemsCollected = 0;
        base.Reset();
    }

    #endregion Public Functions
}
