/*
 * Tracks, for one secondary objective, how often the first player executes three special moves,
 * with and without a weapon, and whether a rip-off move has happened, then decides whether the
 * objective's condition is met. RegisterCallBacks hooks handlers onto the player's in-game event
 * manager, but only for the events the category ID needs. Each handler bumps its counter or sets
 * its flag. If the condition is not yet met and the objective has no fight-end condition, the
 * handler runs the completion check at once. That check compares counts against zero or IntParam,
 * then requires the base class's extra zombie and weapon conditions before marking success and
 * starting the first-time completion path.
 */
using UnityEngine;

public class SecObjCatPerformSpecial : SecondaryObjective
{
	// Special Moves Without weapon
	private int	m_sp1_NoWeaponCount;
	private int	m_sp2_NoWeaponCount;
	private int	m_sp3_NoWeaponCount;

	// Special Moves with weapon
	private int	m_sp1_WeaponCount;
	private int	m_sp2_WeaponCount;
	private int	m_sp3_WeaponCount;
	
	// Riipoff stuff
	private bool m_IsRipOffNoWeaponDone;
	private bool m_IsRipOffWeaponDone;

	/// <summary>
	/// The category passed to the base decides which events RegisterCallBacks hooks and which rule
	/// CheckForObjectiveConditionCompletion applies.
	/// </summary>
	public SecObjCatPerformSpecial(eSecondaryObjectiveCategoryID _eSecObjCatID)
	: base(_eSecObjCatID)
	{
	}

	~SecObjCatPerformSpecial()
	{
	}

	/// <summary>
	/// Runs the base reset first, then zeroes all six counters and both rip-off flags so an
	/// attempt's totals start from nothing; without this, counts from an earlier attempt would feed
	/// the next check.
	/// </summary>
	public override void	InitializeCounts()
	{
		base.InitializeCounts();
		m_sp1_NoWeaponCount = 0;
		m_sp1_WeaponCount   = 0;
		m_sp2_NoWeaponCount = 0;
		m_sp2_WeaponCount   = 0;
		m_sp3_NoWeaponCount = 0;
		m_sp3_WeaponCount   = 0;

		m_IsRipOffNoWeaponDone = false;
		m_IsRipOffWeaponDone   = false;
	}

	/// <summary>
	/// Passing true adds the handlers and false removes the same ones, so calls must be paired:
	/// registering twice without removing subscribes each handler twice, and every event would then
	/// count double. Categories without a case here hook nothing beyond what the base does.
	/// </summary>
	public override void	RegisterCallBacks( bool _bRegister )
	{
		base.RegisterCallBacks( _bRegister );

		switch( m_eSecObjectiveCatID )
		{
			// Both of these categories count every special move, so all six events are hooked.
			case eSecondaryObjectiveCategoryID.PERFORM_SP:
			case eSecondaryObjectiveCategoryID.PERFORM_SP_X:
			{
				if( _bRegister )
				{
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove1_NoWeapon += IncrementSP1_NoWeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove2_NoWeapon += IncrementSP2_NoWeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove3_NoWeapon += IncrementSP3_NoWeaponCount;

					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove1_Weapon += IncrementSP1_WeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove2_Weapon += IncrementSP2_WeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove3_Weapon += IncrementSP3_WeaponCount;
				}
				else
				{
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove1_NoWeapon -= IncrementSP1_NoWeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove2_NoWeapon -= IncrementSP2_NoWeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove3_NoWeapon -= IncrementSP3_NoWeaponCount;

					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove1_Weapon -= IncrementSP1_WeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove2_Weapon -= IncrementSP2_WeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove3_Weapon -= IncrementSP3_WeaponCount;
				}
			}
			break;

			// Only move 1 is watched, both with and without a weapon, because the check sums those
			// two counters.
			case eSecondaryObjectiveCategoryID.PERFORM_SP1:
			case eSecondaryObjectiveCategoryID.PERFORM_SP1_X:
			{
				if( _bRegister )
				{
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove1_NoWeapon += IncrementSP1_NoWeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove1_Weapon += IncrementSP1_WeaponCount;
				}
				else
				{
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove1_NoWeapon -= IncrementSP1_NoWeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove1_Weapon -= IncrementSP1_WeaponCount;
				}
			}
			break;

			case eSecondaryObjectiveCategoryID.PERFORM_SP2:
			case eSecondaryObjectiveCategoryID.PERFORM_SP2_X:
			{
				if( _bRegister )
				{
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove2_NoWeapon += IncrementSP2_NoWeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove2_Weapon += IncrementSP2_WeaponCount;
				}
				else
				{
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove2_NoWeapon -= IncrementSP2_NoWeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove2_Weapon -= IncrementSP2_WeaponCount;
				}
			}
			break;

			case eSecondaryObjectiveCategoryID.PERFORM_SP3:
			case eSecondaryObjectiveCategoryID.PERFORM_SP3_X:
			{
				if( _bRegister )
				{
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove3_NoWeapon += IncrementSP3_NoWeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove3_Weapon += IncrementSP3_WeaponCount;
				}
				else
				{
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove3_NoWeapon -= IncrementSP3_NoWeaponCount;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteSpecialMove3_Weapon -= IncrementSP3_WeaponCount;
				}
			}
			break;

			// Rip-off events set flags instead of counters, since a single occurrence is enough.
			case eSecondaryObjectiveCategoryID.PERFORM_RIP:
			{
				if( _bRegister )
				{
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteRipOffMove_NoWeapon += RipOffDoneNoWeapon;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteRipOffMove_Weapon   += RipOffDoneWeapon;
				}
				else
				{
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteRipOffMove_NoWeapon -= RipOffDoneNoWeapon;
					SecObjMgr.Player1InGameEvtMgr.m_ExecuteRipOffMove_Weapon -= RipOffDoneWeapon;
				}
			}
			break;
		}
	}

	/// <summary>
	/// The base check runs first; each case then tests its counters before the extra zombie and
	/// weapon conditions, and because &amp;&amp; short-circuits, those conditions are evaluated
	/// only once the counts pass.
	/// </summary>
	public override void	CheckForObjectiveConditionCompletion()
	{
		base.CheckForObjectiveConditionCompletion();

		switch( m_eSecObjectiveCatID )
		{
			case eSecondaryObjectiveCategoryID.PERFORM_SP:
			{
				// Any one move done at least once qualifies; for example a single weapon special
				// move 3 gives 0+1 > 0 in the third test.
				if( (m_sp1_NoWeaponCount + m_sp1_WeaponCount > 0) ||
						(m_sp2_NoWeaponCount + m_sp2_WeaponCount > 0) || 
						(m_sp3_NoWeaponCount + m_sp3_WeaponCount > 0) )
				{
					if( CheckForAdditionalZombieConditions() &&
						CheckForAdditionalWeaponConditions() )
					{
						m_bIsConditionAchievedThisAttempt = true;
						CheckForFirstTimeObjectiveCompletion();
					}
				}
			}
			break;

			case eSecondaryObjectiveCategoryID.PERFORM_SP_X:
			{
				// Sums all six counters against IntParam; with IntParam 5, two weaponless move 1s,
				// two weapon move 2s and one weaponless move 3 give 2+2+1 = 5, which meets the
				// threshold.
				if( (m_sp1_NoWeaponCount + m_sp1_WeaponCount + m_sp2_NoWeaponCount + 
					 m_sp2_WeaponCount + m_sp3_NoWeaponCount + m_sp3_WeaponCount) >= IntParam &&
						CheckForAdditionalZombieConditions() &&
						CheckForAdditionalWeaponConditions() )
				{
					m_bIsConditionAchievedThisAttempt = true;
					CheckForFirstTimeObjectiveCompletion();
				}
			}
			break;

			case eSecondaryObjectiveCategoryID.PERFORM_SP1:
			{
				if( (m_sp1_NoWeaponCount + m_sp1_WeaponCount > 0) &&
						CheckForAdditionalZombieConditions() &&
						CheckForAdditionalWeaponConditions() )
				{
					m_bIsConditionAchievedThisAttempt = true;
					CheckForFirstTimeObjectiveCompletion();
				}
			}
			break;

			case eSecondaryObjectiveCategoryID.PERFORM_SP1_X:
			{
				// The test is >=, so reaching exactly IntParam completes it; an IntParam of 0 or
				// less passes with no moves at all.
				if( (m_sp1_NoWeaponCount + m_sp1_WeaponCount >= IntParam) &&
						CheckForAdditionalZombieConditions() &&
						CheckForAdditionalWeaponConditions() )
				{
					m_bIsConditionAchievedThisAttempt = true;
					CheckForFirstTimeObjectiveCompletion();
				}
			}
			break;

			case eSecondaryObjectiveCategoryID.PERFORM_SP2:
			{
				if( (m_sp2_NoWeaponCount + m_sp2_WeaponCount > 0) &&
						CheckForAdditionalZombieConditions() &&
						CheckForAdditionalWeaponConditions() )
				{
					m_bIsConditionAchievedThisAttempt = true;
					CheckForFirstTimeObjectiveCompletion();
				}
			}
			break;

			case eSecondaryObjectiveCategoryID.PERFORM_SP2_X:
			{
				if( (m_sp2_NoWeaponCount + m_sp2_WeaponCount >= IntParam) &&
						CheckForAdditionalZombieConditions() &&
						CheckForAdditionalWeaponConditions() )
				{
					m_bIsConditionAchievedThisAttempt = true;
					CheckForFirstTimeObjectiveCompletion();
				}
			}
			break;

			case eSecondaryObjectiveCategoryID.PERFORM_SP3:
			{
				if( (m_sp3_NoWeaponCount + m_sp3_WeaponCount > 0) &&
						CheckForAdditionalZombieConditions() &&
						CheckForAdditionalWeaponConditions() )
				{
					m_bIsConditionAchievedThisAttempt = true;
					CheckForFirstTimeObjectiveCompletion();
				}
			}
			break;

			case eSecondaryObjectiveCategoryID.PERFORM_SP3_X:
			{
				if( (m_sp3_NoWeaponCount + m_sp3_WeaponCount >= IntParam) &&
						CheckForAdditionalZombieConditions() &&
						CheckForAdditionalWeaponConditions() )
				{
					m_bIsConditionAchievedThisAttempt = true;
					CheckForFirstTimeObjectiveCompletion();
				}
			}
			break;

			case eSecondaryObjectiveCategoryID.PERFORM_RIP:
			{
				// Either flag is enough: a rip-off with or without a weapon.
				if( m_IsRipOffNoWeaponDone ||
						m_IsRipOffWeaponDone )
				{
					if( CheckForAdditionalZombieConditions() &&
						CheckForAdditionalWeaponConditions() )
					{
						m_bIsConditionAchievedThisAttempt = true;
						CheckForFirstTimeObjectiveCompletion();
						Debug.Log("PERFORM_RIP Completed");
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Runs the base logic first, then reads m_bIsFirstTimeAchievedThisAttempt; a reward is
	/// requested here only for objectives without a fight-end condition, the same ones whose
	/// handlers check immediately.
	/// </summary>
	public override void	CheckForFirstTimeObjectiveCompletion()
	{		
		base.CheckForFirstTimeObjectiveCompletion();
				
		if( m_bIsFirstTimeAchievedThisAttempt &&
				(SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION) )
		{
			SecObjMgr.CalculateRewardNoConditionObjectives(this);
		}
	}

	/// <summary>
	/// The counter always rises, even after success. The check is skipped once the condition is
	/// achieved this attempt, which prevents repeated completion calls, and is never triggered from
	/// here when a fight-end condition is set.
	/// </summary>
	private void	IncrementSP1_NoWeaponCount()
	{
		m_sp1_NoWeaponCount++;
		
		if( !m_bIsConditionAchievedThisAttempt &&
				SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION )
		{
			CheckForObjectiveConditionCompletion();		
		}
	}
	
	/// <summary>
	/// Same pattern as the weaponless handler: count, then check only for unachieved no-condition
	/// objectives.
	/// </summary>
	private void IncrementSP1_WeaponCount()
	{
		m_sp1_WeaponCount++;
		
		if( !m_bIsConditionAchievedThisAttempt &&
				SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION )
		{
			CheckForObjectiveConditionCompletion();	
		}
	}
	
	/// <summary>
	/// Feeds both move 2 categories and the combined categories through the shared check.
	/// </summary>
	private void	IncrementSP2_NoWeaponCount()
	{
		m_sp2_NoWeaponCount++;
		
		if( !m_bIsConditionAchievedThisAttempt &&
				SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION )
		{
			CheckForObjectiveConditionCompletion();		
		}
	}
	
	/// <summary>
	/// Adds to the same move 2 total as the weaponless counter, since checks sum the two.
	/// </summary>
	private void	IncrementSP2_WeaponCount()
	{
		m_sp2_WeaponCount++;
		
		if( !m_bIsConditionAchievedThisAttempt &&
				SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION )
		{
			CheckForObjectiveConditionCompletion();		
		}
	}

	/// <summary>
	/// Same count-then-check pattern, for move 3 without a weapon.
	/// </summary>
	private void	IncrementSP3_NoWeaponCount()
	{
		m_sp3_NoWeaponCount++;
		
		if( !m_bIsConditionAchievedThisAttempt &&
				SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION )
		{
			CheckForObjectiveConditionCompletion();		
		}
	}
	
	/// <summary>
	/// Adds to the move 3 total alongside the weaponless counter.
	/// </summary>
	private void	IncrementSP3_WeaponCount()
	{
		m_sp3_WeaponCount++;
		
		if( !m_bIsConditionAchievedThisAttempt &&
				SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION )
		{
			CheckForObjectiveConditionCompletion();		
		}
	}

	/// <summary>
	/// Setting the flag again on later rip-offs changes nothing; it stays true until
	/// InitializeCounts clears it.
	/// </summary>
	private void	RipOffDoneNoWeapon()
	{
		m_IsRipOffNoWeaponDone = true;

		if( !m_bIsConditionAchievedThisAttempt &&
				SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION )
		{
			CheckForObjectiveConditionCompletion();
		}
	}

	/// <summary>
	/// Mirrors the weaponless rip-off handler; either flag satisfies PERFORM_RIP.
	/// </summary>
	private void	RipOffDoneWeapon()
	{
		m_IsRipOffWeaponDone = true;

		if( !m_bIsConditionAchievedThisAttempt &&
				SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION )
		{
			CheckForObjectiveConditionCompletion();
		}
	}
}
