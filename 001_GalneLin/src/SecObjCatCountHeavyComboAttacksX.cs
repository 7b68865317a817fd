/*
 * Counts player one's heavy combos, kept as unarmed and armed tallies, and marks the objective
 * achieved once their sum reaches IntParam. RegisterCallBacks attaches or detaches two increment
 * handlers on eight combo events of player one's event manager: four no-weapon events feed one
 * tally and four weapon events feed the other. Each increment re-runs the completion check while
 * the condition is unmet and the fight-end condition is NO_CONDITION. Passing also requires the
 * extra zombie and weapon checks, then leads to first-time completion and reward calculation.
 */
using UnityEngine;

public class SecObjCatCountHeavyComboAttacksX : SecondaryObjective
{
	//----------------------------------------------------------
	// Members Besides Key Member To Identify Category Instance
	//----------------------------------------------------------

	//------------------
	// Category Specific
	//------------------
	private int m_heavyComboNoWeaponCount;
	/// <summary>
	/// Only the sum of this and the no-weapon tally is tested, so any mix of armed and unarmed
	/// combos counts.
	/// </summary>
	private int m_heavyComboWeaponCount;

	//-------------
	// Constructors
	//-------------
	public SecObjCatCountHeavyComboAttacksX(eSecondaryObjectiveCategoryID _eSecObjCatID)
	: base(_eSecObjCatID)
	{
		
	}

	~SecObjCatCountHeavyComboAttacksX()
	{
		
	}

	//=====================================
	// Virtual Methods - defined for derived
	//=====================================
	public override void InitializeCounts()
	{
		base.InitializeCounts();;

		// Both tallies restart at zero, so each attempt needs fresh combos to reach IntParam.
		m_heavyComboNoWeaponCount = 0;
		m_heavyComboWeaponCount = 0;
	}

	/// <summary>
	/// True adds the handlers and false removes the same delegates, so calls must be paired;
	/// registering twice would count every combo twice.
	/// </summary>
	public override void RegisterCallBacks(bool _bRegister)
	{
		base.RegisterCallBacks(_bRegister);

		if (_bRegister)
		{
			SecObjMgr.Player1InGameEvtMgr.m_ExecuteShortCinematicComboNoWeapon  += this.Increment_HeavyComboNoWeaponCount;
			SecObjMgr.Player1InGameEvtMgr.m_ExecuteShortCinematicComboWeapon    += this.Increment_HeavyComboWeaponCount;

			SecObjMgr.Player1InGameEvtMgr.m_ExecuteProjectileComboNoWeapon  += this.Increment_HeavyComboNoWeaponCount;
			SecObjMgr.Player1InGameEvtMgr.m_ExecuteProjectileComboWeapon    += this.Increment_HeavyComboWeaponCount;

			SecObjMgr.Player1InGameEvtMgr.m_ExecuteCinematicBiteComboNoWeapon  += this.Increment_HeavyComboNoWeaponCount;
			SecObjMgr.Player1InGameEvtMgr.m_ExecuteCinematicBiteComboWeapon    += this.Increment_HeavyComboWeaponCount;

			SecObjMgr.Player1InGameEvtMgr.m_ExecuteKnockDownComboNoWeapon  += this.Increment_HeavyComboNoWeaponCount;
			SecObjMgr.Player1InGameEvtMgr.m_ExecuteKnockDownComboWeapon    += this.Increment_HeavyComboWeaponCount;
		}
		else
		{
			SecObjMgr.Player1InGameEvtMgr.m_ExecuteShortCinematicComboNoWeapon  -= this.Increment_HeavyComboNoWeaponCount;
			SecObjMgr.Player1InGameEvtMgr.m_ExecuteShortCinematicComboWeapon    -= this.Increment_HeavyComboWeaponCount;

			SecObjMgr.Player1InGameEvtMgr.m_ExecuteProjectileComboNoWeapon  -= this.Increment_HeavyComboNoWeaponCount;
			SecObjMgr.Player1InGameEvtMgr.m_ExecuteProjectileComboWeapon    -= this.Increment_HeavyComboWeaponCount;

			SecObjMgr.Player1InGameEvtMgr.m_ExecuteCinematicBiteComboNoWeapon  -= this.Increment_HeavyComboNoWeaponCount;
			SecObjMgr.Player1InGameEvtMgr.m_ExecuteCinematicBiteComboWeapon    -= this.Increment_HeavyComboWeaponCount;

			SecObjMgr.Player1InGameEvtMgr.m_ExecuteKnockDownComboNoWeapon  -= this.Increment_HeavyComboNoWeaponCount;
			SecObjMgr.Player1InGameEvtMgr.m_ExecuteKnockDownComboWeapon    -= this.Increment_HeavyComboWeaponCount;
		}
	}

	public override void CheckForObjectiveConditionCompletion()
	{
		base.CheckForObjectiveConditionCompletion();

		eSecondaryObjectiveCategoryID eSecObjCatID = m_eSecObjectiveCatID;
		// The completion test runs only when the category is COUNT_HEAVY_COMBOS_X.
		if (eSecObjCatID == eSecondaryObjectiveCategoryID.COUNT_HEAVY_COMBOS_X)
		{
			// With IntParam 5, two unarmed and three armed combos give 5 >= 5, so the test passes.
			if (m_heavyComboNoWeaponCount + m_heavyComboWeaponCount >= IntParam)
			{
				Debug.Log("COUNT_HEAVY_COMBOS_X completed");
				// The log fires once the count is reached even if these checks fail, in which case
				// the flag stays false and later combos retry.
				if (CheckForAdditionalZombieConditions() && CheckForAdditionalWeaponConditions())
				{
					m_bIsConditionAchievedThisAttempt = true;
					CheckForFirstTimeObjectiveCompletion();
				}
			}
		}
	}

	public override void CheckForFirstTimeObjectiveCompletion()
	{
		base.CheckForFirstTimeObjectiveCompletion();

		// Only objectives with no fight-end condition get their reward calculated right at first
		// completion.
		if ((m_bIsFirstTimeAchievedThisAttempt == true) &&
			(SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION))
		{
			SecObjMgr.CalculateRewardNoConditionObjectives(this);
		}
	}

	//==================================
	// Private Parts - defined for derived
	//==================================
	private void Increment_HeavyComboNoWeaponCount()
	{
		m_heavyComboNoWeaponCount++;

		// After the flag is set, combos still count but no longer re-check.
		if ((m_bIsConditionAchievedThisAttempt == false) &&
		    (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION))
		{
			CheckForObjectiveConditionCompletion();
		}
	}

	private void Increment_HeavyComboWeaponCount()
	{
		m_heavyComboWeaponCount++;

		// Objectives with a fight-end condition count here but are never checked from this
		// handler.
		if ((m_bIsConditionAchievedThisAttempt == false) &&
			(SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION))
		{
			CheckForObjectiveConditionCompletion();
		}
	}
}
