/*
 * Achieved when the player's PercentHealth, scaled by 100, meets FloatParam: 0.75 gives 75, which
 * passes a FloatParam of 70. It subscribes to nothing, so the result depends on when the check is
 * called.
 */
using UnityEngine;

public class SecObjCatWinHealth : SecondaryObjective
{
	public SecObjCatWinHealth(eSecondaryObjectiveCategoryID _eSecObjCatID) : base(_eSecObjCatID)
    {
		
    }
	
	~SecObjCatWinHealth()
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

        if (SecObjMgr.Player1InGameEvtMgr.MyController.HealthMgr.PercentHealth * 100.0f >= FloatParam)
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
