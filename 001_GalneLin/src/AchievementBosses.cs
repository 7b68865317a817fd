/*
 * Unlocks a boss achievement when a boss is beaten: a set zombie key, a set type, any boss, or, in
 * all-classes mode, three distinct zombie types. The manager passes the zombie to
 * CheckForAchievement, which filters on win, fight type and league and then invokes the shared
 * unlock delegate. In all-classes mode the three slots are saved one key per slot and reloaded
 * before the base class restores the common flags.
 */
using UnityEngine;

public class AchievementBosses : AchievementBase
{
	public string m_bossOfLeague;
	public string m_zombieKey;
	public GalneLin.eZombieType m_zombieType;
	public bool m_UseAllClasses;
	private GalneLin.eZombieType[] m_usedClasses = new GalneLin.eZombieType[3];

	public AchievementBosses() : base()
	{
		m_myType = eAchievementType.PROGRESSION;
	}

	public override void SaveRelevantData()
	{
		if ( m_UseAllClasses )
        {
            for ( int i = 0; i < m_usedClasses.Length; ++i )
            {
                DataSaveUtility.Instance.SetInt( m_key + "ClassesUsed" + i.ToString(), (int)m_usedClasses[i] );
            }
        }
		base.SaveRelevantData();
	}

	public override void LoadRelevantData()
	{
		if ( m_UseAllClasses )
        {
            for ( int i = 0; i < m_usedClasses.Length; ++i )
            {
                // A missing entry loads as NONE, so the slot stays free.
                m_usedClasses[i] = (GalneLin.eZombieType)DataSaveUtility.Instance.GetInt( m_key + "ClassesUsed" + i.ToString(), (int)GalneLin.eZombieType.NONE );
            }

			m_itemsToCollect = m_usedClasses.Length;

			// Each of the three slots counts toward the goal, so every loaded slot that isn't NONE
			// adds one; base.LoadRelevantData runs next, reads the saved CollectedItems count into
			// m_itemsCollected and reports progress.
			for ( int i = 0; i < m_usedClasses.Length; ++i )
			{
				if( m_usedClasses[i] != GalneLin.eZombieType.NONE )
					m_itemsCollected++;
			}
        }
		base.LoadRelevantData();
	}
	
	//Check to see if the Boss is defeated..
	public override void CheckForAchievement(GalneLin.Zombie _myZombie) {
		if ( m_isWinRequired && !GalneLin.GameManager.Instance.ScoreMgr.IsWin )
			return;

		if ( GalneLin.GameManager.Instance.CurrentFightMode.FightType != eFightType.BOSS_FIGHT )
			return;

		
		// "any" matches every league; otherwise the current game mode is read as a league mode and
		// its key must equal m_bossOfLeague.
		if ( m_bossOfLeague != "any" && ( GalneLin.GameManager.Instance.CurrentGameMode as GalneLin.LeagueMode ).Key != m_bossOfLeague )
            return;
		
		if ( m_UseAllClasses )
        {
            int uncompleteCount = 0; /* Not uncomplete count but counts the props that is NONE (empty)..*/

            // The scan stops at the first slot that already holds this type or is empty, and fills
            // the empty one, so a repeated type never takes a second slot; e.g. [A, NONE, NONE]
            // with type B becomes [A, B, NONE], while type A leaves it unchanged.
            for ( int i = 0; i < m_usedClasses.Length; ++i )
            {
                if ( m_usedClasses[i] == _myZombie.Type )
                {
                    break;
                }
                else
                {
                    if ( m_usedClasses[i] == GalneLin.eZombieType.NONE )
					{	
						m_usedClasses[i] = _myZombie.Type;
						break;
					}
                }
            }

			m_itemsCollected = 0; //Reset.. This won't be memory..

            for ( int i = 0; i < m_usedClasses.Length; ++i )
            {
                if ( m_usedClasses[i] == GalneLin.eZombieType.NONE )
                {
                    uncompleteCount++;
				}
				else
				{
					m_itemsCollected++;
				}
			}

            // Unlocks only once no slot is NONE, i.e. after three different types have been
            // recorded.
            if ( uncompleteCount == 0 )
            {
                m_achievementUnlocked( m_key );
            }
        }
		else
		{
			// Checked in order: a matching zombie key wins first, then a NONE type accepts any
			// boss, then an exact type match.
			if ( m_zombieKey != string.Empty && m_zombieKey == _myZombie.Key )
		    {
		       m_achievementUnlocked( m_key );
		    }
		    else if ( m_zombieType == GalneLin.eZombieType.NONE || m_zombieType == GalneLin.eZombieType.NONE )
		    {
		        m_achievementUnlocked( m_key );
		    }
		    else if ( m_zombieType == _myZombie.Type )
		    {
		        m_achievementUnlocked( m_key );
		    }
		}
	}

	public override void Reset()
	{
		base.Reset();
	}
}
