/*
 * Tracks two one-off actions in a fight, opening the challenges list and opening the control list,
 * each as a secondary objective; ChallengeNotificationManager is a separate queue of unique
 * strings. Each objective clears its flag in InitializeCounts and subscribes a handler to
 * Player1InGameEvtMgr in RegisterCallBacks. When the event fires, the handler sets the flag and,
 * if the objective has no fight-end condition, runs the completion check at once. That check marks
 * the condition achieved and calls the first-time check, which asks SecObjMgr for a reward only
 * when the base class reports a first-time success and there is no fight-end condition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Custom.UFE;
using Custom.Game;
using MyDelegates;

public class ChallengeNotificationManager
{
    /// <summary>
    /// Non-generic queue holding only strings, which Dequeue casts back to string.
    /// </summary>
    private Queue m_queue;

    public ChallengeNotificationManager()
    {
        m_queue = new Queue();
    }

    public bool ContainsData
    {
        get { return (m_queue.Count > 0) ? true : false; }
    }

    ~ChallengeNotificationManager()
    {
        m_queue = null;
    }

    /// <summary>
    /// Contains scans every waiting entry, so a duplicate is refused only while the same text is
    /// still queued; once dequeued, it can be added again. A refused duplicate is dropped and a
    /// warning is logged.
    /// </summary>
    public void Enqueue(string a_value)
    {
        if( !m_queue.Contains(a_value) )
        {
            m_queue.Enqueue(a_value);
        }
        else
        {
            Debug.LogWarning("Multiple Data Added for: " + a_value);
        }
    }

    public string Dequeue()
    {
        if (m_queue.Count > 0)
        {
            return (string)m_queue.Dequeue();
        }
        // An empty queue gives the literal text "NULL" rather than a null reference, so test
        // ContainsData before dequeuing to tell the two apart.
        return "NULL";
    }
};

public class SecObjCatCheckChallengesList : SecondaryObjective
{
    private bool m_bChallenegsListCheckedInFight;
    public SecObjCatCheckChallengesList(eSecondaryObjectiveCategoryID _eSecObjCatId)
        : base(_eSecObjCatId)
    {
    }
    ~SecObjCatCheckChallengesList()
    {
    }

    public override void InitializeCounts()
    {
        base.InitializeCounts();
        // The flag is cleared for each attempt, so a list opened in an earlier attempt does not
        // count.
        m_bChallenegsListCheckedInFight = false;
    }

    /// <summary>
    /// Each call with true adds one more delegate subscription, so every true call needs a matching
    /// false call, or the handler stays attached and runs more than once per event.
    /// </summary>
    public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister == true)
        {
            this.SecObjMgr.Player1InGameEvtMgr.m_ChallengesChecked += ChallengesCheckedInFight;
        }
        else
        {
            this.SecObjMgr.Player1InGameEvtMgr.m_ChallengesChecked -= ChallengesCheckedInFight;
        }
    }

    public override void CheckForObjectiveConditionCompletion()
    {
        base.CheckForObjectiveConditionCompletion();
        // Nothing happens until the event has set the flag, so an early check before the list is
        // opened leaves the condition unmet.
        if( m_bChallenegsListCheckedInFight == true)
        {
            m_bIsConditionAchievedThisAttempt = true;
            CheckForFirstTimeObjectiveCompletion();
        }
    }

    public override void CheckForFirstTimeObjectiveCompletion()
    {
        base.CheckForFirstTimeObjectiveCompletion();
        // Only objectives without a fight-end condition are rewarded from here, and only on the
        // attempt the base class flags as the first success.
        if( (m_bIsFirstTimeAchievedThisAttempt == true) 
            && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION) )
        {
            SecObjMgr.CalculateRewardNoConditionObjectives(this);
        }
    }

    /// <summary>
    /// The guard stops rechecks after this attempt has already succeeded, and it leaves objectives
    /// that have a fight-end condition unchecked from this path.
    /// </summary>
    private void ChallengesCheckedInFight()
    {
        m_bChallenegsListCheckedInFight = true;
        if ((m_bIsConditionAchievedThisAttempt == false)
            && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION))
        {
            this.CheckForObjectiveConditionCompletion();  
        }
    }
}

/// <summary>
/// Works exactly like the challenges-list objective, but the control-list event drives it.
/// </summary>
public class SecObjCatCheckControlList : SecondaryObjective
{
    private bool m_bControlListCheckedInFight;
    public SecObjCatCheckControlList(eSecondaryObjectiveCategoryID _eSecObjCatId)
        : base(_eSecObjCatId)
    {
    }
    ~SecObjCatCheckControlList()
    {
    }

    public override void InitializeCounts()
    {
        base.InitializeCounts();
        m_bControlListCheckedInFight = false;
    }

    public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister == true)
        {
            this.SecObjMgr.Player1InGameEvtMgr.m_ControlListChecked += ControlListCheckedInFight;
        }
        else
        {
            this.SecObjMgr.Player1InGameEvtMgr.m_ControlListChecked -= ControlListCheckedInFight;
        }
    }

    public override void CheckForObjectiveConditionCompletion()
    {
        base.CheckForObjectiveConditionCompletion();
        if (m_bControlListCheckedInFight == true)
        {
            m_bIsConditionAchievedThisAttempt = true;
            CheckForFirstTimeObjectiveCompletion();
        }
    }

    public override void CheckForFirstTimeObjectiveCompletion()
    {
        base.CheckForFirstTimeObjectiveCompletion();
        if( (m_bIsFirstTimeAchievedThisAttempt == true) 
            && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION) )
        {
            SecObjMgr.CalculateRewardNoConditionObjectives(this);
        }
    }

    private void ControlListCheckedInFight()
    {
        m_bControlListCheckedInFight = true;
        if ((m_bIsConditionAchievedThisAttempt == false)
            && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION))
        {
            this.CheckForObjectiveConditionCompletion(); 
        }
    }
}
