/*
 * Achieved when the current fight mode's win count has reached IntParam, for example 2 wins
 * against IntParam 2. No events are subscribed, so the check runs only when called from outside,
 * and it requests no reward itself.
 */
using UnityEngine;

public class SecObjCatWinFight : SecondaryObjective
{
	public SecObjCatWinFight(eSecondaryObjectiveCategoryID _eSecObjCatID) : base(_eSecObjCatID)
    {
		
    }
	
	~SecObjCatWinFight()
    {

    }

    public override void InitializeCounts()
    {
		base.InitializeCounts();
	}
	
	public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
    }
	
	public override void CheckForObjectiveConditionCompletion()
    {
		base.CheckForObjectiveConditionCompletion();

        if (SecObjMgr.Player1InGameEvtMgr.MyController.LvlController.GameMgr.CurrentFightMode.FightWins >= IntParam)
        {
			m_bIsConditionAchievedThisAttempt = true;
			CheckForFirstTimeObjectiveCompletion();
        }
    }

    public override void CheckForFirstTimeObjectiveCompletion()
    {
		base.CheckForFirstTimeObjectiveCompletion();
    }
}
