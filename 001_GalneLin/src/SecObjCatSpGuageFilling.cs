/*
 * Tracks how often each of the player's three SP gauges is reported full during a fight, for
 * categories that are achieved only if a chosen gauge was never filled. RegisterCallBacks(true)
 * hooks the gauge handler to the player-one event manager. The handler only counts, and nothing in
 * this class runs the check. The result is therefore judged only when
 * CheckForObjectiveConditionCompletion is invoked from outside.
 */
using UnityEngine;

public class SecObjCatSpGuageFilling : SecondaryObjective
{
    /// <summary>
    /// Number of gauge events in which that gauge read exactly full; any value above zero fails the
    /// matching DO_NOT_FILL category.
    /// </summary>
    private int m_MySp1GuageFilledInFight;
    private int m_MySp2GuageFilledInFight;
    private int m_MySp3GuageFilledInFight;

	public SecObjCatSpGuageFilling(eSecondaryObjectiveCategoryID _eSecObjCatID) : base(_eSecObjCatID)
    {
    }
	
    public override void InitializeCounts()
    {
		base.InitializeCounts();
        m_MySp1GuageFilledInFight = 0;
        m_MySp2GuageFilledInFight = 0;
        m_MySp3GuageFilledInFight = 0;
	}
	
	public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister)
        {
            SecObjMgr.Player1InGameEvtMgr.m_MySPGaugeFilledInFight  += new MyDelegates.DelegateVoidTrippleParam<float,float,float>(CheckIfMySPGuagesFilledInFight);
        }
        else
        {
            SecObjMgr.Player1InGameEvtMgr.m_MySPGaugeFilledInFight  -= new MyDelegates.DelegateVoidTrippleParam<float, float, float>(CheckIfMySPGuagesFilledInFight);
        }
    }
	
	public override void CheckForObjectiveConditionCompletion()
    {
		base.CheckForObjectiveConditionCompletion();

        switch (m_eSecObjectiveCatID)
        {
            case eSecondaryObjectiveCategoryID.GUAGE_DO_NOT_FILL_SP1:
                // Passes while the count is still zero, so a check made before a later fill can
                // pass; the moment of the call decides the result.
                if (m_MySp1GuageFilledInFight == 0)
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;

            case eSecondaryObjectiveCategoryID.GUAGE_DO_NOT_FILL_SP2:
                if (m_MySp2GuageFilledInFight == 0)
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;
            case eSecondaryObjectiveCategoryID.GUAGE_DO_NOT_FILL_SP3:
                if (m_MySp3GuageFilledInFight == 0)
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;
        }
    }

    public override void CheckForFirstTimeObjectiveCompletion()
    {
		// Only the base first-time check runs; unlike the count-based categories, no reward is
		// requested from the manager here.
		base.CheckForFirstTimeObjectiveCompletion();
	}
	
	//event handler
    private void CheckIfMySPGuagesFilledInFight(float a_currSp1, float a_currSp2, float a_currSp3)
    {
        // Exact float comparison: 0.999f is not counted, and every event that reports 1.0f adds
        // one again, so two events at full count as 2.
        if (a_currSp1 == 1.0f)
        {
            m_MySp1GuageFilledInFight++;
        }
        if (a_currSp2 == 1.0f)
        {
            m_MySp2GuageFilledInFight++;
        }
        if (a_currSp3 == 1.0f)
        {
            m_MySp3GuageFilledInFight++;
        }
	}	
}
