/*
 * Judges whether the player's latest finishing move belongs to the move family that this
 * objective's category asks for. The event handler only records the eAnimationMovesState that
 * Player1InGameEvtMgr reports and runs no check itself. The move is therefore judged only when
 * CheckForObjectiveConditionCompletion is called. That method switches on the category ID and, on
 * a match, marks the condition achieved and calls the first-time check. The first-time check here
 * only calls the base class, so this objective never asks SecObjMgr for a reward directly.
 */
using UnityEngine;
using Custom.UFE;
using Custom.Game;
using MyDelegates;

public class SecObjCatFinishingMoves : SecondaryObjective
{
    /// <summary>
    /// Reset to none for each attempt, and each new event overwrites it, so only the most recent
    /// finishing move is tested.
    /// </summary>
    private eAnimationMovesState m_eFinishingMove;
    public SecObjCatFinishingMoves(eSecondaryObjectiveCategoryID _eSecObjCatID)
        : base(_eSecObjCatID)
    {
    }
    ~SecObjCatFinishingMoves()
    {
    }

    public override void InitializeCounts()
    {
        base.InitializeCounts();
        m_eFinishingMove = eAnimationMovesState.none;
    }

    public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister == true)
        {
            this.SecObjMgr.Player1InGameEvtMgr.m_FinishingMoveExecuted += CheckForFinishingMove;
        }
        else
        {
            this.SecObjMgr.Player1InGameEvtMgr.m_FinishingMoveExecuted -= CheckForFinishingMove;
        }
    }

    public override void CheckForObjectiveConditionCompletion()
    {
        base.CheckForObjectiveConditionCompletion();
        // Each case sets the achieved flag only on a match. Categories not listed fall to the
        // default branch and never complete here.
        switch (m_eSecObjectiveCatID)
        {
            // Accepts any of the three special moves, with or without a weapon.
            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_SPECIAL:
                if ((m_eFinishingMove == eAnimationMovesState.sp1_noweapon)
                    || (m_eFinishingMove == eAnimationMovesState.sp1_weapon)
                    || (m_eFinishingMove == eAnimationMovesState.sp2_noweapon)
                    || (m_eFinishingMove == eAnimationMovesState.sp2_weapon)
                    || (m_eFinishingMove == eAnimationMovesState.sp3_noweapon)
                    || (m_eFinishingMove == eAnimationMovesState.sp3_weapon))
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;

            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_SP1:
                if ((m_eFinishingMove == eAnimationMovesState.sp1_noweapon)
                    || (m_eFinishingMove == eAnimationMovesState.sp1_weapon))
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;

            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_SP2:
                if ((m_eFinishingMove == eAnimationMovesState.sp2_noweapon)
                    || (m_eFinishingMove == eAnimationMovesState.sp2_weapon))
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;

            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_SP3:
                if ((m_eFinishingMove == eAnimationMovesState.sp3_noweapon)
                    || (m_eFinishingMove == eAnimationMovesState.sp3_weapon))
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;

            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_MEDIUM_ATTACK:
                // The range tests use the declaration order of eAnimationMovesState. Every value
                // declared from comboAttack_3 through comboAttack_3_weapon counts, and likewise
                // from comboAttack_9 through comboAttack_9_weapon. Reordering the enum changes
                // which moves qualify.
                if( ((m_eFinishingMove >= eAnimationMovesState.comboAttack_3) 
                        && (m_eFinishingMove <= eAnimationMovesState.comboAttack_3_weapon))
                    || ((m_eFinishingMove >= eAnimationMovesState.comboAttack_9)
                        && (m_eFinishingMove <= eAnimationMovesState.comboAttack_9_weapon))
                    || (m_eFinishingMove == eAnimationMovesState.comboAttack_9)
                    || (m_eFinishingMove == eAnimationMovesState.comboAttack_9_weapon) )
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;

            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_CLASS_COMBO:
                Debug.Log("Finishing Move = " + m_eFinishingMove.ToString());
                // A move passes if it lies in either inclusive range by enum declaration order.
                // Each check for this category also writes the move to the log.
                if (( (m_eFinishingMove >= eAnimationMovesState.comboAttack_6_Projectile)
                        && (m_eFinishingMove <= eAnimationMovesState.comboAttack_10))
                    || ((m_eFinishingMove >= eAnimationMovesState.comboAttack_9)
                        && (m_eFinishingMove <= eAnimationMovesState.comboAttack_14_weapon)) )
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;

            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_PROJECTILE_COMBO:
                if ((m_eFinishingMove == eAnimationMovesState.comboAttack_6_Projectile)
                    || (m_eFinishingMove == eAnimationMovesState.comboAttack_6_Projectile_weapon))
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;

            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_CINEMATIC_BITE:
                if ((m_eFinishingMove == eAnimationMovesState.comboAttack_7_CinematicBite)
                    || (m_eFinishingMove == eAnimationMovesState.comboAttack_7_CinematicBite_weapon))
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;

            case eSecondaryObjectiveCategoryID.FINISHING_MOVE_KNOCKDOWN_OPPONENT:
                if ((m_eFinishingMove == eAnimationMovesState.comboAttack_8_KnockDown)
                    || (m_eFinishingMove == eAnimationMovesState.comboAttack_8_KnockDown_weapon))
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
    /// Adds nothing to the base call, so a first-time success here leads to no
    /// CalculateRewardNoConditionObjectives call from this class.
    /// </summary>
    public override void CheckForFirstTimeObjectiveCompletion()
    {
        base.CheckForFirstTimeObjectiveCompletion();
    }

    /// <summary>
    /// Only stores the move; judging waits for the next completion check.
    /// </summary>
    private void CheckForFinishingMove(eAnimationMovesState a_eAnimState)
    {
        m_eFinishingMove = a_eAnimState;
    }
}
