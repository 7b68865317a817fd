/*
 * Fills the challenge result popup from the current fight: slot 0 of m_challenges shows whether
 * the fight finished, and later slots show each secondary objective of that fight as complete or
 * incomplete. UpdateChallengeStatus drives the work, calling SetFightWinLose first and then
 * reading objective counts from GameManager.Instance.CurrentFightMode.ObjCollection. The inspector
 * colours and the fixed reward scale are handed to each ChallengeBarHandler, which does the
 * drawing.
 */
using System.Collections.Generic;
using UnityEngine;
using GalneLin;
using I2.Loc;

public class ChallengePopup : RG.POPUP.PopUp
{
    public ChallengeBarHandler[] m_challenges;

    public Color m_bulletChallangeUncompleteColor;
    public Color m_bulletChallengeCompleteColor;
    public Color m_tickColor;

    public Color m_fontChallengeComplete;
    public Color m_fontChallengeUnComplete;
    public Color m_fontGoldCurrency;
    public Color m_fontSilverCurrency;
    public Color m_challngeCompleteBgColor;

    /// <summary>
    /// Passed unchanged as the currency reward scale to every bar call, for the win bar and for
    /// objective bars alike.
    /// </summary>
    float m_currencyRewardScale = 0.5f;
    
	// Use this for initialization
	public override void Start ()
    {
        base.Start();
	}
	
	// Update is called once per frame
	public override void Update () 
    {
        base.Update();
	}

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// m_challenges must hold one more entry than there are secondary objectives, because slot 0 is
    /// kept for the win bar.
    /// </summary>
    public void UpdateChallengeStatus()
    {
        int challengeCount;
        challengeCount = 0;
        Debug.Log("updating challenges" );
        SetFightWinLose();

        Dictionary<string, int> objCollections;
        objCollections = GameManager.Instance.CurrentFightMode.ObjCollection;

        Dictionary<string, SecondaryObjective> secObjList = GameManager.Instance.SecObjMgr.CollectionCurrentFightSecObj;
        // Objectives fill slots in the dictionary's enumeration order, which Dictionary does not
        // promise to keep.
        foreach(KeyValuePair<string, SecondaryObjective> entry in secObjList)
        {
            int achievedChallenge;
            achievedChallenge = 0;
            // TryGetValue writes 0 when the key is missing, so an objective absent from the
            // fight's collection counts as not achieved. Example: two objectives, the first with a
            // count of 3 and the second absent, give bar 1 complete with 3 and bar 2 incomplete.
            objCollections.TryGetValue(entry.Key, out achievedChallenge);

            if (achievedChallenge > 0)
            {
                m_challenges[challengeCount + 1].SetChallengeCOmpleteBar(m_currencyRewardScale, entry.Value, achievedChallenge, m_bulletChallengeCompleteColor,
                                                    m_tickColor,
                                                    m_fontChallengeComplete, 
                                                    m_fontSilverCurrency,
                                                    m_fontGoldCurrency);

                m_challenges[challengeCount + 1].SetChallengeCompleteAttemptStatus(m_challngeCompleteBgColor, true , false);
            }
            else
            {
                m_challenges[challengeCount + 1].SetChallengeInCompleteBar(m_currencyRewardScale, entry.Value,
                                                      m_bulletChallangeUncompleteColor,
                                                      m_fontChallengeUnComplete,
                                                      m_fontSilverCurrency,
                                                      m_fontGoldCurrency);
            }
            
            challengeCount++;
        }

    }

    private void SetFightWinLose()
    {
        FightModeBase currentFight;
        currentFight = GameManager.Instance.CurrentFightMode;

        // A finished fight gets the complete colours and the complete-attempt background; an
        // unfinished one reuses SetWonBar with the uncomplete colours and leaves the attempt
        // status untouched.
        if (currentFight.IsFinished)
        {
            m_challenges[0].SetWonBar(m_currencyRewardScale,currentFight, m_bulletChallengeCompleteColor,
                                  m_tickColor,
                                  m_fontChallengeComplete,
                                  m_fontGoldCurrency,
                                  m_fontSilverCurrency,
                                  false);

            m_challenges[0].SetChallengeCompleteAttemptStatus(m_challngeCompleteBgColor, true , false);
        }
        else
        {
            m_challenges[0].SetWonBar(m_currencyRewardScale,currentFight, m_bulletChallangeUncompleteColor,
                                  m_tickColor,
                                  m_fontChallengeUnComplete,
                                  m_fontGoldCurrency,
                                  m_fontSilverCurrency,
                                  false);
        }       
    }
    void CompleteChallenge(ChallengeBarHandler _Challenege)
    {
        
    }

    void RecentlyCompletedChallenge(ChallengeBarHandler _Challenege)
    {
        
    }

    void InCompleteChallenge(ChallengeBarHandler _Challenege)
    {
        
    }
}
