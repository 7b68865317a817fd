using UnityEngine;

public class SecObjCatTaunt : SecondaryObjective
{
    private int m_TauntCount = 0;
	
	public SecObjCatTaunt(eSecondaryObjectiveCategoryID _eSecObjCatID) : base(_eSecObjCatID)
    {
		
    }
	
	~SecObjCatTaunt()
    {

    }

    public override void InitializeCounts()
    {
		base.InitializeCounts();
		m_TauntCount = 0;
	}
	
	public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister)
        {
            SecObjMgr.Player1InGameEvtMgr.m_MyTauntDone   += new MyDelegates.DelegateVoid(MyTauntDone);
        }
        else
        {
            // Removing a freshly built delegate still detaches the handler, because delegates
            // compare equal when their target and method match. It only works when called on the
            // same instance that registered.
            SecObjMgr.Player1InGameEvtMgr.m_MyTauntDone   -= new MyDelegates.DelegateVoid(MyTauntDone);
        }
    }
	
	public override void CheckForObjectiveConditionCompletion()
    {
		base.CheckForObjectiveConditionCompletion();
		
		// A single taunt is enough here. IntParam is not read, so the required taunt count is
		// always one.
		if (m_TauntCount > 0)
        {
			m_bIsConditionAchievedThisAttempt = true;
			CheckForFirstTimeObjectiveCompletion();
        }
    }

    public override void CheckForFirstTimeObjectiveCompletion()
    {
		base.CheckForFirstTimeObjectiveCompletion();
		
		// ALWAYS READ THIS COMMENT
		// CALCULATE THE RESULT ONLY IF
		// 1. THE CONDITION HAS BEEN ACHIEVED THIS ATTEMPT
		// 2. THIS IS THE FIRST TIME THE CONDITION IS ACHIEVED
		// 3. THERE IS NO BREAK CONDITION I.E THE CONDITION CAN BE CHECKED ANY TIME DURING THE FIGHT
		if (m_bIsFirstTimeAchievedThisAttempt && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION))
        {
			SecObjMgr.CalculateRewardNoConditionObjectives(this);
		}
    }
	
	//event handler
	private void MyTauntDone()
    {
		m_TauntCount++;

        // Only objectives with no fight-end condition are checked on each taunt. For the others
        // the count just grows, and the check is left to whoever calls
        // CheckForObjectiveConditionCompletion. Once achieved, later taunts skip the check, so the
        // reward path runs at most once per attempt.
        if (m_bIsConditionAchievedThisAttempt == false && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION))
        {
            CheckForObjectiveConditionCompletion();
        }
	}
	
}
