/*
 * Achieved when the current fight mode's TotalTime minus the in-game fight mode's FightTimer is at
 * most FloatParam: TotalTime 99 and FightTimer 60 give 39, which passes a FloatParam of 45. It
 * subscribes to nothing and is judged only when its check is called.
 */
using UnityEngine;

public class SecObjCatWinTime : SecondaryObjective
{
	public SecObjCatWinTime(eSecondaryObjectiveCategoryID _eSecObjCatID) : base(_eSecObjCatID)
    {
	}
	
	~SecObjCatWinTime()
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

        if ((SecObjMgr.Player1InGameEvtMgr.MyController.LvlController.GameMgr.CurrentFightMode.TotalTime - SecObjMgr.Player1InGameEvtMgr.MyController.LvlController.CurrentInGameFightMode.FightTimer) <= FloatParam)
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
