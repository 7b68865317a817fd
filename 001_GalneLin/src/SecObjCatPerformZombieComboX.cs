/*
 * Completes when the player, using one specific zombie, performs one particular attack at least
 * once in a fight. InitializeCounts builds a fresh map of 46 attack states, all set to false. Each
 * attack that Player1InGameEvtMgr reports marks its state true and, for objectives without a
 * fight-end condition, runs the completion check. That check returns early unless the player's
 * current zombie key equals ZombieStrID, and then reads AnimMoveParam from the map. A true entry
 * marks the condition achieved and leads to the first-time check, which asks SecObjMgr for a
 * reward when there is no fight-end condition.
 */
using System.Collections.Generic;
using UnityEngine;
using Custom.UFE;
using Custom.Game;
using MyDelegates;

public class SecObjCatPerformZombieComboX : SecondaryObjective
{
    /// <summary>
    /// Holds a seen flag per attack state for the current attempt. Entries only change from false
    /// to true, until InitializeCounts replaces the whole map.
    /// </summary>
    private Dictionary<eAnimationMovesState, bool> m_DictUniqueAttackMonitor;

    public SecObjCatPerformZombieComboX(eSecondaryObjectiveCategoryID _eSecObjCatID)
        : base(_eSecObjCatID)
    {
    }
    ~SecObjCatPerformZombieComboX()
    {
        m_DictUniqueAttackMonitor = null;
    }

    public override void InitializeCounts()
    {
        base.InitializeCounts();
        // Building a new map clears every flag for the attempt. InitializeCounts must run before
        // the first attack event, because the handler indexes this map. Add throws on a repeated
        // key, so each state may be listed only once below.
        m_DictUniqueAttackMonitor = new Dictionary<eAnimationMovesState, bool>();
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.basicAttack_1, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.basicAttack_1_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.basicAttack_2, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.basicAttack_2_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.basicAttack_3, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.basicAttack_3_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.basicAttack_4, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.basicAttack_4_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.basicAttack_5, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.basicAttack_5_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.basicAttack_6, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.basicAttack_6_weapon, false);

        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_1, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_1_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_2, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_2_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_3, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_3_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_4, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_4_weapon, false);

        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_5_ShortCinematic, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_5_ShortCinematic_weapon, false);

        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_6_Projectile, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_6_Projectile_weapon, false);

        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_7_CinematicBite, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_7_CinematicBite_weapon, false);

        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_8_KnockDown, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_8_KnockDown_weapon, false);

        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_9, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_9_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_10, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_10_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_11, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_11_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_12, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_12_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_13, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_13_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_14, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.comboAttack_14_weapon, false);

        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.sp1_noweapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.sp1_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.sp2_noweapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.sp2_weapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.sp3_noweapon, false);
        m_DictUniqueAttackMonitor.Add(eAnimationMovesState.sp3_weapon, false);
    }

    /// <summary>
    /// Each call with true adds a subscription, so each one needs a matching false call to remove
    /// it.
    /// </summary>
    public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (true == _bRegister)
        {
            SecObjMgr.Player1InGameEvtMgr.m_HandleIndividualAttacks += CheckForUniqueAttack;
        }
        else
        {
            SecObjMgr.Player1InGameEvtMgr.m_HandleIndividualAttacks -= CheckForUniqueAttack;
        }
    }

    /// <summary>
    /// If the current zombie's key differs from ZombieStrID, the method returns before reading the
    /// map, so nothing completes. The handler has still recorded the attack by then.
    /// </summary>
    public override void CheckForObjectiveConditionCompletion()
    {
        base.CheckForObjectiveConditionCompletion();
        // -----------------------------------------------------
		//the PerformZombieComboX is a special condition that will be satisfied
        //: only needs to be done within a fight once 
        // -----------------------------------------------------
 
        if( this.SecObjMgr.Player1InGameEvtMgr.MyController.MyZombieConfig.MyZombie.Key != ZombieStrID)
            return;
        
        // Reading with the indexer throws KeyNotFoundException when AnimMoveParam is not a key.
        // For example, with AnimMoveParam set to comboAttack_6_Projectile, the entry becomes true
        // after that attack is reported, and with the matching zombie the objective is achieved.
        if ((m_DictUniqueAttackMonitor[AnimMoveParam] == true) )
        {
            m_bIsConditionAchievedThisAttempt = true;
            CheckForFirstTimeObjectiveCompletion();
            UnityEngine.Debug.Log("PERFORM_ZOMBIE_COMBO_X Completed with Zombie " + ZombieStrID + " AnimState = " + AnimMoveParam.ToString());
        }
    }

    public override void CheckForFirstTimeObjectiveCompletion()
    {
        base.CheckForFirstTimeObjectiveCompletion();
        // Rewards immediately only for objectives without a fight-end condition, and only on the
        // first success the base class flags.
        if( (m_bIsFirstTimeAchievedThisAttempt==true ) 
            && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION) )
        {
            SecObjMgr.CalculateRewardNoConditionObjectives(this);
        }
    }

    /// <summary>
    /// Assigning through the indexer adds the key if it is missing. A state that was not seeded is
    /// therefore stored as true instead of throwing.
    /// </summary>
    private void CheckForUniqueAttack(eAnimationMovesState a_AnimState)
    {
        m_DictUniqueAttackMonitor[a_AnimState] = true;
        // After this attempt has succeeded, later attacks are still recorded but trigger no
        // further checks.
        if( (m_bIsConditionAchievedThisAttempt == false) 
            && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION) )
        {
            this.CheckForObjectiveConditionCompletion();          
        }
    }
}
