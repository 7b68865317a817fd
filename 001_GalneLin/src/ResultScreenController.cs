/*
 * Drives the post-fight result screen. It fills the win/loss, secondary-objective and bonus reward
 * rows from the score manager, and counts the XP, gold and silver labels up toward their final
 * totals. It also plays the star animations, shows the selected zombie as a 3D object or through a
 * render texture, and sends fight analytics. Unity runs OnEnable before Start, so when no
 * ResultScreenManager is assigned OnEnable builds one and loads the rows and final totals that
 * Start and Update then use. Update is gated on stages of m_Animation (or m_resultPhase1 during
 * the result tutorial) and ticks one bonus row and one fight row per frame. Several steps run
 * through Invoke by method-name string, so renaming PlayAnimation, Set3DZombie or PlacementCall
 * stops them from being called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;
using GalneLin;

/// <summary>
/// Casts m_stateBase.MenuController to MainMenuUIController for music, top bar and level-up calls,
/// so this screen must run under the main menu controller.
/// </summary>
public class ResultScreenController : UIControllerBase
{
    [SerializeField]
    private GameObject m_menuBtn;
    [SerializeField]
    private GameObject m_rematchBtn;
    /// <summary>
    /// Four bonus rows, indexed in SetRewardBonuses as time, boost, combo and RIP; Update ticks
    /// them in turn.
    /// </summary>
    [SerializeField]
    private ClassFightData[] m_bounsResult;
    /// <summary>
    /// Row 0 holds the win or loss reward and the following rows hold one secondary objective each.
    /// A fight with no objectives needs at least four entries, since rows 1 to 3 are then zeroed;
    /// otherwise it needs one more entry than there are objectives.
    /// </summary>
    [SerializeField]
    private ClassFightData[] m_figthResult;
    [SerializeField]
    private UILabel m_rewardCoin;
    [SerializeField]
    private UILabel m_rewardGold;
    [SerializeField]
    private UILabel m_rewardXp;
    [SerializeField]
    private StarAnimation m_starAnim;
    [SerializeField]
    private StarMove m_starMove;
    [SerializeField]
    private UILabel m_ResultLabel;

    [SerializeField]
    private UILabel m_fightTime;
    [SerializeField]
    private ResultScreenManager m_resultScreenManager;

    [SerializeField]
    public PlayAnimationSet m_Animation;

    [SerializeField]
    private Player3DController m_playerController;
    [SerializeField]
    private GameObject m_3DObject;
    [SerializeField]
    private GameObject m_3DRenderCameraObj;
    [SerializeField]
    private Vector3[] m_playerRotAngle;
    [SerializeField]
    private Vector3[] m_playerPosition;

    [SerializeField]
    private UITexture m_zombieTexture;
    [SerializeField]
    private TextureCreate m_TC;
    /// <summary>
    /// When true, the zombie is shown through m_zombieTexture, which is refreshed each frame from
    /// m_TC. When false, SetCamera shows m_3DObject directly.
    /// </summary>
    [SerializeField]
    private bool m_IsRenderTexture;

    [SerializeField]
    private UIGrid m_CoinGoldGrid;
    [SerializeField]
    private UIGrid m_CoinGoldAnimGrid;

    [SerializeField]
    private GameObject m_CoinObj;
    [SerializeField]
    private GameObject m_GoldObj;
    [SerializeField]
    private GameObject m_CoinAnimObj;
    [SerializeField]
    private GameObject m_GoldAnimObj;

    [SerializeField]
    private ResultSpecialityScreenController m_resultSSC;

    [SerializeField]
    private Result_Phase1 m_resultPhase1;

    private StoreSuggestionSystem m_storeSuggestionSystem;

    private float m_TimerMax = 0.01f;
    /// <summary>
    /// Target texture taken from m_TC.ZombieTexture[0] in OnInit and refilled by
    /// m_TC.GetZombieTexture every frame in Update.
    /// </summary>
    private RenderTexture m_TempTexture;
    /// <summary>
    /// Stars collected this fight, passed to both star animations.
    /// </summary>
    int m_starCollection = 0;

    /// <summary>
    /// Round-robin cursors into m_bounsResult and m_figthResult; Update advances each by one row
    /// per frame and wraps to 0 past the end.
    /// </summary>
    int m_bounsIndex = 0;
    int m_fightIndex = 0;

    float m_timer = 0;
    /// <summary>
    /// Values currently shown in the reward labels; BottomLeftPanelUpdate steps them toward the
    /// m_Final values below. ShowFinalResult fills both sets.
    /// </summary>
    int m_currentRewardXp = 0;
    int m_currentRewardCoin = 0;
    int m_currentRewardGold = 0;

    int m_FinalRewardXp = 0;
    int m_FinalRewardCoin = 0;
    int m_FinalRewardGold = 0;

    /// <summary>
    /// Set once the end-of-count step has scheduled PlacementCall, and cleared in OnEnable, so each
    /// showing schedules it at most once.
    /// </summary>
    bool m_XpIsDone = false;


    private ResultScreenManager ResultUIManager
    {
        get { return m_resultScreenManager; }
    }

    public StarMove MyStarMoveObj { get { return m_starMove; } }
    
    public bool Set3DRootActive {set { m_3DObject.SetActive(value); }}

    public bool Set3DRenderCamera { set { m_3DRenderCameraObj.SetActive(value); } }

    public bool PlayerActive { set { m_playerController.SetVisible = value; }}
    public Player3DController PlayerController { get { return m_playerController; }}

    /// <summary>
    /// Drops the references held by the UI texture and by this controller; m_TC's texture list is
    /// not changed here.
    /// </summary>
    public void DeleteRenderTexture()
    {
        m_zombieTexture.mainTexture = null;
        m_TempTexture = null;
    }
    /// <summary>
    /// OnEnable has already run when this is called, so the manager and the row data built there
    /// are ready for OnInit.
    /// </summary>
    void Start () 
    {
        OnInit();
        OnReset();

        // During the result tutorial OnReset skips the main animation, and m_resultPhase1 is reset
        // instead.
        if (GameManager.Instance.ISResultFTUE)
        {
            m_resultPhase1.OnReset();
        }

        // Relies on m_FinalRewardGold, which ShowFinalResult sets during OnEnable when the manager
        // was created there.
        UpdateGrid();
        // Grind and wrangler fights hide both star widgets; every other fight type shows them.
        if (  m_resultScreenManager.CurrentFightMode.FightType == eFightType.GRIND_FIGHT 
            || m_resultScreenManager.CurrentFightMode.FightType == eFightType.WRANGLER_FIGHT)
        {
            ShowHideVictoryStars(false);
        }
        else
        {
            ShowHideVictoryStars(true);
        }

        m_storeSuggestionSystem = new StoreSuggestionSystem();
    }

    /// <summary>
    /// With no gold earned, hides both gold widgets and repositions both grids so the coin entries
    /// close the gap. With any gold, nothing changes here.
    /// </summary>
    public void UpdateGrid()
    {
        if (m_FinalRewardGold == 0)
        {
            m_GoldObj.SetActive(false);
            m_GoldAnimObj.SetActive(false);

            m_CoinGoldAnimGrid.Reposition();
            m_CoinGoldAnimGrid.repositionNow = true;

            m_CoinGoldGrid.Reposition();
            m_CoinGoldGrid.repositionNow = true;
        }
    }

    /// <summary>
    /// In render-texture mode this does nothing; otherwise it disables the texture and shows the 3D
    /// root.
    /// </summary>
    public void SetCamera()
    {
        if (!m_IsRenderTexture)
        {
            m_zombieTexture.enabled = false;
            m_3DObject.SetActive(true);
        }
    }

    private void OnInit()
    {
        if (m_IsRenderTexture)
        {
            m_TempTexture = m_TC.ZombieTexture[0];
        }
        // Both buttons share OnClicked, which tells them apart by GameObject name.
        UIEventListener.Get( m_menuBtn ).onClick = OnClicked;
        // In the zombie armor tutorial the rematch button is hidden and never gets a click
        // handler.
        if (GameManager.Instance.ISZombieArmorFTUE)
        {
            m_rematchBtn.SetActive(false);
        }
        else
        {
            UIEventListener.Get(m_rematchBtn).onClick = OnClicked;
        }

        if (m_resultScreenManager.ScoreMgr.IsWin)
        {
            m_ResultLabel.text = ScriptLocalization.Get("KEY_VICTORY");
        }
        else
        {
            m_ResultLabel.text = ScriptLocalization.Get("KEY_DEFEAT");
        }
         
        m_starCollection = GameManager.Instance.CurrentFightMode.GetStarsCollected();

        // Elapsed fight time is truncated to whole seconds, so 42.9 shows as 42 followed by the
        // localized seconds word.
        m_fightTime.text =((int)GameManager.Instance.ScoreMgr.FightTimeElapsed).ToString() + " " + ScriptLocalization.Get("KEY_SECONDS"); 
        GameManager.Instance.AchievementMgr.CheckAchievementsForProgression(GameManager.Instance.CurrentGameMode.Key, GameManager.Instance.CurrentGameMode.GetStarsCollected());

        m_starMove.ResultController = this;


        //Analytics
        //Reward_FightReward
        string BoostType = "NULL";
        // BoostType is the normal boost ID and the special boost ID joined by an underscore, with
        // NULL for a missing one, so it reads NULL_NULL when no boost is active. OnClicked builds
        // the same string.
        if (GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost != null)
            BoostType = GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost.BoostStringID;

        BoostType += "_";
        if (GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost != null)
        {
            BoostType += GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost.BoostStringID;
        }
        else
            BoostType += "NULL";

        // The four FightReward events differ only in the code string and in the reward and total
        // pair sent with it. Rewards come from the total that includes fight-end challenges.
        AnalyticsEventHandler.FightReward(GameManager.Instance.CurrentGameMode,
            GameManager.Instance.CurrentFightMode, 
            GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig,
            BoostType, 
            (int)GameManager.Instance.ScoreMgr.FightTimeElapsed,
            GameManager.Instance.ScoreMgr.IsWin ? "Won" : "Lost", 
            "1",
            m_resultScreenManager.ScoreMgr.TotalRewardWithFightEndChallengesOnly.CurrencyReward.SilverCoins.ToString(),
            GameManager.Instance.PlayerProfile.Currency.SilverCoins.ToString());
        
        AnalyticsEventHandler.FightReward(GameManager.Instance.CurrentGameMode,
            GameManager.Instance.CurrentFightMode,
            GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig,
            BoostType,
            (int)GameManager.Instance.ScoreMgr.FightTimeElapsed,
            GameManager.Instance.ScoreMgr.IsWin ? "Won" : "Lost", 
            "3",
            m_resultScreenManager.ScoreMgr.TotalRewardWithFightEndChallengesOnly.CurrencyReward.GoldCoins.ToString(),
            GameManager.Instance.PlayerProfile.Currency.GoldCoins.ToString());

        AnalyticsEventHandler.FightReward(GameManager.Instance.CurrentGameMode,
            GameManager.Instance.CurrentFightMode, 
            GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig,
            BoostType, 
            (int)GameManager.Instance.ScoreMgr.FightTimeElapsed,
            GameManager.Instance.ScoreMgr.IsWin ? "Won" : "Lost",
            "2",
            m_resultScreenManager.ScoreMgr.TotalRewardWithFightEndChallengesOnly.XpReward.ToString(),
            GameManager.Instance.PlayerProfile.XpInfo.XP.ToString());
        
        AnalyticsEventHandler.FightReward(GameManager.Instance.CurrentGameMode,
            GameManager.Instance.CurrentFightMode, 
            GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig,
            BoostType, 
            (int)GameManager.Instance.ScoreMgr.FightTimeElapsed,
            GameManager.Instance.ScoreMgr.IsWin ? "Won" : "Lost",
            "4",
            GameManager.Instance.CurrentFightMode.StarsWon.ToString(),
            GameManager.Instance.PlayerProfile.StarsCollected.ToString());

        //Fight Challanges
        int ObjCount = 0;
        int ObjSucessCount = 0;
        // An ObjectiveKeys value of "NULL" marks a fight without objectives, which leaves both
        // counts at 0.
        if (GameManager.Instance.CurrentFightMode.ObjectiveKeys != "NULL")
        {
            foreach (KeyValuePair<string, int> item in GameManager.Instance.CurrentFightMode.ObjCollection)
            {
                // ObjCount counts only objectives with a positive value, while the success count
                // checks every key for being achieved this attempt. Each key must exist in
                // CollectionCurrentFightSecObj or the dictionary indexer throws.
                if (item.Value > 0)
                {
                    ObjCount++;
                }
                if (GameManager.Instance.SecObjMgr.CollectionCurrentFightSecObj[item.Key].IsConditionAchievedThisAttempt)
                {
                    ObjSucessCount++;
                }
            }
        }
        AnalyticsEventHandler.FightChallenges(GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig,
            ObjSucessCount.ToString(),
            ObjCount.ToString(),
            GameManager.Instance.ScoreMgr.IsWin ? "Won" : "Lost");
    }
    /// <summary>
    /// Shows the zombie 0.2 seconds later through Invoke.
    /// </summary>
    public void OnEnter()
    {
        this.Invoke("Set3DZombie", 0.2f);
    }
    /// <summary>
    /// Outside the result tutorial, resets the main animation and starts it 0.05 seconds later
    /// through PlayAnimation.
    /// </summary>
    void OnReset()
    {
        m_bounsIndex = 0;
        m_fightIndex = 0;

        if (!GameManager.Instance.ISResultFTUE)
        {
            m_Animation.OnReset();
            Invoke("PlayAnimation", 0.05f);
        }
    }
    
    /// <summary>
    /// Resets m_XpIsDone on every enable. Only when no manager is assigned does it create one, link
    /// it back to this controller, and fill the fight rows, the bonus rows and the final totals, in
    /// that order.
    /// </summary>
    void OnEnable()
    {
        m_XpIsDone = false;

        if (m_resultScreenManager == null)
        {
            m_resultScreenManager = new ResultScreenManager();
            m_resultScreenManager.ResultUIController = this;
            ShowFightResult();
            SetRewardBonuses();
            ShowFinalResult();
        }   
    }

    /// <summary>
    /// Hides the texture in render-texture mode and deactivates the tutorial phase panel.
    /// </summary>
    void OnDisable()
    {
        if (m_IsRenderTexture)
        {
            m_zombieTexture.enabled = false;
        }

        if (m_resultPhase1 != null)
        {
            m_resultPhase1.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Outside the tutorial, stage 3 of m_Animation starts the star count and ticks the bonus
        // rows. Stage 4 starts the star move and ticks the fight rows and reward labels. Both
        // branches can run in the same frame.
        if (!GameManager.Instance.ISResultFTUE)
        {
            if (m_Animation.ISAnimationFinish(3))
            {
                // The IsAnimationStart check keeps a running star animation from being restarted
                // every frame.
                if (!m_starAnim.IsAnimationStart)
                {
                    PlayStarAnimation();
                }
                // Wraps the cursor. With four rows the calls hit 0, 1, 2 and 3; the cursor then
                // reaches 4, which exceeds 3, so it resets to 0.
                if (m_bounsIndex > m_bounsResult.Length - 1)
                {
                    m_bounsIndex = 0;
                }
                m_bounsResult[m_bounsIndex++].OnUpdateValue();
            }

            if (m_Animation.ISAnimationFinish(4))
            {
                if (!m_starMove.IsAnimationStart)
                {
                    PlayStarMove();
                }
                if (m_fightIndex > m_figthResult.Length - 1)
                {
                    m_fightIndex = 0;
                }
                m_figthResult[m_fightIndex++].OnUpdateValue();
                BottomLeftPanelUpdate();
            }
        }
        else
        {
            // In the tutorial only the reward labels count up, and only once the first stage of
            // the phase animation has finished.
            if(m_resultPhase1 != null)
            {
                if (m_resultPhase1.GetAnimation.ISAnimationFinish(0))
                {
                    BottomLeftPanelUpdate();
                }
            }
        }

        // Refreshes the render texture every frame, whether or not the tutorial is running.
        if (m_IsRenderTexture)
        {
            m_TC.GetZombieTexture(m_TempTexture);
            m_zombieTexture.mainTexture = m_TempTexture;
        }
    }

    void OnDestroy()
    {

    }

    void PlayStarAnimation()
    {
        m_starAnim.SetStarValue(m_starCollection);
        m_starAnim.CallAnimation();
    }

    void PlayStarMove()
    {
        m_starMove.SetStarValue(m_starCollection);
        m_starMove.CallAnimation();
    }

    /// <summary>
    /// Clicks are ignored until the active animation has finished: the phase panel's in the
    /// tutorial, the main one otherwise.
    /// </summary>
    private void OnClicked( GameObject obj )
    {
        if (GameManager.Instance.ISResultFTUE)
        {
            if (!m_resultPhase1.GetAnimation.ISFinish)
            {
                return;
            }
            AnalyticsEventHandler.FtueSingle("Fight_Result_Next");
        }
        else
        {
            if (!m_Animation.ISFinish)
            {
                return;
            }
        }

        // Matching is by name, so the two buttons need different names; a click from any other
        // object does nothing.
        if (obj.name.Equals(m_menuBtn.name))
        {
            // Leaving for the lab clears the result tutorial flag both in the game manager and in
            // the saved tutorial preferences.
            GameManager.Instance.ISResultFTUE = false;
            GameManager.Instance.MyFtueManager.FtuePrefData.SetGetResultFtue = false;
            
            MoveToState(GalneLin.eMenuStates.LAB);

            ((MainMenuUIController)m_stateBase.MenuController).AudioPlayListController.StopCurrPlayList();

            //Analytics
            if (GameManager.Instance.CurrentFightMode.FightType != eFightType.TUTORIAL_FIGHT)
            {
                // Tutorial fights send no win or loss event. Other fights send FightWon or
                // FightLost tagged with the button pressed, Next here.
                string BoostType = "NULL";
                if (GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost != null)
                    BoostType = GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost.BoostStringID;
                BoostType += "_";
                if (GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost != null)
                {
                    BoostType += GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost.BoostStringID;
                }
                else
                    BoostType += "NULL";

                if (GameManager.Instance.ScoreMgr.IsWin)
                {
                    AnalyticsEventHandler.FightWon(GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, BoostType, (int)GameManager.Instance.ScoreMgr.FightTimeElapsed, "Next");
                }
                else
                {
                    AnalyticsEventHandler.FightLost(GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, BoostType, (int)GameManager.Instance.ScoreMgr.FightTimeElapsed, "Next");
                }
            }
        }
		else if (obj.name.Equals(m_rematchBtn.name))
		{
            // Rematch returns to the pre-fight state and sends the same events tagged Rematch.
            MoveToState(GalneLin.eMenuStates.PRE_FIGHT);

            ((MainMenuUIController)m_stateBase.MenuController).AudioPlayListController.StopCurrPlayList();

            //Analytics
            if (GameManager.Instance.CurrentFightMode.FightType != eFightType.TUTORIAL_FIGHT)
            {
                string BoostType = "NULL";
                if (GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost != null)
                    BoostType = GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost.BoostStringID;
                BoostType += "_";
                if (GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost != null)
                {
                    BoostType += GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost.BoostStringID;
                }
                else
                    BoostType += "NULL";

                if (GameManager.Instance.ScoreMgr.IsWin)
                {
                    AnalyticsEventHandler.FightWon(GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, BoostType, (int)GameManager.Instance.ScoreMgr.FightTimeElapsed, "Rematch");
                }
                else
                {
                    AnalyticsEventHandler.FightLost(GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, BoostType, (int)GameManager.Instance.ScoreMgr.FightTimeElapsed, "Rematch");
                }
            }
        }
    }

    private void MoveToState(eMenuStates a_menuState)
    {
    }

    /// <summary>
    /// Requires at least four bonus rows, in the order time, boost, combo, RIP.
    /// </summary>
    private void SetRewardBonuses()
    {
        m_bounsResult[0].SetReward(m_resultScreenManager.ScoreMgr.TimeBonus);

        m_bounsResult[1].SetReward(m_resultScreenManager.ScoreMgr.BoostBonus);

        m_bounsResult[2].SetReward(m_resultScreenManager.ScoreMgr.ComboBonus);

        m_bounsResult[3].SetReward(m_resultScreenManager.ScoreMgr.RIPBonus);
    }

    /// <summary>
    /// Fills row 0 with the win reward or the loss bonus and relabels it. It then fills one row per
    /// secondary objective in the collection's enumeration order; rows past the objective count are
    /// not touched here.
    /// </summary>
    private void ShowFightResult()
    {
        if ( m_resultScreenManager.ScoreMgr.IsWin)
        {
            m_figthResult[0].SetReward(m_resultScreenManager.ScoreMgr.WinReward);
            m_figthResult[0].NameLabel.text = ScriptLocalization.Get("KEY_WIN_FIGHT");
        }
        else
        {
            m_figthResult[0].SetReward(m_resultScreenManager.ScoreMgr.LostBonus);
            m_figthResult[0].NameLabel.text = ScriptLocalization.Get("KEY_LOSE_FIGHT");
        }

        int Index = 1;
        if (m_resultScreenManager.CurrentFightMode.ObjectiveKeys != "NULL")
        {
            if(m_resultScreenManager.SecObjMgr.CollectionCurrentFightSecObj != null)
            {
                foreach (KeyValuePair<string, SecondaryObjective> item in m_resultScreenManager.SecObjMgr.CollectionCurrentFightSecObj)
                {
                    m_figthResult[Index].SetReward(item.Value.SecObjRewardEarned);
                    Index++;
                }
            }
        }
        else
        {
            // With no objectives, rows 1 to 3 each get an all-zero Reward.
            Index = 1;
            for (; Index <= 3; Index++)
            {
                m_figthResult[Index].SetReward(new Reward(0, 0, 0, 0));
            }
        }
        
    }

    /// <summary>
    /// Start values are parsed from whatever the labels show, falling back to 0. End values come
    /// from the total reward including fight-end challenges, with the currency amounts cast to int.
    /// </summary>
    private void ShowFinalResult()
    {
        m_currentRewardGold = Utility.ParseStrToInt(m_rewardGold.text, 0);
        m_currentRewardCoin = Utility.ParseStrToInt(m_rewardCoin.text, 0);
        m_currentRewardXp = Utility.ParseStrToInt(m_rewardXp.text, 0);

        m_FinalRewardGold = (int)m_resultScreenManager.ScoreMgr.TotalRewardWithFightEndChallengesOnly.CurrencyReward.GoldCoins;
        m_FinalRewardCoin = (int)m_resultScreenManager.ScoreMgr.TotalRewardWithFightEndChallengesOnly.CurrencyReward.SilverCoins;
        m_FinalRewardXp = m_resultScreenManager.ScoreMgr.TotalRewardWithFightEndChallengesOnly.XpReward;
    }


    /// <summary>
    /// Passes the whole current silver total to UpdateSilverCurrencyInPlayerProfile, then redraws
    /// the top bar.
    /// </summary>
    public void AddSilverCoinsToPlayerData()
    {
        UpdateSilverCurrencyInPlayerProfile((int)GameManager.Instance.ScoreMgr.TotalRewardWithFightEndChallengesOnly.CurrencyReward.SilverCoins);
        ((MainMenuUIController)m_stateBase.MenuController).UpdateTopBar();
    }

    /// <summary>
    /// Same pattern for gold.
    /// </summary>
    public void AddGoldCoinsToPlayerData()
    {
        UpdateGoldCurrencyInPlayerProfile((int)GameManager.Instance.ScoreMgr.TotalRewardWithFightEndChallengesOnly.CurrencyReward.GoldCoins);
        ((MainMenuUIController)m_stateBase.MenuController).UpdateTopBar();
    }

    /// <summary>
    /// Same pattern for XP; this path can also trigger the wrangler level-up.
    /// </summary>
    public void AddXpToPlayerData()
    {
        UpdateXPInPlayerProfile(GameManager.Instance.ScoreMgr.TotalRewardWithFightEndChallengesOnly.XpReward);
        ((MainMenuUIController)m_stateBase.MenuController).UpdateTopBar();
    }

    /// <summary>
    /// Called through Invoke from OnReset. Setting ISPlayStart starts m_Animation, and the result
    /// music starts at the same moment.
    /// </summary>
    void PlayAnimation()
    {
        m_Animation.ISPlayStart = true;
        ((MainMenuUIController)m_stateBase.MenuController).AudioPlayListController.PlayClip("ufz_music_result", null);
    }

    /// <summary>
    /// Loads the selected zombie into the result location only when one is selected, then makes it
    /// visible. It then applies the per-type position and, in render-texture mode, the camera
    /// setup; both read GetSelectedZombie again for the type.
    /// </summary>
    void Set3DZombie()
    {
        if (m_resultScreenManager.GetSelectedZombie != null)
        {
            m_playerController.LoadZombie(m_resultScreenManager.GetSelectedZombie, pelroTixCharLocation.Result);
        }
        m_playerController.SetVisible = true;

        ZombiePosition(m_resultScreenManager.GetSelectedZombie.MyZombie.Type);

        if (m_IsRenderTexture)
        {
            setTexture(m_resultScreenManager.GetSelectedZombie.MyZombie.Type);
        }
    }

    /// <summary>
    /// Each type sets its own camera field of view and position on m_TC. Only BRUTE enlarges the
    /// texture, to 1.2 on x and y; other types get a scale of 1, since the vector is rebuilt at 1
    /// on every call.
    /// </summary>
    private void setTexture(eZombieType _type)
    {
        m_zombieTexture.enabled = true;
        m_zombieTexture.MakePixelPerfect();

        Vector3 t_textureScale = new Vector3(1.0f, 1.0f, 1.0f);
        switch (_type)
        {
            case eZombieType.BRUTE:
                t_textureScale.x = 1.2f;
                t_textureScale.y = 1.2f;
                m_TC.setCameraFov = 58f;
                m_TC.SetCameraPos = new Vector3(0f, 0.55f, -2.71f);
                break;
            case eZombieType.MAULER:
                m_TC.setCameraFov = 51f;
                m_TC.SetCameraPos = new Vector3(0.1f, 0.55f, -2.71f);
                break;
            case eZombieType.STALKER:
                m_TC.setCameraFov = 56f;
                m_TC.SetCameraPos = new Vector3(0f, 0.78f, -2.71f);
                break;
            default:
                m_TC.setCameraFov = 51f;
                m_TC.SetCameraPos = new Vector3(0.1f, 0.55f, -2.71f);
                break;
        }

        m_zombieTexture.transform.localScale = t_textureScale;
    }

    /// <summary>
    /// Places the model per type; any other type leaves the position as it was.
    /// </summary>
    private void ZombiePosition(eZombieType _type)
    {
        switch (_type)
        {
            case eZombieType.BRUTE:
                m_playerController.gameObject.transform.localPosition = new Vector3(-0.15f, -0.6f, 0.15f);
                break;
            case eZombieType.MAULER:
                m_playerController.gameObject.transform.localPosition = new Vector3(0f, -0.53f, -0.19f);
                break;
            case eZombieType.STALKER:
                m_playerController.gameObject.transform.localPosition = new Vector3(-0.15f, -0.18f, -0.51f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each call advances every label that has not yet reached its final value, taking the next
    /// value from Utility.OnUpdateCoinGold. It runs once per frame while the stage or phase gate in
    /// Update is open.
    /// </summary>
    private void BottomLeftPanelUpdate()
    {
        if (m_currentRewardXp != m_FinalRewardXp)
        {
            m_currentRewardXp = Utility.OnUpdateCoinGold(m_currentRewardXp, m_FinalRewardXp);
            m_rewardXp.text = m_currentRewardXp.ToString();
        }
        if (m_currentRewardGold != m_FinalRewardGold)
        {
            m_currentRewardGold = Utility.OnUpdateCoinGold(m_currentRewardGold, m_FinalRewardGold);
            m_rewardGold.text = m_currentRewardGold.ToString();
        }
        if (m_currentRewardCoin != m_FinalRewardCoin)
        {
            m_currentRewardCoin = Utility.OnUpdateCoinGold(m_currentRewardCoin, m_FinalRewardCoin);
            m_rewardCoin.text = m_currentRewardCoin.ToString();
        }

        // The first time the star move reports XP added, or the tutorial phase animation finishes,
        // the labels are rewritten and PlacementCall is scheduled 1 second later; m_XpIsDone
        // blocks any later scheduling. The condition short-circuits, so m_resultPhase1 is only
        // read while bXpAdded is false.
        if (!m_XpIsDone)
        {
            if (m_starMove.bXpAdded || m_resultPhase1.GetAnimation.ISFinish)
            {
                m_rewardXp.text = m_currentRewardXp.ToString();
                m_rewardGold.text = m_currentRewardGold.ToString();
                m_currentRewardCoin = Utility.OnUpdateCoinGold(m_currentRewardCoin, m_FinalRewardCoin);

                Invoke("PlacementCall", 1f);
                
                m_XpIsDone = true;
            }
        }
    }

    /// <summary>
    /// Tells the speciality screen that the result animation is over.
    /// </summary>
    void PlacementCall()
    {
        Debug.Log("Dana  --------------------ResultSpecialityScreenController---------------");
        m_resultSSC.OnResultAnimDone();
    }

    public void ShowHideVictoryStars(bool _show)
    {
        m_starMove.gameObject.SetActive(_show);
        m_starAnim.gameObject.SetActive(_show);
    }

    /// <summary>
    /// Reduces GoldCoins on the CurrencyHolder fetched from the total reward by the given amount.
    /// </summary>
    public void UpdateGoldCurrencyInPlayerProfile(int a_goldCurrency)
    {
        CurrencyHolder res = GameManager.Instance.ScoreMgr.TotalRewardWithFightEndChallengesOnly.CurrencyReward;
        res.GoldCoins -= a_goldCurrency;
    }

    /// <summary>
    /// Reduces SilverCoins on the fetched CurrencyHolder by the given amount.
    /// </summary>
    public void UpdateSilverCurrencyInPlayerProfile(int a_silverCurrency)
    {
        CurrencyHolder res = GameManager.Instance.ScoreMgr.TotalRewardWithFightEndChallengesOnly.CurrencyReward;
        res.SilverCoins -= a_silverCurrency;
    }

    /// <summary>
    /// Subtracts the amount from the total reward's XP. When that reaches exactly 0 with a wrangler
    /// level-up pending, the menu runs the level-up and the flag is cleared, so it fires once. For
    /// example, 150 minus 150 gives 0 and triggers it, while 150 minus 100 leaves 50 and does not.
    /// </summary>
    public void UpdateXPInPlayerProfile(int a_xp)
    {
        GameManager.Instance.ScoreMgr.TotalRewardWithFightEndChallengesOnly.XpReward -= a_xp;

        if ((GameManager.Instance.ScoreMgr.TotalRewardWithFightEndChallengesOnly.XpReward == 0)
            && GameManager.Instance.PlayerProfile.WranglerInfo.IsWranglerLevelUp)
        {
            ((MainMenuUIController)m_stateBase.MenuController).OnWranglerLevelUp();
            GameManager.Instance.PlayerProfile.WranglerInfo.IsWranglerLevelUp = false;
        }
    }
}





/// <summary>
/// Read-only view over GameManager.Instance. Every property fetches live state on each access and
/// nothing is cached, apart from the back link to the result controller.
/// </summary>
public class ResultScreenManager : UIManagerbase
{
    [SerializeField]
    private ResultScreenController m_resultUIController;

    private GameManager GameMgr { get { return GameManager.Instance; } }

    public ResultScreenController ResultUIController
    {
        get { return m_resultUIController; }
        set { m_resultUIController = value; }
    }

    public PlayerProfile PlayerProfile { get { return GameMgr.PlayerProfile; } }

    public ScoringManager ScoreMgr { get { return GameMgr.ScoreMgr; } }

    public SecondaryObjectivesManager SecObjMgr { get { return GameMgr.SecObjMgr; } }

    public FightModeBase CurrentFightMode { get { return GameMgr.CurrentFightMode; } }

    /// <summary>
    /// Both go through SelectedZombieConfig, and ZombieType also dereferences MyZombie.
    /// </summary>
    public eZombieType ZombieType { get { return PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Type;  } }

    public PlayerZombieConfig GetSelectedZombie { get { return PlayerProfile.ZombieConfigMgr.SelectedZombieConfig; } }

    ~ResultScreenManager()
    {

    }
}
