/*
 * Counts projectile combos the player performs in a fight, with and without a weapon, for two
 * objective kinds: reaching a total, and using none at all. Two Player1InGameEvtMgr events each
 * increment their own counter. For objectives without a fight-end condition, each increment reruns
 * the completion check. A success is marked there and passed to the first-time check, which
 * requests a reward from SecObjMgr.
 */
using UnityEngine;
using Custom.UFE;
using Custom.Game;
using MyDelegates;

public class SecObjCatProjectiles : SecondaryObjective
{
    /// <summary>
    /// Both counters are reset to zero in InitializeCounts for each attempt.
    /// </summary>
    private int m_projectileNoWeaponCount;
    private int m_projectileWeaponCount;
    public SecObjCatProjectiles(eSecondaryObjectiveCategoryID _eSecObjCatID)
        : base(_eSecObjCatID)
    {
    }
    ~SecObjCatProjectiles()
    {
    }

    public override void InitializeCounts()
    {
        base.InitializeCounts();
        m_projectileNoWeaponCount = m_projectileWeaponCount = 0;
    }

    public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister == true)
        {
            this.SecObjMgr.Player1InGameEvtMgr.m_ExecuteProjectileComboNoWeapon += Increment_ProjectileNoWeaponCount;
            this.SecObjMgr.Player1InGameEvtMgr.m_ExecuteProjectileComboWeapon += Increment_ProjectileWeaponCount;
        }
        else
        {
            this.SecObjMgr.Player1InGameEvtMgr.m_ExecuteProjectileComboNoWeapon -= Increment_ProjectileNoWeaponCount;
            this.SecObjMgr.Player1InGameEvtMgr.m_ExecuteProjectileComboWeapon -= Increment_ProjectileWeaponCount;
        }
    }

    public override void CheckForObjectiveConditionCompletion()
    {
        base.CheckForObjectiveConditionCompletion();
        switch (m_eSecObjectiveCatID)
        {
            case eSecondaryObjectiveCategoryID.COUNT_PROJECTILES_X:
                // Both counters are summed. For example, IntParam 3 with 2 no-weapon and 1 weapon
                // combos gives 3 >= 3, which succeeds if the extra zombie and weapon conditions
                // also hold.
                if ((m_projectileNoWeaponCount + m_projectileWeaponCount >= this.IntParam)
                    && (CheckForAdditionalZombieConditions()== true)
                    && (CheckForAdditionalWeaponConditions() == true))
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;

            case eSecondaryObjectiveCategoryID.DO_NOT_USE_PROJECTILE:
                // Requires a total of 0, and only the zombie condition applies here. The handlers
                // increment before checking, so any check they run sees at least 1. This case can
                // succeed only from a check made while both counters are still 0.
                if (((m_projectileNoWeaponCount + m_projectileWeaponCount == 0)) && (CheckForAdditionalZombieConditions() == true))
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;
            default:
                break;
        }        
    }

    public override void CheckForFirstTimeObjectiveCompletion()
    {
        base.CheckForFirstTimeObjectiveCompletion();
        if( (m_bIsFirstTimeAchievedThisAttempt==true) 
            && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION) )
        {
            SecObjMgr.CalculateRewardNoConditionObjectives(this);
        }
    }

    /// <summary>
    /// The counter is incremented before the check, so the check sees the projectile combo just
    /// performed.
    /// </summary>
    private void Increment_ProjectileNoWeaponCount()
    {
        m_projectileNoWeaponCount++;
        if( (m_bIsConditionAchievedThisAttempt == false) 
            && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION) )
        {
            this.CheckForObjectiveConditionCompletion(); 
        }
    }

    private void Increment_ProjectileWeaponCount()
    {
        m_projectileWeaponCount++;
        if( (m_bIsConditionAchievedThisAttempt == false) 
            && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION) )
        {
            this.CheckForObjectiveConditionCompletion(); 
        }
    }
}
