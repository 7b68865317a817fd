/*
 * Defines trackers for secondary objectives, each a SecondaryObjective subclass that counts one
 * kind of player-one fight event and judges its objective from those counts. InitializeCounts
 * resets the counters and RegisterCallBacks(true) subscribes handlers to events on
 * SecObjMgr.Player1InGameEvtMgr. CheckForObjectiveConditionCompletion then branches on
 * m_eSecObjectiveCatID. When the counts qualify, it sets m_bIsConditionAchievedThisAttempt and
 * calls CheckForFirstTimeObjectiveCompletion. Most counting handlers re-run that check as soon as
 * a count changes, but only while the objective has no fight-end condition and is not yet
 * achieved. Those classes then request the reward through
 * SecObjMgr.CalculateRewardNoConditionObjectives.
 */
using System.Collections.Generic;
using UnityEngine;
using Custom.UFE;

/// <summary>
/// Records which of player one's combo inputs were used during the attempt and judges the
/// input-restriction categories from those flags. Its handler only sets flags, so the objective is
/// judged only when CheckForObjectiveConditionCompletion is called from outside.
/// </summary>
public class SecObjCatAttackInputObjectives : SecondaryObjective
{
    // Dictionary representing whether a particular attack input was used
    // in the attack phase of this round.
    private Dictionary<ButtonPress, bool> m_DictInputsForAttacksUsed;

    public SecObjCatAttackInputObjectives(eSecondaryObjectiveCategoryID _eAttackInputObj)
        : base(_eAttackInputObj)
    {
    }

    /// <summary>
    /// Runs the base reset first, then seeds all eighteen tracked inputs as unused.
    /// </summary>
    public override void InitializeCounts()
    {
        base.InitializeCounts();

        // The dictionary is rebuilt on every call, so each attempt starts with every flag false.
        // ProcessComboInputButtonPress dereferences this dictionary, so this method must run
        // before the combo input event first fires.
        m_DictInputsForAttacksUsed = new Dictionary<ButtonPress, bool>();
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button1_Tap, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button2_LeftSwipe, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button3_RightSwipe, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button4_UpSwipe, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button5_DownSwipe, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button6_DoubleSwipeUp, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button7_DoubleSwipeDown, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button8_TwoFingerHold, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button9_Special1, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button10_Special2, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button11_Forward, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button12_Backward, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button13_Special3, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button14_RipOff, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button15_Taunt, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button16_Groggy, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button17_Win, false);
        m_DictInputsForAttacksUsed.Add(ButtonPress.Button18_Intro, false);
    }

    public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister)
        {
            // Only player one's event manager is observed. A second registration without an
            // unregister attaches the handler twice, which is harmless here because each call only
            // sets the same flag to true.
            SecObjMgr.Player1InGameEvtMgr.m_ProcessComboInputButtonPress += ProcessComboInputButtonPress;
        }
        else
        {
            SecObjMgr.Player1InGameEvtMgr.m_ProcessComboInputButtonPress -= ProcessComboInputButtonPress;
        }
    }

    public override void CheckForObjectiveConditionCompletion()
    {
        base.CheckForObjectiveConditionCompletion();
        // Categories not listed fall to default and leave the objective unachieved. None of the
        // input cases consult the zombie or weapon conditions.
        switch (m_eSecObjectiveCatID)
        {
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_LEFT_SWIPES:
                Debug.Log("Left Swipes Used = " + m_DictInputsForAttacksUsed[ButtonPress.Button2_LeftSwipe]);
                // Passes only if the left-swipe flag stayed false for the whole attempt, that is,
                // the input never arrived through the combo event.
                if (!m_DictInputsForAttacksUsed[ButtonPress.Button2_LeftSwipe])
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_DOWN_SWIPES:
                Debug.Log("Down Swipes Used = " + m_DictInputsForAttacksUsed[ButtonPress.Button5_DownSwipe]);
                if (!m_DictInputsForAttacksUsed[ButtonPress.Button5_DownSwipe])
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_TAPS:
                Debug.Log("Taps Used = " + m_DictInputsForAttacksUsed[ButtonPress.Button1_Tap]);
                if (!m_DictInputsForAttacksUsed[ButtonPress.Button1_Tap])
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;
            // Passes when the right swipe was used and none of the seven listed inputs were: tap,
            // left, up and down swipes, both double swipes, and the two-finger hold. Specials,
            // forward, backward and the remaining inputs are ignored. Example: right swipe and
            // forward used gives true, while right swipe and tap used gives false at the tap key.
            case eSecondaryObjectiveCategoryID.USE_ONLY_RIGHT_SWIPES:

                bool bCanAchieveObjective = true;
                // Any failing key sets the flag to false and breaks, so the result does not depend
                // on the dictionary's enumeration order.
                foreach (ButtonPress eInput in m_DictInputsForAttacksUsed.Keys)
                {
                    if (eInput == ButtonPress.Button1_Tap ||
                        eInput == ButtonPress.Button2_LeftSwipe ||
                        eInput == ButtonPress.Button4_UpSwipe ||
                        eInput == ButtonPress.Button5_DownSwipe ||
                        eInput == ButtonPress.Button8_TwoFingerHold ||
                        eInput == ButtonPress.Button6_DoubleSwipeUp ||
                        eInput == ButtonPress.Button7_DoubleSwipeDown)
                    {
                        if (m_DictInputsForAttacksUsed[eInput])
                        {
                            bCanAchieveObjective = false;
                            break;
                        }
                        else
                        {
                            // Leaves the flag as it was; only the two break branches can change
                            // the outcome.
                            bCanAchieveObjective = bCanAchieveObjective && true;
                            continue;
                        }

                    }
                    else if (eInput == ButtonPress.Button3_RightSwipe)
                    {
                        if (m_DictInputsForAttacksUsed[eInput])
                        {
                            bCanAchieveObjective = bCanAchieveObjective && true;
                            continue;
                        }
                        else
                        {
                            bCanAchieveObjective = false;
                            break;
                        }
                    }
                }

                // If a forbidden input broke the loop before the right-swipe key was reached, the
                // flag is already false here.
                if (bCanAchieveObjective)
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Adds nothing to the base, so this class never requests the no-condition reward itself.
    /// </summary>
    public override void CheckForFirstTimeObjectiveCompletion()
    {
        base.CheckForFirstTimeObjectiveCompletion();
    }

    /// <summary>
    /// Uses the indexer setter, so a press that was not seeded in InitializeCounts is added as a
    /// new key rather than throwing. Flags only ever move to true until the next InitializeCounts.
    /// </summary>
    private void ProcessComboInputButtonPress(ButtonPress a_eButtonPress)
    {
        m_DictInputsForAttacksUsed[a_eButtonPress] = true;
    }
}

/// <summary>
/// Counts cinematic bite combos with and without a weapon and judges the bite-count and no-bite
/// categories. It re-checks live whenever a bite occurs.
/// </summary>
public class SecObjCatBites : SecondaryObjective
{
    private int m_cinematicBiteNoWeaponCount;
    private int m_cinematicBiteWeaponCount;

    public SecObjCatBites(eSecondaryObjectiveCategoryID _eSecObjCatID)
        : base(_eSecObjCatID)
    {
    }

    /// <summary>
    /// Has no body, so removing event subscriptions depends entirely on a RegisterCallBacks(false)
    /// call.
    /// </summary>
    ~SecObjCatBites()
    {
    }

    public override void InitializeCounts()
    {
        base.InitializeCounts();
        m_cinematicBiteNoWeaponCount = 0;
        m_cinematicBiteWeaponCount = 0;
    }

    public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister)
        {
            // Weapon and non-weapon bites arrive on separate events but feed the same sum in the
            // checks.
            SecObjMgr.Player1InGameEvtMgr.m_ExecuteCinematicBiteComboNoWeapon +=
                Increment_CinematicBiteNoWeaponCount;
            SecObjMgr.Player1InGameEvtMgr.m_ExecuteCinematicBiteComboWeapon +=
                Increment_CinematicBiteWeaponCount;
        }
        else
        {
            SecObjMgr.Player1InGameEvtMgr.m_ExecuteCinematicBiteComboNoWeapon -=
                Increment_CinematicBiteNoWeaponCount;
            SecObjMgr.Player1InGameEvtMgr.m_ExecuteCinematicBiteComboWeapon -=
                Increment_CinematicBiteWeaponCount;
        }
    }

    public override void CheckForObjectiveConditionCompletion()
    {
        base.CheckForObjectiveConditionCompletion();

        switch (m_eSecObjectiveCatID)
        {
            case eSecondaryObjectiveCategoryID.COUNT_BITES_X:
                // Both kinds of bite count toward IntParam. Example: with IntParam 3, two plain
                // bites and one weapon bite total 3 and pass, provided both additional condition
                // checks also return true.
                if (m_cinematicBiteNoWeaponCount + m_cinematicBiteWeaponCount >= IntParam
                    && CheckForAdditionalZombieConditions() && CheckForAdditionalWeaponConditions())
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_BITE:

                // Requires no bites at all and checks only the zombie conditions, not the weapon
                // conditions. A live re-check from a handler can never pass this case, because it
                // runs after a count has already reached at least 1.
                if (m_cinematicBiteNoWeaponCount + m_cinematicBiteWeaponCount == 0 && CheckForAdditionalZombieConditions())
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                    Debug.Log("DO_NOT_USE_BITE completed");
                }
                break;
            default:
                break;
        }
    }

    public override void CheckForFirstTimeObjectiveCompletion()
    {
        base.CheckForFirstTimeObjectiveCompletion();
        // The reward is requested only for objectives without a fight-end condition, and only when
        // the base call has flagged a first-time achievement. Objectives with a fight-end
        // condition get no reward request from this method.
        if (m_bIsFirstTimeAchievedThisAttempt && SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION)
        {
            SecObjMgr.CalculateRewardNoConditionObjectives(this);
        }

    }

    private void Increment_CinematicBiteNoWeaponCount()
    {
        m_cinematicBiteNoWeaponCount++;

        // The achieved guard stops a second completion and a second reward request once the
        // objective has passed in this attempt. Objectives with a fight-end condition skip this
        // live check and wait for an outside call.
        if (!m_bIsConditionAchievedThisAttempt && SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION)
            CheckForObjectiveConditionCompletion();
    }

    private void Increment_CinematicBiteWeaponCount()
    {
        m_cinematicBiteWeaponCount++;

        if (!m_bIsConditionAchievedThisAttempt && SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION)
            CheckForObjectiveConditionCompletion();
    }
}

/// <summary>
/// Passes when at least one projectile was blocked and no projectile reaction was recorded,
/// whatever the category ID. Its handlers only count, so the check runs only when called from
/// outside.
/// </summary>
public class SecObjCatBlockAllProjectiles : SecondaryObjective
{
    private int m_iProjectileReactionsCounts;
    private int m_iSuccessfulProjectileBlockCount;

    public SecObjCatBlockAllProjectiles(eSecondaryObjectiveCategoryID _eSecObjCatID)
        : base(_eSecObjCatID)
    {
    }

    ~SecObjCatBlockAllProjectiles()
    {
    }

    /// <summary>
    /// Initializes all counts required to track zombie objectives of various categories
    /// </summary>
    public override void InitializeCounts()
    {
        base.InitializeCounts();
        m_iProjectileReactionsCounts = 0;
        m_iSuccessfulProjectileBlockCount = 0;
    }

    /// <summary>
    /// Register or unregister callbacks as needed
    /// </summary>
    /// <param name="_bRegister">If true, register;
    /// If false, unregister</param>
    public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister)
        {
            SecObjMgr.Player1InGameEvtMgr.m_IsInProjectileReaction +=
                IncrementProjectileReactions;
            SecObjMgr.Player1InGameEvtMgr.m_IsInProjectileBlockReaction +=
                IncrementSuccessfulProjectileBlocks;
        }
        else
        {
            SecObjMgr.Player1InGameEvtMgr.m_IsInProjectileReaction -=
                IncrementProjectileReactions;
            SecObjMgr.Player1InGameEvtMgr.m_IsInProjectileBlockReaction -=
                IncrementSuccessfulProjectileBlocks;
        }

    }

    /// <summary>
    /// Check for completion of zombie objective in each subsequent round
    /// </summary>
    public override void CheckForObjectiveConditionCompletion()
    {
        base.CheckForObjectiveConditionCompletion();
        // Both parts are required, so a fight with no projectiles fails. Example: 0 reactions and
        // 2 blocks passes, 1 reaction and 5 blocks fails, and 0 and 0 fails.
        if (m_iProjectileReactionsCounts == 0 && m_iSuccessfulProjectileBlockCount > 0
            && CheckForAdditionalZombieConditions() && CheckForAdditionalWeaponConditions())
        {
            m_bIsConditionAchievedThisAttempt = true;
            CheckForFirstTimeObjectiveCompletion();
        }
    }

    /// <summary>
    /// Check if this zombie objective is first time completed
    /// </summary>
    public override void CheckForFirstTimeObjectiveCompletion()
    {
        // Unlike the live-checking trackers here, this override never requests the no-condition
        // reward.
        base.CheckForFirstTimeObjectiveCompletion();
    }

    private void IncrementSuccessfulProjectileBlocks()
    {
        m_iSuccessfulProjectileBlockCount++;
    }

    private void IncrementProjectileReactions()
    {
        m_iProjectileReactionsCounts++;
    }
}

/// <summary>
/// Counts ordinary and projectile blocks together for the block-count and no-blocking categories,
/// re-checking on each block.
/// </summary>
public class SecObjCatBlocks : SecondaryObjective
{
    private int m_iSuccessfulBlockCount;
    private int m_iSuccessfulProjectileBlockCount;

    public SecObjCatBlocks(eSecondaryObjectiveCategoryID _eSecObjCatID)
        : base(_eSecObjCatID)
    {
    }

    ~SecObjCatBlocks()
    {
    }

    /// <summary>
    /// Initializes all counts required to track zombie objectives of various categories
    /// </summary>
    public override void InitializeCounts()
    {
        base.InitializeCounts();
        m_iSuccessfulBlockCount = 0;
        m_iSuccessfulProjectileBlockCount = 0;
    }

    /// <summary>
    /// Register or unregister callbacks as needed
    /// </summary>
    /// <param name="_bRegister">If true, register;
    /// If false, unregister</param>
    public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister)
        {
            SecObjMgr.Player1InGameEvtMgr.m_IsInBlockReaction +=
                IncrementSuccessfulBlocks;
            SecObjMgr.Player1InGameEvtMgr.m_IsInProjectileBlockReaction +=
                IncrementSuccessfulProjectileBlocks;
        }
        else
        {
            SecObjMgr.Player1InGameEvtMgr.m_IsInBlockReaction -=
                IncrementSuccessfulBlocks;
            SecObjMgr.Player1InGameEvtMgr.m_IsInProjectileBlockReaction -=
                IncrementSuccessfulProjectileBlocks;
        }

    }

    /// <summary>
    /// Check for completion of zombie objective in each subsequent round
    /// </summary>
    public override void CheckForObjectiveConditionCompletion()
    {
        base.CheckForObjectiveConditionCompletion();

        switch (m_eSecObjectiveCatID)
        {
            case eSecondaryObjectiveCategoryID.COUNT_BLOCKS_X:
                // Example: with IntParam 4, three ordinary blocks and one projectile block sum to
                // 4 and pass.
                if (m_iSuccessfulBlockCount + m_iSuccessfulProjectileBlockCount >= IntParam
                    && CheckForAdditionalZombieConditions() && CheckForAdditionalWeaponConditions())
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                    Debug.Log("COUNT_BLOCKS_X completed");
                    
                }
                break;
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_BLOCKING:

                // Unlike the no-bite and no-class-combo cases, this one also requires the weapon
                // conditions. As with those, a live re-check made right after a block cannot pass.
                if (m_iSuccessfulBlockCount + m_iSuccessfulProjectileBlockCount == 0
                    && CheckForAdditionalZombieConditions() && CheckForAdditionalWeaponConditions())
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                    Debug.Log("DO_NOT_USE_BLOCKING completed");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Check if this zombie objective is first time completed
    /// </summary>
    public override void CheckForFirstTimeObjectiveCompletion()
    {
        base.CheckForFirstTimeObjectiveCompletion();
        if (m_bIsFirstTimeAchievedThisAttempt && SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION)
        {
            SecObjMgr.CalculateRewardNoConditionObjectives(this);
        }
    }

    private void IncrementSuccessfulBlocks()
    {
        m_iSuccessfulBlockCount++;
        // Uses the same guard as the bite handlers: the live check is skipped once the objective
        // is achieved or when a fight-end condition applies.
        if (!m_bIsConditionAchievedThisAttempt && SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION)
            CheckForObjectiveConditionCompletion();
    }

    private void IncrementSuccessfulProjectileBlocks()
    {
        m_iSuccessfulProjectileBlockCount++;
        if (!m_bIsConditionAchievedThisAttempt && SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION)
            CheckForObjectiveConditionCompletion();
    }
}

/// <summary>
/// Mirrors the bite tracker for class combos. A count category needs both the zombie and weapon
/// conditions, and an avoid category needs only the zombie conditions.
/// </summary>
public class SecObjCatClassComboAttacks : SecondaryObjective
{
    private int m_classComboNoWeaponCount;
    private int m_classComboWeaponCount;

    public SecObjCatClassComboAttacks(eSecondaryObjectiveCategoryID _eSecObjCatID)
        : base(_eSecObjCatID)
    {
    }

    ~SecObjCatClassComboAttacks()
    {
    }

    public override void InitializeCounts()
    {
        base.InitializeCounts();
        m_classComboNoWeaponCount = 0;
        m_classComboWeaponCount = 0;
    }

    public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister)
        {
            SecObjMgr.Player1InGameEvtMgr.m_ExecuteClassComboNoWeapon +=
                Increment_ClassComboNoWeaponCount;
            SecObjMgr.Player1InGameEvtMgr.m_ExecuteClassComboWeapon +=
                Increment_ClassComboWeaponCount;
        }
        else
        {
            SecObjMgr.Player1InGameEvtMgr.m_ExecuteClassComboNoWeapon -=
                Increment_ClassComboNoWeaponCount;
            SecObjMgr.Player1InGameEvtMgr.m_ExecuteClassComboWeapon -=
                Increment_ClassComboWeaponCount;
        }
    }

    public override void CheckForObjectiveConditionCompletion()
    {
        base.CheckForObjectiveConditionCompletion();

        switch (m_eSecObjectiveCatID)
        {
            case eSecondaryObjectiveCategoryID.COUNT_TOTAL_CLASS_COMBOS_X:
                // Example: with IntParam 2, one plain class combo and one weapon class combo sum
                // to 2 and pass.
                if (m_classComboNoWeaponCount + m_classComboWeaponCount >= IntParam
                    && CheckForAdditionalZombieConditions() && CheckForAdditionalWeaponConditions())
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;
            case eSecondaryObjectiveCategoryID.DO_NOT_USE_CLASS_COMBOS:

                // Only the zombie conditions are checked here. A live re-check after a combo
                // cannot pass, because the sum is then at least 1.
                if (m_classComboNoWeaponCount + m_classComboWeaponCount == 0
                    && CheckForAdditionalZombieConditions())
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
        if (m_bIsFirstTimeAchievedThisAttempt && SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION)
        {
            SecObjMgr.CalculateRewardNoConditionObjectives(this);
        }
    }

    private void Increment_ClassComboNoWeaponCount()
    {
        m_classComboNoWeaponCount++;

        if (!m_bIsConditionAchievedThisAttempt && SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION)
            CheckForObjectiveConditionCompletion();
    }

    private void Increment_ClassComboWeaponCount()
    {
        m_classComboWeaponCount++;

        if (!m_bIsConditionAchievedThisAttempt && SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION)
            CheckForObjectiveConditionCompletion();
    }
}

/// <summary>
/// Tracks the longest run of consecutive successful attacks in the attempt and passes once that
/// best run reaches IntParam.
/// </summary>
public class SecObjCatCountConsecutiveHitsX : SecondaryObjective
{
    /// <summary>
    /// Keeps the best run seen so far and is reset only by InitializeCounts, so breaking a streak
    /// does not lose earlier progress.
    /// </summary>
    private int m_iMaxConsecutiveAttackCount;
    private int m_iCurrentConsecutiveAttackCount;

    public SecObjCatCountConsecutiveHitsX(eSecondaryObjectiveCategoryID _eSecObjCatID)
        : base(_eSecObjCatID)
    {
    }

    ~SecObjCatCountConsecutiveHitsX()
    {
    }

    public override void InitializeCounts()
    {
        base.InitializeCounts();
        m_iMaxConsecutiveAttackCount = 0;
        m_iCurrentConsecutiveAttackCount = 0;
    }

    public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister)
        {
            SecObjMgr.Player1InGameEvtMgr.m_HandleConsecutiveAttacks += CheckForConsecutiveAttacks;
        }
        else
        {
            SecObjMgr.Player1InGameEvtMgr.m_HandleConsecutiveAttacks -= CheckForConsecutiveAttacks;
        }
    }

    public override void CheckForObjectiveConditionCompletion()
    {
        base.CheckForObjectiveConditionCompletion();

        // Compares the best run, not the current one, so an earlier streak can still satisfy the
        // objective after later misses.
        if (m_iMaxConsecutiveAttackCount >= IntParam
            && CheckForAdditionalZombieConditions() && CheckForAdditionalWeaponConditions())
        {
            m_bIsConditionAchievedThisAttempt = true;
            CheckForFirstTimeObjectiveCompletion();
        }
    }

    public override void CheckForFirstTimeObjectiveCompletion()
    {
        base.CheckForFirstTimeObjectiveCompletion();
        if (m_bIsFirstTimeAchievedThisAttempt && SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION)
        {
            SecObjMgr.CalculateRewardNoConditionObjectives(this);
        }
    }

    /// <summary>
    /// The live check runs only when a streak breaks, not while it grows, so a run reaching
    /// IntParam is judged at the next false event or at an outside check. Example with IntParam 3:
    /// true, true, true, false gives current 1, 2, 3 and best 3; the reset to 0 is then followed by
    /// a check that sees best 3 and passes.
    /// </summary>
    private void CheckForConsecutiveAttacks(bool IncrementConsecutiveCount)
    {
        //  If IncrementConsecutiveCount is true, a successful attack was registered,
        //  so we increment the successful attack counts accordingly
        if (IncrementConsecutiveCount)
        {
            m_iCurrentConsecutiveAttackCount++;

            if (m_iCurrentConsecutiveAttackCount > m_iMaxConsecutiveAttackCount)
            {
                m_iMaxConsecutiveAttackCount = m_iCurrentConsecutiveAttackCount;
            }
        }
        //  Otherwise, some other attack was executed, and we need to reset the counts to 0
        else
        {
            // The reset comes before the check, so the next success starts a new run at 1 while
            // the best run is kept.
            m_iCurrentConsecutiveAttackCount = 0;
            if (!m_bIsConditionAchievedThisAttempt && SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION)
                CheckForObjectiveConditionCompletion();
        }
    }
}
