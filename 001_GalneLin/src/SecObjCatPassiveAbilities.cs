/*
 * Counts the player's passive-ability activations during a fight in three counters split by
 * passive type, and marks the objective achieved once the counter chosen by the category reaches
 * IntParam. RegisterCallBacks(true) hooks HandlePassiveActivation to the player-one event manager.
 * Each activation bumps a counter. While the objective has no fight-end condition and is not yet
 * achieved, the handler rechecks at once, so a reward can be requested mid-fight. InitializeCounts
 * zeroes the counters and base flags before an attempt.
 */
using UnityEngine;

public class SecObjCatPassiveAbilities : SecondaryObjective
{
    /// <summary>
    /// Activation counters for RAGE, SPVENOM and VENOM passives; all three keep counting, but only
    /// the one matching the category is ever compared.
    /// </summary>
    private int m_iPassiveRageCount = 0;
    private int m_iPassiveSpVenomCount = 0;
    private int m_iPassiveHealthVenomCount = 0;

	public SecObjCatPassiveAbilities(eSecondaryObjectiveCategoryID _eSecObjCatID) : base(_eSecObjCatID)
    {
		
    }
	
	~SecObjCatPassiveAbilities()
    {

    }

    public override void InitializeCounts()
    {
		base.InitializeCounts();
        m_iPassiveRageCount = 0;
        m_iPassiveSpVenomCount = 0;
        m_iPassiveHealthVenomCount = 0;
	}
	
	public override void RegisterCallBacks(bool _bRegister)
    {
        base.RegisterCallBacks(_bRegister);
        if (_bRegister)
        {
            // Unsubscribing with a fresh delegate works because delegate equality compares target
            // and method; without a call with false, the event manager keeps invoking this
            // instance.
            SecObjMgr.Player1InGameEvtMgr.m_MyPassiveActivated += new MyDelegates.DelegateVoidSingleParam<BaseCharacterPassive>(HandlePassiveActivation);
        }
        else
        {
            SecObjMgr.Player1InGameEvtMgr.m_MyPassiveActivated -= new MyDelegates.DelegateVoidSingleParam<BaseCharacterPassive>(HandlePassiveActivation);
        }
    }
	
	public override void CheckForObjectiveConditionCompletion()
    {
		base.CheckForObjectiveConditionCompletion();

        switch (m_eSecObjectiveCatID)
        {
            case eSecondaryObjectiveCategoryID.PASSIVE_USE_RAGE_X:
                // Met when the count reaches or passes the threshold: with IntParam 3, the third
                // RAGE activation sets the flag.
                if (m_iPassiveRageCount >= IntParam)
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;

            case eSecondaryObjectiveCategoryID.PASSIVE_USE_SPVENOM_X:
                if (m_iPassiveSpVenomCount >= IntParam)
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;
            case eSecondaryObjectiveCategoryID.PASSIVE_USE_HEALTHVENOM_X:
                if (m_iPassiveHealthVenomCount >= IntParam)
                {
                    m_bIsConditionAchievedThisAttempt = true;
                    CheckForFirstTimeObjectiveCompletion();
                }
                break;
        }
    }

    public override void CheckForFirstTimeObjectiveCompletion()
    {
		// The base call must come first, because it sets m_bIsFirstTimeAchievedThisAttempt, which
		// the test below reads.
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
	private void HandlePassiveActivation(BaseCharacterPassive a_myPassive)
    {
		Debug.Log("Secondary Obj Mgr HandlePassiveActivation called "+a_myPassive.PassiveType.ToString());

        switch (a_myPassive.PassiveType)
        {
            case ePassiveType.RAGE:
                m_iPassiveRageCount++;
                // Once the flag is set, later activations only add to the count without
                // rechecking; with any fight-end condition the handler never checks.
                if (m_bIsConditionAchievedThisAttempt == false && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION))
                {
                    CheckForObjectiveConditionCompletion();
                }
                break;

            case ePassiveType.SPVENOM:
                m_iPassiveSpVenomCount++;
                if (m_bIsConditionAchievedThisAttempt == false && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION))
                {
                    CheckForObjectiveConditionCompletion();
                }
                break;
            case ePassiveType.VENOM:
                // VENOM activations feed the health-venom counter used by
                // PASSIVE_USE_HEALTHVENOM_X.
                m_iPassiveHealthVenomCount++;
                if (m_bIsConditionAchievedThisAttempt == false && (SecObjFightEndCondition == eSecObjFightEndCondition.NO_CONDITION))
                {
                    CheckForObjectiveConditionCompletion();
                }
                break;
            // These passive types feed none of the counters.
            case ePassiveType.SPEVADER:
                break;
            case ePassiveType.HEALTHDEGRADER:
                break;
            case ePassiveType.NONE:
                break;
        }
    }
}
