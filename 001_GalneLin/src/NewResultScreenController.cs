/*
 * Builds and runs the post-fight result screen. It fills the labels, challenge bars, stars and
 * reward totals from the game manager's score, fight-mode and objective state, then plays a chain
 * of animations. Each animation's done-callback starts the next one, and the next step depends on
 * the fight type. The screen's fields carry state between the steps: which bars animate, each
 * objective's silver reward and the running silver and gold totals shown to the player. Callers
 * must run SetResultScreen before StartResultANIM, because it allocates the arrays that the
 * animation chain reads. The chain ends by re-enabling the Next and Rematch buttons, possibly
 * showing an FTUE message, and invoking CallBackOnResultAnimDone.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using GalneLin;
using I2.Loc;

public class NewResultScreenController : UIControllerBase
{
    /// <summary>
    /// Scale handed to the currency displays of the four bonus rows and every challenge bar.
    /// </summary>
    [SerializeField]
    float m_bonusCurrencyScale = 0.25f;
    /// <summary>
    /// Scale handed to the fight-reward display and to the total silver and gold displays.
    /// </summary>
    [SerializeField]
    float m_totalCurrencyScale = 0.7f;
    /// <summary>
    /// Delay between consecutive star tweens. Star i starts at i times this value, and the whole
    /// star animation lasts count times this value.
    /// </summary>
    [SerializeField]
    float m_timeDiffBetweenStarsTraversal = 0.3f;
    /// <summary>
    /// Delay between consecutive coin tweens in the challenge-currency animation. With 0.1 and
    /// three tweens they start at 0, 0.1 and 0.2 seconds.
    /// </summary>
    [SerializeField]
    float m_timeDiffBetweenCurrencyTraversal = 0.1f;

    [SerializeField] CurrencyDisplayController m_fightReward;

    [SerializeField] UILabel m_labVictory;
    [SerializeField] UILabel m_labFightTime;
    /// <summary>
    /// Slot 0 is the fight win/lose bar and slots 1 onward hold the secondary objectives. Its
    /// length sizes m_animsToPlay and m_challengesReward, and m_challengeBarAnim is indexed by the
    /// same slots, so it needs at least as many entries.
    /// </summary>
    [SerializeField] ChallengeBarHandler[] m_challengeBarHandler;
    /// <summary>
    /// Star slots across the top. Only the first TotalStars of them stay active, and star tweens
    /// target them by index.
    /// </summary>
    [SerializeField] UISprite[] m_sprTotalStars;

    [SerializeField] UILabel m_labTime;
    [SerializeField] CurrencyDisplayController m_timeReward;

    [SerializeField] UILabel m_labBoost;
    [SerializeField] CurrencyDisplayController m_boostReward;

    [SerializeField] UILabel m_labCombo;
    [SerializeField] CurrencyDisplayController m_comboReward;

    [SerializeField] UILabel m_labRip;
    [SerializeField] CurrencyDisplayController m_ripReward;

    [SerializeField] CurrencyDisplayController m_silverReward;
    [SerializeField] CurrencyDisplayController m_silverRewardAnim;
    [SerializeField] CurrencyDisplayController m_goldReward;
    [SerializeField] CurrencyDisplayController m_goldRewardAnim;
    [SerializeField] UIGrid m_totalGrid;

    [SerializeField] UILabel m_labXpReward;
    [SerializeField] UILabel m_labXpRewardAnim;
	
	[SerializeField] UnityEngine.GameObject m_sunshineEmpty;
    [SerializeField] UnityEngine.GameObject m_sunshineRootGo;
	[SerializeField] UnityEngine.GameObject m_sunshineCollected;

    [SerializeField] UnityEngine.GameObject m_rematchBtnRoot;

    [SerializeField] Color m_bulletChallangeUncompleteColor;
    [SerializeField] Color m_bulletChallengeCompleteColor;
    [SerializeField] Color m_tickColor;
    [SerializeField] Color m_fontChallengeComplete;
    [SerializeField] Color m_fontChallengeUnComplete;
    [SerializeField] Color m_fontGoldCurrency;
    [SerializeField] Color m_fontSilverCurrency;
    [SerializeField] Color m_challngeCompleteBgColor;
    [SerializeField] Color m_defaultBgColor;
   
    [SerializeField] Color m_firstBgColor;
    [SerializeField] Color m_secondBgColor;
    [SerializeField] Color m_thirdBgColor;
    /// <summary>
    /// Alpha applied to the win bar's stars when the fight was already won in an earlier attempt.
    /// </summary>
    [SerializeField] float m_prevCOmpletedAlpha;
    

    

    [SerializeField] AnimationsCustom[] m_challengeBarAnim;

    [SerializeField] AnimationsCustom m_resultTopVictoryAnim;
    [SerializeField] AnimationsCustom m_resultTopStarAnim;
    [SerializeField] AnimationsCustom m_resultItemBarcomingAnim;
    [SerializeField] AnimationsCustom m_starMovingToTopAnim;
    [SerializeField] AnimationsCustom m_resultTotalRewardcomingAnim;
    [SerializeField] AnimationsCustom m_resultChallengeBarCurrencyAnim;
    [SerializeField] AnimationsCustom m_resultBonusScoreAnim;
    [SerializeField] AnimationsCustom m_bottonBtnsComingAnim;

    [SerializeField] UnityEngine.GameObject m_bonusScoreGo;
    [SerializeField] UnityEngine.GameObject m_challengesGo;
    [SerializeField] UnityEngine.GameObject m_tutorialGo;
    [SerializeField] UnityEngine.GameObject m_wranglerGo;
    [SerializeField] AnimationsCustom m_tutorialAnim;
    [SerializeField] AnimationsCustom m_wranglerAnimDefeatPart;
    [SerializeField] AnimationsCustom m_currencyMovingToTopBar;
	[SerializeField] UILabel m_wranglerFightTime;
	[SerializeField] AnimationsCustom m_wranglerAnimWInPart;
	[SerializeField] UISprite m_wrangRewardCurrency;
	[SerializeField] UILabel m_wrngReward;
	[SerializeField] UnityEngine.GameObject m_wrangRewardRoot;
    [SerializeField] UnityEngine.GameObject m_labWrngLvlCompleted;
    /// <summary>
    /// Seconds to wait after the animations finish before running the wrangler level-up check, when
    /// a level-up is pending.
    /// </summary>
    public float m_wranglerLvlPopupDelay = 1f;

    [SerializeField]
    FTUEMessage m_upGradeMessage;

    [SerializeField]
    FTUEMessage m_armorWeaponMessage;

    [SerializeField]
    UnityEngine.GameObject m_OkButton;

    [SerializeField]
    UnityEngine.GameObject m_storeButton;

    [SerializeField]
    UnityEngine.GameObject m_laterButton;

    [SerializeField]
    public UnityEngine.GameObject m_kamcordShareButton;

    [SerializeField]
    UISprite m_ftueIcon;

    /// <summary>
    /// Indexed by star slot: each star tween landing on slot n plays the effect at index n, and
    /// PlayStarFinale plays all of them.
    /// </summary>
    public ParticlePlayController[] m_particleStars;

    public UIButton m_nextBtn;
    public UIButton m_rematchBtn;

    /// <summary>
    /// Sprite names swapped onto each top star to show it as lit or unlit.
    /// </summary>
    string SPRITE_FILLED_STAR = "icon_star";
    string SPRITE_EMPTY_STAR = "icon_star2";
	
	/// <summary>
	/// One flag per challenge-bar slot, true when that bar was completed for the first time in this
	/// attempt. Only flagged bars play their animation and keep their star and coin tweens.
	/// </summary>
	bool[] m_animsToPlay;
	/// <summary>
	/// Silver earned per objective, indexed from 0 by objective order rather than by bar slot.
	/// Entries stay 0 for objectives that are incomplete or were completed earlier, and the
	/// OnChallengeNScoreAnimDone handlers add them to the running total.
	/// </summary>
	int[] m_challengesReward;
	/// <summary>
	/// Running silver total shown in the total display. SetTotalScore seeds it, and the challenge
	/// and bonus animation events add to it.
	/// </summary>
	int m_silverRewardGiven = 0;
    int m_goldRewardGiven = 0;
	
    /// <summary>
    /// Invoked once the whole result animation chain has finished.
    /// SetFightStarsAchievedInPrevAttempt may chain PlayStarFinale onto it.
    /// </summary>
    private MyDelegates.DelegateVoid m_CallBackOnResultAnimDone;
    public MyDelegates.DelegateVoid CallBackOnResultAnimDone
    {
        get { return m_CallBackOnResultAnimDone; }
        set { m_CallBackOnResultAnimDone = value; }
    }

    private GameManager m_gameMgr;
	private StoreSuggestionSystem m_storeSuggestionSystem;
    /// <summary>
    /// Reset to false by SetResultScreen and set to true in CheckForWranglerLevelAndSendCallbak.
    /// </summary>
    bool m_isAnimationsOver = false;
    RatingFeedBack m_ratingpop;
    /// <summary>
    /// Bar slot whose animation is running. OnChallengeBarAnimDone and IsLastPlayChallengeBarAnim
    /// search onward from the slot after it.
    /// </summary>
    int m_currentAnimPlaying;
    /// <summary>
    /// Rebuilt in StarMovingToTopVictoryStars with the top-star slots that the new stars fly to.
    /// </summary>
    List<int> m_indexUnlockedStars;

	/// <summary>
	/// Shows at most one FTUE message: the upgrade message takes priority over the weapon/armor
	/// message. The share button is hidden when the game config or the recording SDK disables it,
	/// and during the tutorial fight. The rating prompt hook is registered only when an internet
	/// connection is detected.
	/// </summary>
	void Start()
	{
		m_storeSuggestionSystem = new StoreSuggestionSystem();
        
        if (GameManager.Instance.ISZombieUpGradeFTUE)
        {
            m_upGradeMessage.gameObject.SetActive(true);
            m_upGradeMessage.OnReset();
        }
        else if (GameManager.Instance.ISZombieWeaponFTUE || GameManager.Instance.ISZombieArmorFTUE)
        {
            m_armorWeaponMessage.gameObject.SetActive(true);
            m_armorWeaponMessage.OnReset();
        }
        if ( !GameManager.Instance.CurrentGameConfig.IsKamcordEnabled || !Kamcord.IsEnabled() || (GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT))
        {
            m_kamcordShareButton.SetActive(false);
        }
        if (Utility.CheckInternetConnection())
        {
            GameManager.Instance.RatingManager.RatingSystemInvoke = OpenRateUsPopUp;
        }
	}

    /// <summary>
    /// Opens the recording share view only when the SDK is enabled and the view is not already
    /// open.
    /// </summary>
    public void OnShareButtonClick()
    {
        if (Kamcord.IsEnabled() && (!Kamcord.IsViewShowing()))
        {
            Kamcord.ShowView();
        }
        
    }

    /// <summary>
    /// Clears the rating hook before building the popup, so the rating manager cannot open this
    /// prompt a second time. The first popup asks whether the player enjoys the game, and the
    /// answer goes to UserEnjoysGame.
    /// </summary>
    private void OpenRateUsPopUp()
    {
        GameManager.Instance.RatingManager.RatingSystemInvoke = null;
        CreateRatingPopup(UserEnjoysGame, "KEY_ENOYING_GAME_MSG", "KEY_YES", "KEY_NOT_REALLY_MSG");
    }

    /// <summary>
    /// Unsubscribes itself so a later popup does not call it again, and records that the player was
    /// asked this session. Only a yes answer leads on to the second popup, which asks for a rating.
    /// </summary>
    private void UserEnjoysGame(bool _yes)
    {
        
        m_ratingpop.m_onButtonPress -= UserEnjoysGame;
        GameManager.Instance.RatingManager.AskedForSession();
        if (_yes)
        {
            //Rate us popup
            CreateRatingPopup(RateTheGame, "KEY_RATE_US_MSG", "KEY_SURE", "KEY_NO_THANKS");
            
        }
    }

    /// <summary>
    /// Only removes its own subscription, so the handler runs at most once per subscription.
    /// </summary>
    private void ShowFeedback(bool _yes)
    {
        m_ratingpop.m_onButtonPress -= ShowFeedback;
    }

    /// <summary>
    /// Unsubscribes first, then opens the store rating page in the browser only when the player
    /// agrees.
    /// </summary>
    private void RateTheGame(bool _yes)
    {
        m_ratingpop.m_onButtonPress -= RateTheGame;


        if (_yes)
        {
            Application.OpenURL("http://rateus.example/uzf/rateus_android.php");
        }
    }

    /// <summary>
    /// Reaches the popup manager through the result state's menu controller. When CreatePop returns
    /// null, no callback is attached and nothing is shown.
    /// </summary>
    private void CreateRatingPopup( RatingFeedBack.CallbackButton _callback,string _keyMsg, string _keyYesButton, string _noButton)
    {
        m_ratingpop = (RatingFeedBack)((MainMenuUIController)((ResultState)m_stateBase).MenuController).PopupManager.CreatePop("RatingFeedbackPopup", ePopupType.BYUSER, true);
        if (m_ratingpop != null)
        {
            m_ratingpop.m_onButtonPress += _callback;
            m_ratingpop.SetUp(_keyMsg, _keyYesButton, _noButton);
        }
    }

    void Update()
	{	
	}

    /// <summary>
    /// Sends result analytics for the finished fight. It reads m_gameMgr, so it must run after
    /// SetResultScreen has assigned that field. It also casts the current game mode to LeagueMode,
    /// which throws if the mode is of another type.
    /// </summary>
    void OnInit()
    {
        GameManager.Instance.AchievementMgr.CheckAchievementsForProgression(((LeagueMode)GameManager.Instance.CurrentGameMode).Key, ((LeagueMode)GameManager.Instance.CurrentGameMode).GetStarsCollected());
        // Builds a "normal_special" boost tag and substitutes "NULL" for a missing boost: with no
        // boosts active the tag is "NULL_NULL".
        string boostType = "NULL";
        if (GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost != null)
        {
            boostType = GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost.BoostStringID;
        }
        boostType = boostType + "_";

        if (GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost != null)
        {
            boostType = boostType + GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost.BoostStringID;
        }
        else
        {
            boostType = boostType + "NULL";
        }
        // Sends four events that are identical except for the quantity. Each pairs a type-code
        // string with a reward earned (silver, gold, XP, then stars) and the player's current
        // total of that quantity.
        AnalyticsEventHandler.FightReward((LeagueMode)GameManager.Instance.CurrentGameMode, GameManager.Instance.CurrentFightMode, GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, boostType, (int)GameManager.Instance.ScoreMgr.FightTimeElapsed, GameManager.Instance.ScoreMgr.IsWin ? "Won" : "Lost", "1", "" + m_gameMgr.ScoreMgr.TotalRewardAllChallengesIncluded.CurrencyReward.SilverCoins, "" + GameManager.Instance.PlayerProfile.Currency.SilverCoins);
        AnalyticsEventHandler.FightReward((LeagueMode)GameManager.Instance.CurrentGameMode, GameManager.Instance.CurrentFightMode, GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, boostType, (int)GameManager.Instance.ScoreMgr.FightTimeElapsed, GameManager.Instance.ScoreMgr.IsWin ? "Won" : "Lost", "3", "" + m_gameMgr.ScoreMgr.TotalRewardAllChallengesIncluded.CurrencyReward.GoldCoins, "" + GameManager.Instance.PlayerProfile.Currency.GoldCoins);
        AnalyticsEventHandler.FightReward((LeagueMode)GameManager.Instance.CurrentGameMode, GameManager.Instance.CurrentFightMode, GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, boostType, (int)GameManager.Instance.ScoreMgr.FightTimeElapsed, GameManager.Instance.ScoreMgr.IsWin ? "Won" : "Lost", "2", "" + m_gameMgr.ScoreMgr.TotalRewardAllChallengesIncluded.XpReward, "" + GameManager.Instance.PlayerProfile.XpInfo.XP);
        AnalyticsEventHandler.FightReward((LeagueMode)GameManager.Instance.CurrentGameMode, GameManager.Instance.CurrentFightMode, GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, boostType, (int)GameManager.Instance.ScoreMgr.FightTimeElapsed, GameManager.Instance.ScoreMgr.IsWin ? "Won" : "Lost", "4", "" + GameManager.Instance.CurrentFightMode.StarsWon, "" + GameManager.Instance.PlayerProfile.StarsCollected);

        // A "NULL" ObjectiveKeys string means the fight has no objectives, and both counts stay 0.
        // Appeared counts objectives with a value above zero in ObjCollection. Completed counts
        // objectives achieved in this attempt.
        int objectivesCompleted = 0;
        int objectivesAppeared = 0;
        if (GameManager.Instance.CurrentFightMode.ObjectiveKeys != "NULL")
        {
            foreach (KeyValuePair<string, int> keyPair in GameManager.Instance.CurrentFightMode.ObjCollection)
            {
                if (keyPair.Value > 0)
                {
                    objectivesAppeared++;
                }
                // The dictionary indexer throws if an objective key in ObjCollection has no entry
                // in the objective manager's collection.
                if (GameManager.Instance.SecObjMgr.CollectionCurrentFightSecObj[keyPair.Key].IsConditionAchievedThisAttempt)
                {
                    objectivesCompleted++;
                }
            }
        }
        AnalyticsEventHandler.FightChallenges(GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, objectivesCompleted.ToString(), objectivesAppeared.ToString(), GameManager.Instance.ScoreMgr.IsWin ? "Won" : "Lost");
        
    }

	/// <summary>
	/// Fills every part of the screen from the current fight state and, when asked, starts the
	/// animations. Call order matters: m_gameMgr is assigned before OnInit reads it, and the two
	/// arrays are allocated before SetFightWinLose and PopulateMyChallenges write to them.
	/// </summary>
	public void SetResultScreen(bool a_isToPlayAnimation)
	{
        m_isAnimationsOver = false;
		m_gameMgr = GameManager.Instance;
		m_silverRewardGiven = 0;
        m_goldRewardGiven = 0;

        OnInit();

        SetFightResultScreen();


		// Fresh arrays on every call, so flags and rewards from a previous result never carry
		// over.
		m_animsToPlay = new bool[m_challengeBarHandler.Length];
		m_challengesReward = new int[m_challengeBarHandler.Length];
		for(int i = 0; i < m_animsToPlay.Length; i++)
		{
			m_animsToPlay[i] = false;
			m_challengesReward[i] = 0;
		}

		SetWinLose();
		SetFightStarsAchievedInPrevAttempt();
		SetFightTime();
		SetFightWinLose();		
		PopulateMyChallenges();
		SetSunshine();
		SetBonusScore();
        SetRewardGOVisibility();
		
		// Asks the grid to lay out its children again on its next update, since the setters above
		// may have hidden some children.
		m_totalGrid.repositionNow = true;

		// Totals are filled now for a loss or a repeat win (FightWins above 1). On a first win
		// they are filled later by OnWinBonusAnimationDone, or by the tutorial branch of
		// PlayResultTotalScoreComingAnim.
		if(!m_gameMgr.ScoreMgr.IsWin || (m_gameMgr.ScoreMgr.IsWin && m_gameMgr.CurrentFightMode.FightWins > 1))
		{
			SetTotalScore();
		}
		
		// Without animation the XP labels stay unset, and the rest of the chain, including
		// CallBackOnResultAnimDone, never runs.
		if(a_isToPlayAnimation)
		{
			SetXP();
            StartResultANIM();
		}
	}

    /// <summary>
    /// Shows exactly one of the tutorial, wrangler or challenges panels. The bonus-score panel is
    /// on for every fight except the tutorial.
    /// </summary>
    void SetFightResultScreen ()
    {
        m_tutorialGo.SetActive(false);
        m_challengesGo.SetActive(false);
        m_wranglerGo.SetActive(false);
        m_bonusScoreGo.SetActive(true);
        if (GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            m_tutorialGo.SetActive(true);
            m_bonusScoreGo.SetActive(false);
        }
        else if (GameManager.Instance.CurrentFightMode.FightType == eFightType.WRANGLER_FIGHT)
        {
            m_wranglerGo.SetActive(true);
			// The wrangler panel shows the silver that winning the fight pays, whatever the
			// outcome of this attempt.
			m_wrngReward.text = GameManager.Instance.CurrentFightMode.RewardOnWin.CurrencyReward.SilverCoins.ToString();
        }      
        else
        {
            m_challengesGo.SetActive(true);
        }
    }

    void SetWinLose()
    {
        if (m_gameMgr.ScoreMgr.IsWin)
        {
            m_labVictory.text = ScriptLocalization.Get("KEY_VICTORY");
        }
        else
        {
            m_labVictory.text = ScriptLocalization.Get("KEY_DEFEAT");
        }
    }

    void SetFightTime ()
    {
        m_labFightTime.text = ScriptLocalization.Get("KEY_FIGHT_TIME")+ " " + ((int)GameManager.Instance.ScoreMgr.FightTimeElapsed).ToString() + " " +  ScriptLocalization.Get("KEY_SECONDS");
        m_wranglerFightTime.text = ScriptLocalization.Get("KEY_FIGHT_TIME")+ " " + ((int)GameManager.Instance.ScoreMgr.FightTimeElapsed).ToString() + " " +  ScriptLocalization.Get("KEY_SECONDS");
    }

    /// <summary>
    /// Fills bar slots 1 onward with one secondary objective each, in the objective dictionary's
    /// enumeration order, and hides the slots left over. For example, with 2 objectives and 4 bars,
    /// slots 1 and 2 are filled and slot 3 is hidden. Having more objectives than bars minus one
    /// would index past the array.
    /// </summary>
    void PopulateMyChallenges()
    {
        int index = 0;
        Dictionary<string, int> objkeyCollection = GameManager.Instance.CurrentFightMode.ObjCollection;

        if (GameManager.Instance.SecObjMgr != null)
        {

            Dictionary<string, SecondaryObjective> objCollection = GameManager.Instance.SecObjMgr.CollectionCurrentFightSecObj;
            if (objCollection != null)
            {
                foreach (KeyValuePair<string, SecondaryObjective> obj in objCollection)
                {
                    int playerValue = 0;
                    // TryGetValue leaves playerValue at 0 when the key is missing, so such an
                    // objective is shown as incomplete.
                    objkeyCollection.TryGetValue(obj.Key, out playerValue);
                    if (playerValue > 0)
                    {
                        m_challengeBarHandler[index + 1].SetChallengeCOmpleteBar(m_bonusCurrencyScale, obj.Value, playerValue, m_bulletChallengeCompleteColor, m_tickColor, m_fontChallengeComplete, m_fontSilverCurrency, m_fontGoldCurrency);
                        
                        // Only a first-time completion gets the default background, the animation
                        // flag and its silver reward. A completion from an earlier attempt gets
                        // the completed background and a reward of 0.
                        if (IsObjectiveCompletedFirstTimeInThisAttempt(obj.Key))
                        {
							m_challengeBarHandler[index + 1].SetChallengeCompleteAttemptStatus( m_defaultBgColor, true, true );
							m_animsToPlay[index + 1] = true;
							m_challengesReward[index] = (int)obj.Value.SecObjRewardEarned.CurrencyReward.SilverCoins;
                        }
                        else
                        {
							m_challengeBarHandler[index + 1].SetChallengeCompleteAttemptStatus( m_challngeCompleteBgColor, true, false );
							m_challengesReward[index] = 0;
                        }
                    }
                    else
                    {
                        m_challengeBarHandler[index + 1].SetChallengeInCompleteBar(m_bonusCurrencyScale, obj.Value, m_bulletChallangeUncompleteColor, m_fontChallengeUnComplete, m_fontSilverCurrency, m_fontGoldCurrency);
						m_challengeBarHandler[index + 1].SetChallengeCompleteAttemptStatus( m_defaultBgColor, false, false );
						m_challengesReward[index] = 0;
                    }

                    index = index + 1;
                }
            }
        }

        // Starts after the last filled slot. With no objective manager or collection, index stays
        // 0, so every bar except the win bar is hidden.
        for (int i = index + 1; i < m_challengeBarHandler.Length; i++)
        {
            m_challengeBarHandler[i].gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Sets up bar slot 0 for the fight itself. A finished fight gets completed styling. If it was
    /// won in an earlier attempt its stars are dimmed; if it was won now, slot 0 is flagged to
    /// animate.
    /// </summary>
    void SetFightWinLose ()
    {
        FightModeBase fightMode = GameManager.Instance.CurrentFightMode;
        
        SetFightReward(fightMode);
        
        if (fightMode.IsFinished)
        {
            m_challengeBarHandler[0].SetWonBar(m_bonusCurrencyScale, fightMode, m_bulletChallengeCompleteColor, m_tickColor, m_fontChallengeComplete, m_fontGoldCurrency, m_fontSilverCurrency, true);
            // A win counts as earlier unless this attempt won and FightWins is at most 1.
            if ( !IsFightWinInThisAttempt() )
			{
				m_challengeBarHandler[0].SetChallengeCompleteAttemptStatus( m_challngeCompleteBgColor, true, false );
				m_challengeBarHandler[0].SetStarsAlpha(m_prevCOmpletedAlpha);
			}
            else
            {
				m_challengeBarHandler[0].SetChallengeCompleteAttemptStatus( m_defaultBgColor, true, true );
				m_animsToPlay[0] = true;
            }
        }
        else
        {
            m_challengeBarHandler[0].SetWonBar(m_bonusCurrencyScale, fightMode, m_bulletChallangeUncompleteColor, m_tickColor, m_fontChallengeUnComplete, m_fontGoldCurrency, m_fontSilverCurrency, true);
			m_challengeBarHandler[0].SetChallengeCompleteAttemptStatus( m_defaultBgColor, false, false );
        }
    }

    /// <summary>
    /// Takes the win reward after a win and the lost bonus after a loss. The amount GetSetCurrency
    /// returns is appended to the localized reward label.
    /// </summary>
    void SetFightReward(FightModeBase a_fightBase)
    {
		int silverReward = 0;
		if(m_gameMgr.ScoreMgr.IsWin)
		{
			silverReward = m_fightReward.GetSetCurrency(m_gameMgr.ScoreMgr.WinReward.CurrencyReward, m_totalCurrencyScale);
		}
		else
		{
			silverReward = m_fightReward.GetSetCurrency(m_gameMgr.ScoreMgr.LostBonus.CurrencyReward, m_totalCurrencyScale);
		}
        m_fightReward.UpdateCurrencyVal(ScriptLocalization.Get("KEY_REWARD") + " " + silverReward);
    }

    /// <summary>
    /// The sunshine root is hidden only when the fight has no sunshine bonus. Otherwise either the
    /// collected or the empty icon shows.
    /// </summary>
    void SetSunshine ()
    {
        FightModeBase fightMode = GameManager.Instance.CurrentFightMode;
        if (fightMode.SunshineBonus > 0)
        {
            if (fightMode.IsSunShineCollected)
            {
                m_sunshineCollected.SetActive(true);
				m_sunshineEmpty.SetActive(false);
            }
            else
            {
                m_sunshineCollected.SetActive(false);
                m_sunshineEmpty.SetActive(true);
            }
        }
        else
        {
            m_sunshineCollected.SetActive(false);
			m_sunshineEmpty.SetActive(false);
            // No other method shown here turns the root back on, so once hidden it stays hidden on
            // later results.
            m_sunshineRootGo.SetActive(false);
        }
    }

	/// <summary>
	/// Labels the time, boost, combo and rip bonus rows and fills each row's currency at the bonus
	/// scale. The matching AnimDone handlers later add these amounts into the silver total.
	/// </summary>
	void SetBonusScore()
    {
        m_labTime.text = ScriptLocalization.Get("KEY_TIME") + ":";
        m_timeReward.GetSetCurrency(m_gameMgr.ScoreMgr.TimeBonus.CurrencyReward, m_bonusCurrencyScale);

        m_labBoost.text = ScriptLocalization.Get("KEY_BOOST") + ":";
        m_boostReward.GetSetCurrency(m_gameMgr.ScoreMgr.BoostBonus.CurrencyReward, m_bonusCurrencyScale);

        m_labCombo.text = ScriptLocalization.Get("KEY_COMBO") + ":";
        m_comboReward.GetSetCurrency(m_gameMgr.ScoreMgr.ComboBonus.CurrencyReward, m_bonusCurrencyScale);

        m_labRip.text = ScriptLocalization.Get("KEY_RIP") + ":";
        m_ripReward.GetSetCurrency(m_gameMgr.ScoreMgr.RIPBonus.CurrencyReward, m_bonusCurrencyScale);
    }

    /// <summary>
    /// Fills the total silver and gold displays and their animated copies at the total scale, from
    /// the win reward or the lost bonus. The returned values seed m_silverRewardGiven and
    /// m_goldRewardGiven. The gold display is hidden whenever WinReward has no gold.
    /// </summary>
    void SetTotalScore()
	{
		if(m_gameMgr.ScoreMgr.IsWin)
		{
			if((int)m_gameMgr.ScoreMgr.WinReward.CurrencyReward.GoldCoins > 0)
			{
				// m_goldRewardGiven keeps its previous value (0 after SetResultScreen) whenever
				// the gold branch is skipped.
				m_goldRewardGiven = m_goldReward.GetSetGoldCurrency(m_gameMgr.ScoreMgr.WinReward.CurrencyReward, m_totalCurrencyScale);
				m_goldRewardAnim.GetSetGoldCurrency(m_gameMgr.ScoreMgr.WinReward.CurrencyReward, m_totalCurrencyScale);
			}
			else
			{
				m_goldReward.gameObject.SetActive(false);
			}
			m_silverRewardGiven = m_silverReward.GetSetSilverCurrency(m_gameMgr.ScoreMgr.WinReward.CurrencyReward, m_totalCurrencyScale);
			m_silverRewardAnim.GetSetSilverCurrency(m_gameMgr.ScoreMgr.WinReward.CurrencyReward, m_totalCurrencyScale);
		}
		else
		{
			if((int)m_gameMgr.ScoreMgr.WinReward.CurrencyReward.GoldCoins > 0)
			{
				m_goldRewardGiven = m_goldReward.GetSetGoldCurrency(m_gameMgr.ScoreMgr.LostBonus.CurrencyReward, m_totalCurrencyScale);
				m_goldRewardAnim.GetSetGoldCurrency(m_gameMgr.ScoreMgr.LostBonus.CurrencyReward, m_totalCurrencyScale);
			}
			else
			{
				m_goldReward.gameObject.SetActive(false);
			}
			m_silverRewardGiven = m_silverReward.GetSetSilverCurrency(m_gameMgr.ScoreMgr.LostBonus.CurrencyReward, m_totalCurrencyScale);
			m_silverRewardAnim.GetSetSilverCurrency(m_gameMgr.ScoreMgr.LostBonus.CurrencyReward, m_totalCurrencyScale);
		}
    }

    /// <summary>
    /// Hides the gold display early whenever WinReward carries no gold, so it is already hidden
    /// before SetTotalScore runs.
    /// </summary>
    void SetRewardGOVisibility()
    {
        if (m_gameMgr.ScoreMgr.IsWin)
        {
            if ((int)m_gameMgr.ScoreMgr.WinReward.CurrencyReward.GoldCoins <= 0)
            {
                m_goldReward.gameObject.SetActive(false);
            }
        }
        else
        {
            if ((int)m_gameMgr.ScoreMgr.WinReward.CurrencyReward.GoldCoins <= 0)
            {
                m_goldReward.gameObject.SetActive(false);
            }
        }
    }
	
	/// <summary>
	/// Both labels show the full XP reward that is still pending.
	/// </summary>
	void SetXP()
	{
		m_labXpReward.text = m_gameMgr.ScoreMgr.TotalRewardAllChallengesIncluded.XpReward.ToString();
		m_labXpRewardAnim.text = m_gameMgr.ScoreMgr.TotalRewardAllChallengesIncluded.XpReward.ToString();
	}

    /// <summary>
    /// Plays every star particle effect, then unsubscribes itself so the finale fires only once per
    /// subscription.
    /// </summary>
    void PlayStarFinale()
    {
        if (m_particleStars == null) return;

        for (int i = 0; i < m_particleStars.Length; i++ )
        {
            m_particleStars[i].Play();
        }
        CallBackOnResultAnimDone -= PlayStarFinale;
    }

	/// <summary>
	/// Shows the stars won before this attempt as lit. For example, with 3 total stars, 5 slots and
	/// 1 earlier star: slots 4 and 3 are hidden, slot 0 is lit and slots 1 and 2 are unlit. The
	/// last loop then re-hides slots 3 and 4.
	/// </summary>
	void SetFightStarsAchievedInPrevAttempt()
	{
		int index = 0;
		int totalStars = GameManager.Instance.CurrentFightMode.TotalStars;
        int starsCollected = GameManager.Instance.CurrentFightMode.GetStarsCollected();
		int prevStarsCollected = GetStarsCollectedInPrevAttempts();

		// Queues the star finale only when this attempt completed the set, that is when all stars
		// are now held but not all were held before.
		if (starsCollected == totalStars && prevStarsCollected != starsCollected)
		{
            CallBackOnResultAnimDone += PlayStarFinale;
		}

		//Deactivate star spaces which are unused because of reward reduction.
		for(int i = m_sprTotalStars.Length - 1; i >= totalStars; i--)
		{
			m_sprTotalStars[i].gameObject.SetActive(false);
		}

		//Light up stars appropriately.
		for(index = 0; index < prevStarsCollected; index++)
		{
			m_sprTotalStars[index].spriteName = SPRITE_FILLED_STAR;
		}
		for(; index < totalStars; index++)
		{
			m_sprTotalStars[index].spriteName = SPRITE_EMPTY_STAR;
		}

		for(; index < m_sprTotalStars.Length; index++)
		{
			m_sprTotalStars[index].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Adds the win bar's StarReward when the fight was won in an earlier attempt, plus the
	/// StarReward of every objective that earned stars and was not completed for the first time in
	/// this attempt. The sum is the first top-star slot that new stars fly to.
	/// </summary>
	int GetStarsCollectedInPrevAttempts()
	{
		int starsCollectedInPrevAttempts = 0;

		if (GameManager.Instance.CurrentFightMode.IsFinished && !IsFightWinInThisAttempt())
        {
            starsCollectedInPrevAttempts = GameManager.Instance.CurrentFightMode.RewardOnWin.StarReward;
        }
        if (GameManager.Instance.CurrentFightMode.ObjectiveKeys != "NULL")
        {
            foreach (KeyValuePair<string, int> keyPair in GameManager.Instance.CurrentFightMode.ObjCollection)
            {
                // The dictionary indexer throws if an objective key in ObjCollection has no entry
                // in the objective manager's collection.
                if (GameManager.Instance.SecObjMgr.CollectionCurrentFightSecObj[keyPair.Key].SecObjRewardEarned.StarReward > 0 && !IsObjectiveCompletedFirstTimeInThisAttempt(keyPair.Key))
                {
					starsCollectedInPrevAttempts = starsCollectedInPrevAttempts + GameManager.Instance.SecObjMgr.CollectionCurrentFightSecObj[keyPair.Key].SecObjRewardEarned.StarReward;
                }
            }
        }
		return starsCollectedInPrevAttempts;
	}

	bool IsObjectiveCompletedInThisAttemp(string a_key)
    {
        if (GameManager.Instance.SecObjMgr.CollectionCurrentFightSecObj[a_key].IsConditionAchievedThisAttempt)
        {
            return true;
        }
        return false;
    }
	/// <summary>
	/// True only when the objective manager flags this objective as achieved for the first time in
	/// this attempt. An unknown key makes the indexer throw.
	/// </summary>
	bool IsObjectiveCompletedFirstTimeInThisAttempt(string a_key)
	{
		if (GameManager.Instance.SecObjMgr.CollectionCurrentFightSecObj[a_key].IsFirstTimeAchievedThisAttempt)
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// Treats a win as new when FightWins is 0 or 1 and this attempt was won, so a later win
    /// (FightWins of 2 or more) counts as a repeat.
    /// </summary>
    bool IsFightWinInThisAttempt()
    {
        if (GameManager.Instance.CurrentFightMode.FightWins <= 1 && GameManager.Instance.ScoreMgr.IsWin)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses silver when it is positive and gold otherwise, multiplied by the fight-win multiplier.
    /// Any fractional part of the product is dropped by the int cast.
    /// </summary>
    int GetCurrencyReward(CurrencyHolder a_currency)
    {
        if ((int)a_currency.SilverCoins > 0)
        {
            return (int)((int)a_currency.SilverCoins * m_gameMgr.GetRewardMultiplier(m_gameMgr.CurrentFightMode.FightWins, true));
        }
        else
        {
            return (int)((int)a_currency.GoldCoins * m_gameMgr.GetRewardMultiplier(m_gameMgr.CurrentFightMode.FightWins, true));

        }
    }

    /// <summary>
    /// Reduces the pending gold still held in the total reward by the given amount, then refreshes
    /// the top bar. Passing the full pending amount brings it to 0.
    /// </summary>
    public void UpdateGoldCurrencyInPlayerProfile(int a_goldCurrency)
    {
		CurrencyHolder currency = GameManager.Instance.ScoreMgr.TotalRewardAllChallengesIncluded.CurrencyReward;
		currency.GoldCoins -= a_goldCurrency;
		((MainMenuUIController)m_stateBase.MenuController).UpdateTopBar();
    }
	
	/// <summary>
	/// Same as the gold version, but it reduces the pending silver.
	/// </summary>
	public void UpdateSilverCurrencyInPlayerProfile(int a_silverCurrency)
    {
		CurrencyHolder currency = GameManager.Instance.ScoreMgr.TotalRewardAllChallengesIncluded.CurrencyReward;
		currency.SilverCoins -= a_silverCurrency;
		((MainMenuUIController)m_stateBase.MenuController).UpdateTopBar();
    }
	
    /// <summary>
    /// Reduces the pending XP. CheckForWranglerLevelAndSendCallbak treats a pending XP of 0 as the
    /// sign that XP has been credited.
    /// </summary>
    public void UpdateXPInPlayerProfile(int a_xp)
    {
		GameManager.Instance.ScoreMgr.TotalRewardAllChallengesIncluded.XpReward -= (a_xp);
		((MainMenuUIController)m_stateBase.MenuController).UpdateTopBar();
    }
	
	/// <summary>
	/// Passes the whole pending silver, which drains it to 0, then refreshes the top bar a second
	/// time.
	/// </summary>
	public void AddSilverCoinsToPlayerData()
    {
		UpdateSilverCurrencyInPlayerProfile( (int)GameManager.Instance.ScoreMgr.TotalRewardAllChallengesIncluded.CurrencyReward.SilverCoins );
		((MainMenuUIController)m_stateBase.MenuController).UpdateTopBar();
    }
	
	public void AddGoldCoinsToPlayerData()
    {
        UpdateGoldCurrencyInPlayerProfile((int)GameManager.Instance.ScoreMgr.TotalRewardAllChallengesIncluded.CurrencyReward.GoldCoins);
		((MainMenuUIController)m_stateBase.MenuController).UpdateTopBar();
    }

	public void AddXpToPlayerData()
    {
		UpdateXPInPlayerProfile( GameManager.Instance.ScoreMgr.TotalRewardAllChallengesIncluded.XpReward );
		((MainMenuUIController)m_stateBase.MenuController).UpdateTopBar();
    }

    /// <summary>
    /// Sets up the upgrade FTUE when it is active: the FTUE stage, the stored zombie-store FTUE
    /// step, the lab's stats screen and the zombie config the lab should show. When no zombie is
    /// selected, it falls back to a fixed config key.
    /// </summary>
    void OnCallUpgradeFtue()
    {
        if (GameManager.Instance.ISZombieUpGradeFTUE)
        {
            GameManager.Instance.MyFtueManager.CurrentStage = eFtuePhases.FTUE_ZOMBIE_UPGRADE;
            GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieStoreFtueState = ZombieStoreFtueState.ZOMBIE_UPGRADE;
            GameManager.Instance.MenuConfigObj.m_zombieLabState = LabZombieScreenController.eZombieLabStates.StatsScreen;

            

            if (GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig == null)
            {
                GameManager.Instance.MenuConfigObj.m_selectedZombieConfig = GameManager.Instance.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1");
            }
            else
            {
                GameManager.Instance.MenuConfigObj.m_selectedZombieConfig = GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;
            }
        }
    }

    /// <summary>
    /// Clears the result FTUE flags and stops the menu music. After a normal fight it logs won or
    /// lost analytics tagged "Next". After the tutorial it instead advances the FTUE to the zombie
    /// store step.
    /// </summary>
    public void OnNextClicked()
    {
        GameManager.Instance.ISResultFTUE = false;
        GameManager.Instance.MyFtueManager.FtuePrefData.SetGetResultFtue = false;
        ((MainMenuUIController)m_stateBase.MenuController).AudioPlayListController.StopCurrPlayList();
		// The FTUE analytic is sent only once the FTUE has fully completed.
		if(m_gameMgr.CurrentFightMode.FightType != eFightType.TUTORIAL_FIGHT )
		{
			string boostType = "NULL";
			if(m_gameMgr.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost != null)
			{
				boostType = m_gameMgr.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost.BoostStringID;
			}
			boostType = boostType + "_";
			
			if(m_gameMgr.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost != null)
			{
				boostType = boostType + m_gameMgr.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost.BoostStringID;
			}
			else
			{
				boostType = boostType + "NULL";
			}

			if(m_gameMgr.ScoreMgr.IsWin)
			{
				AnalyticsEventHandler.FightWon(m_gameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, boostType,(int)m_gameMgr.ScoreMgr.FightTimeElapsed, "Next");
			}
			else
			{
				AnalyticsEventHandler.FightLost(m_gameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, boostType, (int)m_gameMgr.ScoreMgr.FightTimeElapsed, "Next");
			}

			if (GameManager.Instance.MyFtueManager.CurrentStage == eFtuePhases.FTUE_COMPLET)
			{
				AnalyticsEventHandler.FtueSingle("Fight_Result_Next");
			}
		}
		else
		{
			m_gameMgr.MyFtueManager.CurrentStage = eFtuePhases.FTUE_ZOMBIE_STORE;
			m_gameMgr.MyFtueManager.FtuePrefData.SetGetZombieStoreFtueState = ZombieStoreFtueState.ZOMBIE_STORE;

			Debug.Log("---------------is tutorial mode--------------------");
		}
        // Last, so the lab opens on the tutorial's stage and store step set above.
        MoveToState(eMenuStates.LAB);
    }

    /// <summary>
    /// Requests the pre-fight state before sending analytics tagged "Rematch". Non-wrangler fights
    /// then have their secondary objectives initialized again for the next attempt.
    /// </summary>
    public void OnRematchClicked()
    {
        MoveToState(eMenuStates.PRE_FIGHT);
        ((MainMenuUIController)m_stateBase.MenuController).AudioPlayListController.StopCurrPlayList();
		if(m_gameMgr.CurrentFightMode.FightType != eFightType.TUTORIAL_FIGHT )
		{
			string boostType = "NULL";
			if(m_gameMgr.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost != null)
			{
				boostType = m_gameMgr.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost.BoostStringID;
			}
			boostType = boostType + "_";
			
			if(m_gameMgr.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost != null)
			{
				boostType = boostType + m_gameMgr.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost.BoostStringID;
			}
			else
			{
				boostType = boostType + "NULL";
			}

			if(m_gameMgr.ScoreMgr.IsWin)
			{
				AnalyticsEventHandler.FightWon(m_gameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, boostType,(int)m_gameMgr.ScoreMgr.FightTimeElapsed, "Rematch");
			}
			else
			{
				AnalyticsEventHandler.FightLost(m_gameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, boostType, (int)m_gameMgr.ScoreMgr.FightTimeElapsed, "Rematch");
			}
		}
        // Re-init objectives for the fight only if it is not wrangler fight
        if (GameManager.Instance.CurrentFightMode.FightType != eFightType.WRANGLER_FIGHT)
        {
            GameManager.Instance.InitializeSecondaryObjectivesForFight();
        }

    }

    /// <summary>
    /// Looks for a store suggestion only when no zombie FTUE is active. With no suggestion it
    /// switches state straight away. For the lab it shows the suggestion popup, which receives the
    /// target state. For pre-fight it switches state and ignores the suggestion.
    /// </summary>
    void MoveToState(eMenuStates a_menuState)
    {
        SuggestionInfo sugInfo = null;

        if (!(m_gameMgr.ISZombieStoreFTUE || m_gameMgr.ISZombieUpGradeFTUE || m_gameMgr.ISZombieWeaponFTUE || m_gameMgr.ISZombieArmorFTUE))
        {
            Debug.Log("Generating Suggestion");
            sugInfo = m_gameMgr.SuggSysMgr.GetFirstMatchingSuggestion();
        }
        else
        {
            Debug.Log("FTUE not completed --- no suggestions");
            sugInfo = null;
        }

        if (sugInfo == null)
        {
            ((MainMenuUIController)((ResultState)m_stateBase).MenuController).StateMachine.ChangeState((int)a_menuState);
        }
        else if (a_menuState == eMenuStates.LAB)
        {
            SuggestionPopupController popup = (SuggestionPopupController)((MainMenuUIController)((ResultState)m_stateBase).MenuController).PopupManager.CreatePop("StoreSuggestionsPopup", ePopupType.BYUSER, true);
            popup.SetPopup((MainMenuUIController)((ResultState)m_stateBase).MenuController, sugInfo, a_menuState);
        }
        else if (a_menuState == eMenuStates.PRE_FIGHT)
        {
            ((MainMenuUIController)((ResultState)m_stateBase).MenuController).StateMachine.ChangeState((int)a_menuState);
        }
    }

    /// <summary>
    /// Grind, wrangler and tutorial fights award no stars, so every top star slot and every bar's
    /// stars are hidden before the animations start.
    /// </summary>
    void DisableStarsBeforeAnimForGrindFight()
    {
        if (m_gameMgr.CurrentFightMode.FightType == eFightType.GRIND_FIGHT || m_gameMgr.CurrentFightMode.FightType == eFightType.WRANGLER_FIGHT || m_gameMgr.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            //Deactivate star spaces
            for (int i = 0; i < m_sprTotalStars.Length; i++)
            {
                m_sprTotalStars[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < m_challengeBarHandler.Length; i++)
            {
                m_challengeBarHandler[i].DisableBothStar();
            }
        }
    }

	/// <summary>
	/// Resets every animation to its start and sets its visibility, points the coin and XP tweens
	/// at the top bar, then starts the chain 0.1 seconds later through Unity's name-based Invoke.
	/// Renaming Play would break that call without any compile error.
	/// </summary>
	public void StartResultANIM()
	{
        DisableStarsBeforeAnimForGrindFight();
        // Bars not flagged for animation lose their box collider. The loop runs over
        // m_animsToPlay, so m_challengeBarAnim needs at least that many entries.
        for (int i = 0; i < m_animsToPlay.Length; i++)
        {
            m_challengeBarAnim[i].Reset();
            m_challengeBarAnim[i].SetAnimationVisibility();
            //Boxcollider deactivate for crossed challenges.
            if (!m_animsToPlay[i])
            {
                m_challengeBarAnim[i].RemoveBoxCollider();
            }
        }
		//Victory/Defeat
        m_resultTopVictoryAnim.Reset();
		m_resultTopVictoryAnim.SetAnimationVisibility();
		
		//Rearrange challenge bar.
        m_resultItemBarcomingAnim.Reset();
		m_resultItemBarcomingAnim.SetAnimationVisibility();

		//Victory/defeat star moving to top.
        m_resultTopStarAnim.Reset();
		m_resultTopStarAnim.SetAnimationVisibility();

		//Coin point coming on each challenge.
		m_resultChallengeBarCurrencyAnim.Reset();
        m_resultChallengeBarCurrencyAnim.SetAnimationVisibility();

        m_resultBonusScoreAnim.Reset();
        m_resultBonusScoreAnim.SetAnimationVisibility();
		
		//Total reward comes on screen.
        m_resultTotalRewardcomingAnim.Reset();
		m_resultTotalRewardcomingAnim.SetAnimationVisibility();
		
		m_tutorialAnim.Reset();
		m_tutorialAnim.SetAnimationVisibility();
		
		m_wranglerAnimDefeatPart.Reset();
		m_wranglerAnimDefeatPart.SetAnimationVisibility();

        m_currencyMovingToTopBar.Reset();
		m_currencyMovingToTopBar.SetAnimationVisibility();
        // Tween slots 0, 1 and 2 of the top-bar animation fly to the silver button, the gold
        // button and the player profile, in that order.
        SetTransform(0, ((MainMenuUIController)m_stateBase.MenuController).TopBarController.SilverBtnTransform);
        SetTransform(1, ((MainMenuUIController)m_stateBase.MenuController).TopBarController.GoldBtnTransform);

        SetTransform(2, ((MainMenuUIController)m_stateBase.MenuController).TopBarController.m_playerProfileTransform);

        // Rematch is hidden while the FTUE is still in progress, and after a wrangler fight that
        // was won.
        if (GameManager.Instance.MyFtueManager.CurrentStage != eFtuePhases.FTUE_COMPLET || ((GameManager.Instance.CurrentFightMode.FightType == eFightType.WRANGLER_FIGHT) && (GameManager.Instance.ScoreMgr.IsWin)))
        {
            //disable rematch btn after wrangler fight win.
            m_rematchBtnRoot.SetActive(false);
        }

        //Bottom buttons coming at last.
        m_bottonBtnsComingAnim.Reset();
        m_bottonBtnsComingAnim.SetAnimationVisibility();
		Invoke("Play", 0.1f);
	}

    /// <summary>
    /// An index past the tween list is ignored. The null check covers an entry whose tweener is
    /// missing.
    /// </summary>
    void SetTransform(int a_index, Transform a_transform)
    {
        if (a_index < m_currencyMovingToTopBar.TweenAnimList.Count)
        {
            TweenTransform tweenTrans = (TweenTransform)m_currencyMovingToTopBar.TweenAnimList[a_index].Tweener;
            if (tweenTrans != null)
            {
                tweenTrans.to = a_transform;
            }
        }
    }

	/// <summary>
	/// First link of the chain: the victory/defeat header plays, then hands over to
	/// OnVictoryFirstPartDone.
	/// </summary>
	void Play()
	{
        m_resultTopVictoryAnim.CallBackOnDone = OnVictoryFirstPartDone;
        m_resultTopVictoryAnim.PlayAnimation();
	}

    /// <summary>
    /// Branches by fight type. Tutorial and wrangler fights go to their own panels, and grind
    /// fights skip the top-star animation. In all three the top-star box collider is removed. Other
    /// fights play the top-star animation before the bars come in.
    /// </summary>
    void OnVictoryFirstPartDone()
    {
	
        if (GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
			m_resultTopStarAnim.RemoveBoxCollider();
            PlayTutorialAnim();
			return;
        }
        else if (GameManager.Instance.CurrentFightMode.FightType == eFightType.WRANGLER_FIGHT)
        {
			m_resultTopStarAnim.RemoveBoxCollider();
            PlayWranglerAnim();
			return;
        }   
		else if(GameManager.Instance.CurrentFightMode.FightType == eFightType.GRIND_FIGHT)
		{
			m_resultTopStarAnim.RemoveBoxCollider();
            OnResultTopStarAnimDone();
			return;
		}
		m_resultTopStarAnim.CallBackOnDone = OnResultTopStarAnimDone;
        m_resultTopStarAnim.PlayAnimation();
    }

    /// <summary>
    /// Brings the challenge bars in, then starts the per-bar animations through
    /// OnResultFirstPartDone.
    /// </summary>
    void OnResultTopStarAnimDone()
	{
        m_resultItemBarcomingAnim.CallBackOnDone = OnResultFirstPartDone;
        m_resultItemBarcomingAnim.PlayAnimation();
	}


    /// <summary>
    /// Starts the first flagged bar. If it is also the last flagged bar, its callback goes straight
    /// on to the star flight (or to the totals for grind fights); otherwise it goes to
    /// OnChallengeBarAnimDone. With no flagged bar, the totals animation starts at once.
    /// </summary>
    public void OnResultFirstPartDone()
	{
        for(int i = 0; i < m_animsToPlay.Length; i++)
        {
            if(m_animsToPlay[i])
            {
                m_currentAnimPlaying = i;
                if (IsLastPlayChallengeBarAnim())
                {
                    if (GameManager.Instance.CurrentFightMode.FightType == eFightType.GRIND_FIGHT)
                    {//Grind fight has no star movement on Victory/Defeat star, go directly with currency whiz.
                        m_challengeBarAnim[i].CallBackOnDone = PlayResultTotalScoreComingAnim;
                    }
                    else
                    {
                        m_challengeBarAnim[i].CallBackOnDone = StarMovingToTopVictoryStars;
                    }
                }
                else
                {
                    m_challengeBarAnim[i].CallBackOnDone = OnChallengeBarAnimDone;
                }
                m_challengeBarAnim[i].PlayAnimation();
				return;
            }
        }
        PlayResultTotalScoreComingAnim();
	}
	
    /// <summary>
    /// Picks the next flagged bar after m_currentAnimPlaying and wires its callback the same way
    /// OnResultFirstPartDone does. Only the last flagged bar leaves the bar sequence, so the chain
    /// continues only through that bar's callback.
    /// </summary>
    public void OnChallengeBarAnimDone()
    {
        for (int i = m_currentAnimPlaying + 1; i < m_animsToPlay.Length; i++)
        {
            if (m_animsToPlay[i])
            {
                m_currentAnimPlaying = i;
                if (IsLastPlayChallengeBarAnim())
                {
                    if (GameManager.Instance.CurrentFightMode.FightType == eFightType.GRIND_FIGHT)
                    {//Grind fight has no star movement on Victory/Defeat star, go directly with currency whiz.
                        m_challengeBarAnim[i].CallBackOnDone = PlayResultTotalScoreComingAnim;
                    }
                    else
                    {
                        m_challengeBarAnim[i].CallBackOnDone = StarMovingToTopVictoryStars;
                    }
                }
                else
                {
                    m_challengeBarAnim[i].CallBackOnDone = OnChallengeBarAnimDone;
                }
                m_challengeBarAnim[i].PlayAnimation();
                return;
            }
        }
    }

    /// <summary>
    /// Lights the stars on the newly completed bars. It then removes the star tweens of bars that
    /// were not flagged and flies the remaining tweens, one after another, to the top slots that
    /// follow the stars won earlier.
    /// </summary>
    void StarMovingToTopVictoryStars()
    {
		Debug.Log("In transform ANim...");
        int prevStarCollected = GetStarsCollectedInPrevAttempts();
		//Enable the currently completed challenges' stars.
		for(int i = m_animsToPlay.Length - 1; i >= 0; i--)
		{
			if(m_animsToPlay[i])
			{
                // Every star on a newly completed bar is set to achieved and brought to the front
                // before the flight starts.
                for (int k = 0; k < m_challengeBarHandler[i].m_challengeBarStar.Length; k++)
                {
                    m_challengeBarHandler[i].m_challengeBarStar[k].SetBothStarsAchieved();
                    m_challengeBarHandler[i].m_challengeBarStar[k].BringNormalStarFront();
                }
			}
		}
		
		// Runs from the last slot down so removals do not shift the indices still to be checked.
		// An unflagged slot i removes tween i+1, and slot 0 also removes tween 0. For example,
		// with flags {false,true,false,true}, tweens 3, 1 and 0 are removed in that order.
		for(int i = m_animsToPlay.Length - 1; i >= 0; i--)
		{
			if(m_animsToPlay[i] == false)
			{
                //Victory star gameobject removal from array.
				m_starMovingToTopAnim.TweenAnimList.RemoveAt(i + 1);
				// when first challenge is not to be played then remove the first elmenet from bottom also
				if(i == 0)
				{
					m_starMovingToTopAnim.TweenAnimList.RemoveAt(i);
				}
			}
		}

        // The list has just changed, so the animation is reset before the tweens are read.
        m_starMovingToTopAnim.Reset();

		//Set destination transform
		m_indexUnlockedStars = new List<int>();
		for (int i = 0; i < m_starMovingToTopAnim.TweenAnimList.Count; i++)
		{
			// The i-th remaining tween starts after i star delays and lands on top slot
			// prevStarCollected+i. For example, with 1 earlier star and two tweens: slots 1 and 2,
			// starting at 0 and 0.3 seconds.
			TweenTransform tweenTransf = (TweenTransform)m_starMovingToTopAnim.TweenAnimList[i].Tweener;
			//Set delay according to index.
			m_starMovingToTopAnim.TweenAnimList[i].AnimStartTime = m_timeDiffBetweenStarsTraversal * i;
			if (tweenTransf != null)
			{
				tweenTransf.to = m_sprTotalStars[prevStarCollected + i].gameObject.transform;
				m_indexUnlockedStars.Add (prevStarCollected + i);
				// A landed tween triggers the particle effect of its slot. The effects are added
				// to the tween's finish event, so each replay of the same tweener adds another
				// one.
				if(m_particleStars[prevStarCollected + i] != null)
					tweenTransf.onFinished.Add(new EventDelegate(new EventDelegate.Callback(m_particleStars[prevStarCollected + i].Play)));
			}
		}
		
		//Set total animation time.
		m_starMovingToTopAnim.TotalTimeInSeconds = m_starMovingToTopAnim.TweenAnimList.Count * m_timeDiffBetweenStarsTraversal;

        // Total time is the tween count times the star delay, for example 0.6 seconds for two
        // tweens. When it ends, the totals animation starts.
        m_starMovingToTopAnim.CallBackOnDone = PlayResultTotalScoreComingAnim;
        m_starMovingToTopAnim.Reset();
        m_starMovingToTopAnim.PlayAnimation();
    }

	/// <summary>
	/// Drops the coin tween of every challenge bar that is not flagged, then staggers the rest and
	/// sets the total time. Tween i is checked against m_animsToPlay[i], so the tween list can be
	/// no longer than that array.
	/// </summary>
	void SetCurrenctAnim()
	{
		bool atleastOnePlayChall = false;
		//Remove unnecessary animations for challenges which are crossed in this attemp/previous attempts.

		for(int i = m_resultChallengeBarCurrencyAnim.TweenAnimList.Count - 1; i >= 0; i--)
		{
			// Runs backward so that removing an entry does not shift the entries still to be
			// checked.
			if(m_animsToPlay[i] == false)
			{
                m_resultChallengeBarCurrencyAnim.TweenAnimList.RemoveAt(i);
			}
		}


		//Set delay for Currency fly animation of consecutive to-be played challenges.
		for(int i = 0; i < m_resultChallengeBarCurrencyAnim.TweenAnimList.Count; i++)
		{
			// Any remaining tween means at least one coin animation will play. With none left, the
			// total time is left unchanged.
			atleastOnePlayChall = true;
            m_resultChallengeBarCurrencyAnim.TweenAnimList[i].AnimStartTime = i * m_timeDiffBetweenCurrencyTraversal;
		}

		//Set Total Time.
		if (atleastOnePlayChall)
		{
            // The total is count times the coin delay plus the first tween's duration. For
            // example, three tweens at 0.1 seconds with a 0.5-second tween give 0.8 seconds.
            m_resultChallengeBarCurrencyAnim.TotalTimeInSeconds = m_resultChallengeBarCurrencyAnim.TweenAnimList.Count * m_timeDiffBetweenCurrencyTraversal + m_resultChallengeBarCurrencyAnim.TweenAnimList[0].Tweener.duration;
		}
	}
	
	/// <summary>
	/// After the tutorial panel animation, the chain goes on to the totals.
	/// </summary>
	void PlayTutorialAnim()
	{
        m_tutorialAnim.PlayAnimation();
        m_tutorialAnim.CallBackOnDone = PlayResultTotalScoreComingAnim;
		
	}
	
	/// <summary>
	/// Replays the wrangler panel animation from its start, then goes on to the totals.
	/// </summary>
	void PlayWranglerAnim()
	{
        m_wranglerAnimDefeatPart.Reset();
		m_wranglerAnimDefeatPart.SetAnimationVisibility();
        m_wranglerAnimDefeatPart.PlayAnimation();
        m_wranglerAnimDefeatPart.CallBackOnDone = PlayResultTotalScoreComingAnim;
		
		
	}

    /// <summary>
    /// Shows the wrangler level-completed label and plays the win part. Silver crediting continues
    /// with the bonus animation.
    /// </summary>
    void PlayWranglerWinAnimation()
    {
        m_totalGrid.Reposition();
		m_labWrngLvlCompleted.SetActive(true);
		m_wranglerAnimWInPart.CallBackOnDone = PlayBonusCurrencyCreditingAnim;
        m_wranglerAnimWInPart.Reset();
		m_wranglerAnimWInPart.SetAnimationVisibility();
		m_wranglerAnimWInPart.PlayAnimation();
    }

	/// <summary>
	/// Chooses what follows the totals animation. Wrangler fights skip the challenge coins, and a
	/// finished wrangler fight plays the win part first. Tutorial fights fill the totals now and go
	/// straight to the top-bar flight. Other fights play the challenge coins next.
	/// </summary>
	public void PlayResultTotalScoreComingAnim()
	{
        if (m_gameMgr.CurrentFightMode.FightType == eFightType.WRANGLER_FIGHT)
        {
            if (m_gameMgr.CurrentFightMode.IsFinished)
            {
                m_resultTotalRewardcomingAnim.CallBackOnDone = PlayWranglerWinAnimation;
            }
            else
            {
                m_resultTotalRewardcomingAnim.CallBackOnDone = PlayBonusCurrencyCreditingAnim;
            }
        }
        else if (m_gameMgr.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            // The tutorial never reaches OnWinBonusAnimationDone, so the totals are filled here.
            // The amounts shown are then taken off the pending reward before the flight to the top
            // bar.
            SetTotalScore();
            UpdateSilverCurrencyInPlayerProfile(m_silverRewardGiven);
            UpdateGoldCurrencyInPlayerProfile(m_goldRewardGiven);
			m_resultTotalRewardcomingAnim.CallBackOnDone = PlayCurrencyCreditingAtTopBarAnim;
        }
        else
        {
            m_resultTotalRewardcomingAnim.CallBackOnDone = PlayChallengesCurrencyCreditingAnim;
        }
        m_resultTotalRewardcomingAnim.PlayAnimation();
	}

    /// <summary>
    /// The grid is laid out again before the coin flights start, and the coin tweens are pruned to
    /// the newly completed bars.
    /// </summary>
    void PlayChallengesCurrencyCreditingAnim()
    {
		//Reposition grid after result scores title(bonus+challenges) comes on.
		m_totalGrid.Reposition();
		
		//Set challenge whiz animation values.
		SetCurrenctAnim();
		
        m_resultChallengeBarCurrencyAnim.CallBackOnDone = PlayBonusCurrencyCreditingAnim;
        m_resultChallengeBarCurrencyAnim.PlayAnimation();
    }

	/// <summary>
	/// Puts the challenge-coin animation back to its start state with its box collider removed,
	/// then plays the bonus rows. When they finish, the currency flies to the top bar.
	/// </summary>
	void PlayBonusCurrencyCreditingAnim()
	{
        Debug.Log("Bonus animation..");
		m_resultChallengeBarCurrencyAnim.Reset();
		m_resultChallengeBarCurrencyAnim.RemoveBoxCollider();
		m_resultChallengeBarCurrencyAnim.SetAnimationVisibility();
		//Reposition grid after result scores title(bonus+challenges) comes on.
		m_totalGrid.Reposition();
		m_resultBonusScoreAnim.CallBackOnDone = PlayCurrencyCreditingAtTopBarAnim;
        m_resultBonusScoreAnim.PlayAnimation();
	}

    /// <summary>
    /// When the currency flight ends, the bottom buttons come in.
    /// </summary>
    void PlayCurrencyCreditingAtTopBarAnim()
    {
		//Reposition grid after result scores title(bonus) comes on.
		m_totalGrid.Reposition();
		
        m_currencyMovingToTopBar.CallBackOnDone = PlayBottomBtnsComingANim;
        m_currencyMovingToTopBar.PlayAnimation();		
    }
	/// <summary>
	/// The top-bar flight is reset and its collider removed before the buttons animate. The
	/// OnResultAnimationsOver step follows.
	/// </summary>
	void PlayBottomBtnsComingANim()
    {
		m_currencyMovingToTopBar.Reset();
		m_currencyMovingToTopBar.SetAnimationVisibility();
		m_currencyMovingToTopBar.RemoveBoxCollider();
		m_bottonBtnsComingAnim.CallBackOnDone = OnResultAnimationsOver;
		m_bottonBtnsComingAnim.PlayAnimation();
    }

    /// <summary>
    /// A pending XP of 0 together with a wrangler level-up means the level-up popup is due. Next
    /// and Rematch are then disabled, and the check runs after m_wranglerLvlPopupDelay; otherwise
    /// it runs at once.
    /// </summary>
    void OnResultAnimationsOver()
    {
        if (GameManager.Instance.ScoreMgr.TotalRewardAllChallengesIncluded.XpReward == 0 && GameManager.Instance.PlayerProfile.WranglerInfo.IsWranglerLevelUp)
        {
            //If wrangler level is up then disable btn before lvl up popups     
            DisableBtn(m_nextBtn);
            DisableBtn(m_rematchBtn);

            // Name-based Invoke, so renaming the target method breaks this call without any
            // compile error.
            Invoke("CheckForWranglerLevelAndSendCallbak", m_wranglerLvlPopupDelay);
        }
        else
        {
            CheckForWranglerLevelAndSendCallbak();
        }
    }

    /// <summary>
    /// Marks the animations as over and shows the wrangler level-up when one is due, clearing its
    /// flag so it shows only once. It then fires CallBackOnResultAnimDone and re-enables the
    /// buttons, which may also show an FTUE message.
    /// </summary>
    void CheckForWranglerLevelAndSendCallbak()
    {
        m_isAnimationsOver = true;
        
        //Check for xp == 0 to make sure user leveled up(wrangler since wrangler lvl up can happen only after xpReward becomes 0 somewhere)
        if (GameManager.Instance.ScoreMgr.TotalRewardAllChallengesIncluded.XpReward == 0 && GameManager.Instance.PlayerProfile.WranglerInfo.IsWranglerLevelUp)
        {//Wrangler level up animation and reward popup check.
			((MainMenuUIController)m_stateBase.MenuController).OnWranglerLevelUp();
			GameManager.Instance.PlayerProfile.WranglerInfo.IsWranglerLevelUp = false;
			((MainMenuUIController)m_stateBase.MenuController).UpdateTopBar();
        }

        // The callback may include PlayStarFinale, which unsubscribes itself while it runs.
        if (CallBackOnResultAnimDone != null)
        {
            CallBackOnResultAnimDone();
        }
        // Re-enables the buttons even when they were never disabled. Enabling Rematch also
        // triggers OnEnabledFtue.
        EnableBtn(m_nextBtn);
        EnableBtn(m_rematchBtn);
    }

	#region CurrencyAnimationDone.
	/// <summary>
	/// Animation event: once the gold has visibly reached the top bar, the pending gold is drained
	/// to 0.
	/// </summary>
	public void OnGoldCurrencyMovedToTopBar()
    {
		//Add gold currency to the player profile after while visual is conveyed using anmations.
        UpdateGoldCurrencyInPlayerProfile((int)m_gameMgr.ScoreMgr.TotalRewardAllChallengesIncluded.CurrencyReward.GoldCoins);
    }
	
	/// <summary>
	/// Animation event that drains the pending XP to 0. That zero is what the wrangler level-up
	/// check depends on.
	/// </summary>
	public void OnXPMovedToTopBar()
    {
		//Add xp to the player profile after while visual is conveyed using animations.
		UpdateXPInPlayerProfile(  m_gameMgr.ScoreMgr.TotalRewardAllChallengesIncluded.XpReward);
    }
	
	/// <summary>
	/// Animation event that drains the pending silver to 0 once it has visibly reached the top bar.
	/// </summary>
	public void OnSilverCurrencyMovedToTopBar()
    {
		//Add silver currency to the player profile after while visual is conveyed using animations.
        UpdateSilverCurrencyInPlayerProfile((int)m_gameMgr.ScoreMgr.TotalRewardAllChallengesIncluded.CurrencyReward.SilverCoins);
    }

    /// <summary>
    /// Animation event that fills the totals after the win bonus has shown. On a first win,
    /// SetResultScreen does not fill them earlier.
    /// </summary>
    public void OnWinBonusAnimationDone()
    {
        Debug.Log("On WIn Bomus done");
        SetTotalScore();
    }

    /// <summary>
    /// Animation event for the first objective: adds its silver to the running total and updates
    /// both total displays. The second and third handlers below do the same for objectives 1 and 2.
    /// </summary>
    public void OnChallenge1ScoreAnimDone()
    {
        m_silverRewardGiven += m_challengesReward[0];
        m_silverReward.UpdateCurrencyVal(m_silverRewardGiven);
        m_silverRewardAnim.UpdateCurrencyVal(m_silverRewardGiven);
        Debug.Log("On OnChallenge1ScoreAnimDone " + m_silverRewardGiven);

    }
    public void OnChallenge2ScoreAnimDone()
    {
        m_silverRewardGiven += m_challengesReward[1];
        m_silverReward.UpdateCurrencyVal(m_silverRewardGiven);
        m_silverRewardAnim.UpdateCurrencyVal(m_silverRewardGiven);
        Debug.Log("On OnChallenge2ScoreAnimDone " + m_silverRewardGiven);
    }
    public void OnChallenge3ScoreAnimDone()
    {
        m_silverRewardGiven += m_challengesReward[2];
        m_silverReward.UpdateCurrencyVal(m_silverRewardGiven);
        m_silverRewardAnim.UpdateCurrencyVal(m_silverRewardGiven);
        Debug.Log("On OnChallenge3ScoreAnimDone " + m_silverRewardGiven);
    }

    /// <summary>
    /// Adds the time bonus silver, recomputed at the bonus scale, to the running total and
    /// refreshes both displays. The boost, combo and rip handlers below follow the same pattern.
    /// </summary>
    public void OnTimeBonusAnimDone()
    {
        m_silverRewardGiven += (int)m_timeReward.GetSetCurrency(m_gameMgr.ScoreMgr.TimeBonus.CurrencyReward, m_bonusCurrencyScale);
        m_silverReward.UpdateCurrencyVal(m_silverRewardGiven);
        m_silverRewardAnim.UpdateCurrencyVal(m_silverRewardGiven);
    }

    public void OnBoostBonusAnimDone()
    {
        m_silverRewardGiven += (int)m_boostReward.GetSetCurrency(m_gameMgr.ScoreMgr.BoostBonus.CurrencyReward, m_bonusCurrencyScale);
        m_silverReward.UpdateCurrencyVal(m_silverRewardGiven);
        m_silverRewardAnim.UpdateCurrencyVal(m_silverRewardGiven);
    }

    public void OnComboBonusAnimDone()
    {
        m_silverRewardGiven += (int)m_comboReward.GetSetCurrency(m_gameMgr.ScoreMgr.ComboBonus.CurrencyReward, m_bonusCurrencyScale);
        m_silverReward.UpdateCurrencyVal(m_silverRewardGiven);
        m_silverRewardAnim.UpdateCurrencyVal(m_silverRewardGiven);
    }

    public void OnRIPBonusAnimDone()
    {
        m_silverRewardGiven += (int)m_ripReward.GetSetCurrency(m_gameMgr.ScoreMgr.RIPBonus.CurrencyReward, m_bonusCurrencyScale);
        m_silverReward.UpdateCurrencyVal(m_silverRewardGiven);
        m_silverRewardAnim.UpdateCurrencyVal(m_silverRewardGiven);
    }
	#endregion CurrencyAnimationDone.
	
	/// <summary>
	/// True when no slot after m_currentAnimPlaying is flagged, so the current bar is the last one
	/// to animate.
	/// </summary>
	bool IsLastPlayChallengeBarAnim()
	{
		for(int i = m_currentAnimPlaying + 1; i < m_animsToPlay.Length; i++)
		{
			if(m_animsToPlay[i])
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Animation event for wrangler fights: it replaces the running total with the win reward's
	/// silver instead of adding to it. Only the main display is updated, and the reward root is
	/// hidden.
	/// </summary>
	public void OnWranglerCurrencyAnimDone()
	{
		m_silverRewardGiven = (int)m_gameMgr.ScoreMgr.WinReward.CurrencyReward.SilverCoins;
		m_silverReward.UpdateCurrencyVal(m_silverRewardGiven);
		m_wrangRewardRoot.SetActive(false);
	}

    /// <summary>
    /// Switches off the collider of every UIButton on the button's GameObject, so the button stops
    /// receiving clicks. Each component is disabled and re-enabled around the collider change.
    /// </summary>
    void DisableBtn(UIButton a_button)
    {
        UIButton[] buttons = a_button.gameObject.GetComponents<UIButton>();

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].enabled = false;
            buttons[i].collider.enabled = false;
            buttons[i].enabled = true;
        }

    }
    /// <summary>
    /// Restores the colliders of every UIButton on the GameObject in the same way, then checks
    /// whether an FTUE message should appear.
    /// </summary>
    void EnableBtn(UIButton a_button)
    {
        UIButton[] buttons = a_button.gameObject.GetComponents<UIButton>();

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].enabled = false;
            buttons[i].collider.enabled = true;
            buttons[i].enabled = true;

        }

        OnEnabledFtue();
    }

    /// <summary>
    /// Buttons are identified by GameObject name, so the OK, later and store buttons need distinct
    /// names. Each branch removes the listeners it used, so a message's handlers run only once.
    /// </summary>
    void OnOkBUttonClick(GameObject _obj)
    {
        // OK sets up the upgrade FTUE before OnNextClicked, so the lab opens on the upgrade stage.
        if (_obj.name.Equals(m_OkButton.name))
        {
            UIEventListener.Get(m_OkButton).onClick -= OnOkBUttonClick;

            m_upGradeMessage.OnClose();
            // The upgrade tutorial's stage and lab page are set before Next opens the lab.
            OnCallUpgradeFtue();
            OnNextClicked();
        }
        else if (_obj.name.Equals(m_laterButton.name))
        {
            // Later only closes the weapon/armor message and stays on the result screen.
            UIEventListener.Get(m_laterButton).onClick -= OnOkBUttonClick;
            UIEventListener.Get(m_storeButton).onClick -= OnOkBUttonClick;
            m_armorWeaponMessage.OnClose();
        }
        else if (_obj.name.Equals(m_storeButton.name))
        {
            // Store removes all three listeners and moves on through OnNextClicked.
            UIEventListener.Get(m_laterButton).onClick -= OnOkBUttonClick;
            UIEventListener.Get(m_storeButton).onClick -= OnOkBUttonClick;
            UIEventListener.Get(m_OkButton).onClick -= OnOkBUttonClick;
           
            m_upGradeMessage.OnClose();
            OnNextClicked();                        
        }

    }


    /// <summary>
    /// Shows an FTUE message only after a lost non-tutorial fight. The upgrade FTUE needs the
    /// selected zombie to be purchased, so a selected config must exist here. The weapon/armor FTUE
    /// needs its stored flag and an active weapon or armor FTUE.
    /// </summary>
    void OnEnabledFtue()
    {

        if (GameManager.Instance.CurrentFightMode.FightType != eFightType.TUTORIAL_FIGHT && !GameManager.Instance.ScoreMgr.IsWin)
        {
            if (GameManager.Instance.ISZombieUpGradeFTUE)
            {
                if (GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.IsPurchased)
                {
                    UIEventListener.Get(m_OkButton).onClick += OnOkBUttonClick;
                    m_upGradeMessage.SetMessage = ScriptLocalization.Get("UPGRADE_FTUE01");
                    m_upGradeMessage.SetCharacter = "npc1_Lucrezia";
                    m_upGradeMessage.ShowMessage();
                }
                

            }
            else if (GameManager.Instance.MyFtueManager.FtuePrefData.SetGetArmorWeaponPre)
            {
                if (GameManager.Instance.ISZombieWeaponFTUE || GameManager.Instance.ISZombieArmorFTUE)
                {                    
                    UIEventListener.Get(m_storeButton).onClick += OnOkBUttonClick;
                    UIEventListener.Get(m_laterButton).onClick += OnOkBUttonClick;
                    // The localized template receives the localized weapon or armor name through
                    // string.Format, and the icon sprite is set to match.
                    string easyItemFTUE = ScriptLocalization.Get("FTUE_WEAPON_ARMOR_CONTEXT");
                    
                    if (GameManager.Instance.ISZombieWeaponFTUE)
                    {
                        m_ftueIcon.spriteName = "icon_weapon";
                        easyItemFTUE = string.Format(easyItemFTUE, ScriptLocalization.Get("KEY_WEAPON"));
                    }
                    else if (GameManager.Instance.ISZombieArmorFTUE)
                    {
                        m_ftueIcon.spriteName = "icon_armor";
                        easyItemFTUE = string.Format(easyItemFTUE, ScriptLocalization.Get("KEY_ARMOR"));
                    }
                    
                    m_armorWeaponMessage.SetMessage = easyItemFTUE;
                    m_armorWeaponMessage.SetCharacter = "npc1_Lucrezia";

                    m_armorWeaponMessage.ShowMessage();                    
                }
               
            }
            
        }
    }
}
