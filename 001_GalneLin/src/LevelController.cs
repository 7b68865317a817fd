/*
 * Runs one zombie fight scene from start to result screen. Start picks the in-game fight mode for
 * the current fight type, builds both fighters' assets, attaches Player1Controller and
 * Player2Controller components, gives them boost managers and starts the UI scene load through
 * LevelManager. Loader callbacks named IsDone... finish the setup. The second character callback
 * creates AI, auto-movement and audio, then starts the player 1 intro. Each frame is forwarded to
 * the fight mode. The rip-off QTE, pause and resume, AI switching and result handling all go
 * through the fight mode's state, which IsPlayerInControl also reads.
 */
using UnityEngine;
using Custom.UFE;
using GalneLin;

public class LevelController : MonoBehaviour
{
    /// <summary>
    /// Stays eScene.MAX until LevelManager.LoadArena records the arena it is loading.
    /// </summary>
    public eScene m_LoadedArena = eScene.MAX;

    public LevelManager LevelMgr
    {
        get { return m_levelManager; }
    }

    LevelManager m_levelManager;

    GalneLin.InGameFightModeBase m_currentInGameFightMode;

    InGameFightUIManager m_uiManager;
	public InGameFightUIManager UIManager
	{
		get { return m_uiManager; }
		set { m_uiManager	= value; }
	}

	FightArenaManager m_arenaManager;
	public FightArenaManager ArenaManager
	{
		get { return m_arenaManager; }
		set { m_arenaManager = value; }
	}

	GlobalInfo m_globalInfo;
	public GlobalInfo MyGlobalInfo
	{
		get{return m_globalInfo;}
		set{m_globalInfo = value;}
	}

    AutoMovementPlayerNew m_autoMotionContoller;

    Brain m_aiBrain;
	CameraScript	m_CameraScript;
	public CameraScript	CamScript
    {
        get { return m_CameraScript; }
    }

	QTEManager m_qteManager;
	public QTEManager QTEMgr
	{
		get { return m_qteManager; }
		set { m_qteManager = value; }
	}

	public QTE_ShowNextInput QTEShowNextInput
	{
		get;
		set;
	}

    AudioControllerInGame m_audioController;
    AudioSetupHandler m_audioSetupHandler;

    [SerializeField]
    private VoiceOverHandler m_voiceOverHandler;

    /// <summary>
    /// Counts IsDoneLoadingCharacters calls; the shared setup runs when it reaches two, one for
    /// each fighter.
    /// </summary>
    int m_controllerCount = 0;
	int m_ripOffReadyCount = 0;
    /// <summary>
    /// Set by the first successful StartRipOffQTE call; nothing in this class sets it back to
    /// false, so a rip-off QTE starts at most once per scene.
    /// </summary>
    bool m_bRipOffQTEStarted = false;

    CharacterController m_Player1Controller = null;
    public CharacterController P1Controller 
    { 
        get { return m_Player1Controller; } 
    }

    CharacterController m_Player2Controller = null;
    public CharacterController P2Controller 
    { 
        get { return m_Player2Controller; } 
    }

    ZombieAssetMaker m_Player1AssetMaker;
    public ZombieAssetMaker P1AssetMaker
    {
        get { return m_Player1AssetMaker; }
    }
    ZombieAssetMaker m_Player2AssetMaker;
    public ZombieAssetMaker P2AssetMaker
    {
        get { return m_Player2AssetMaker; }
    }

    /// <summary>
    /// Touch controls object, hidden by PauseGame and shown again by ContinueToFight.
    /// </summary>
    public GameObject m_goControls = null;

    FtueManagerBase m_CurrentFTUEMgr = null;
    public FtueManagerBase CurrentFTUEMgr
    {
        get { return m_CurrentFTUEMgr; }
        set { m_CurrentFTUEMgr = value; }
    }

    InGameTextSystemController m_InGameTextController;
    public InGameTextSystemController InGameTextController
    {
        get { return m_InGameTextController; }
        set { m_InGameTextController = value; }
    }

    public AutoMovementPlayerNew AutoMovementController
    {
        get { return m_autoMotionContoller; }
    }

    public Brain AIBrain
    {
        get { return m_aiBrain; }
    }

    public AudioSetupHandler AudioSetupHandler
    {
        get { return m_audioSetupHandler; }
    }

    public AudioControllerInGame AudioInGameController
    {
        get { return m_audioController; }
    }

    public VoiceOverHandler VoiceOverHandler
    {
        get { return m_voiceOverHandler; }
    }

    /// <summary>
    /// Any controller other than player 1, null included, gets player 1 back.
    /// </summary>
    public CharacterController GetOpponenetsController(CharacterController _controller)
    {
        if (_controller == P1Controller)
        {
            return P2Controller;
        }
        return P1Controller;
    }



   public GameManager GameMgr
    {
        get { return GameManager.Instance; }
    }

   public bool RipOffQTEStarted
    {
        get { return m_bRipOffQTEStarted; }
    }

    ChallengeNotificationManager m_ChallengeNotifManager;
   public ChallengeNotificationManager ChallengeNotifMgr
   {
       get { return m_ChallengeNotifManager; }
   }

   SecondaryObjectiveNotification m_SecObjNotifHandler;
   public SecondaryObjectiveNotification SecObjNotifHandler
   {
       get { return m_SecObjNotifHandler; }
   }

    /// <summary>
    /// Set only at the end of ShowResultScreen's calculations, just before the menu scene load
    /// starts.
    /// </summary>
    bool m_bResultCalculationDone = false;
    public bool ResultCalcDone
    {
        get { return m_bResultCalculationDone; }
    }

	//lifecycle methods
	void Start()
	{
        Utility.PrintDebugMsg("UZF Debug : Level Controller Start Started " + Time.realtimeSinceStartup);
        Input.multiTouchEnabled = true;
        // The fight mode is created first so that later callbacks such as IsDoneUfeInit and
        // IsDoneLoadingCharacters find it. The asset makers must exist before
        // AddCharacterControllers hands them to the controllers, and the controllers must exist
        // before boost managers are assigned to them.
        SetCurrentGameFightMode();
        m_levelManager = new LevelManager(this);
        CheckAndHandlePreFightConditions();
        InitZombieFactoryAndPopulateAssets();
        AddCharacterControllers();
        AssignBoostManagersHandles();
        LoadUI();
        Utility.PrintDebugMsg("UZF Debug : Level Controller Start End " + Time.realtimeSinceStartup);
    }

    //lifecycle methods
	void Update()
	{
        // Each Unity frame is passed on to the fight mode's own update.
        m_currentInGameFightMode.OnUpdate();
        // Keys F5 to F8 fire the special or normal boost of player 1 or player 2. The else-if
        // chain handles only one of these keys per frame.
        if (Input.GetKeyDown(KeyCode.F5))
        {
            if (P1Controller.MyBoostMgr.CurrentSPBoost != null)
            {
                P1Controller.MyBoostMgr.CurrentSPBoost.BoostActivated();
            }
        }
        else if (Input.GetKeyDown(KeyCode.F6))
        {
            if (P1Controller.MyBoostMgr.CurrentNormalBoost != null)
            {
                P1Controller.MyBoostMgr.CurrentNormalBoost.BoostActivated();
            }
        }
        else if (Input.GetKeyDown(KeyCode.F7))
        {
            if (P2Controller.MyBoostMgr.CurrentSPBoost != null)
            {
                P2Controller.MyBoostMgr.CurrentSPBoost.BoostActivated();
            }
        }
        else if (Input.GetKeyDown(KeyCode.F8))
        {
            if (P2Controller.MyBoostMgr.CurrentNormalBoost != null)
            {
                P2Controller.MyBoostMgr.CurrentNormalBoost.BoostActivated();
            }
        }
        // Queued challenge notifications are shown one at a time, only while the player has
        // control and no notification is on screen.
        if (IsPlayerInControl() && !SecObjNotifHandler.IsNotificationActive && ChallengeNotifMgr.ContainsData)
        {
            SecObjNotifHandler.ShowChallengeNotification(ChallengeNotifMgr.Dequeue());
        }
	}

    //lifecycle methods
    void LateUpdate()
    {
        m_currentInGameFightMode.OnLateUpdate();
    }

    //lifecycle methods
    void FixedUpdate()
    {
        m_currentInGameFightMode.OnFixedUpdate();
    }

    //lifecycle methods
    void OnDestroy()
    {
        Input.multiTouchEnabled = false;
        // Both asset makers are used without null checks, which holds once Start has run
        // InitZombieFactoryAndPopulateAssets.
        m_Player1AssetMaker.DeleteAllOnDestroy();
        m_Player2AssetMaker.DeleteAllOnDestroy();
        m_Player1AssetMaker = null;
        m_Player2AssetMaker = null;
        m_Player1Controller = null;
        m_Player2Controller = null;
        m_levelManager = null;
        m_currentInGameFightMode = null;
    }

    void RemoveLoadingSceneContents()
    {
        Utility.PrintDebugMsg("UZF Debug : Loading Scene Contents Removed " + Time.realtimeSinceStartup);
        // The loading scene's root object is found by its exact name; if it is already gone,
        // nothing happens.
        GameObject g = GameObject.Find("(Loading Scene)");
        if (g != null)
        {
            Destroy(g);
        }
    }

    void AddCharacterControllers()
    {
        // Scene objects named "Player1" and "Player2" must exist, or GameObject.Find returns null
        // and AddComponent throws.
        m_Player1Controller = GameObject.Find("Player1").AddComponent<Player1Controller>();
        m_Player2Controller = GameObject.Find("Player2").AddComponent<Player2Controller>();
        P1Controller.LvlController = this;
        P2Controller.LvlController = this;

        P1Controller.MyPlayerType = Player.Player1;
        P2Controller.MyPlayerType = Player.Player2;

        // Player 1 takes the profile's selected zombie and player 2 the current fight mode's
        // opponent. InitZombieFactoryAndPopulateAssets reads the same two configs.
        P1Controller.MyZombieConfig = GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;
        P2Controller.MyZombieConfig = GameMgr.CurrentFightMode.OppZombieConfig;

        P1Controller.MyAssetMaker = m_Player1AssetMaker;
        P2Controller.MyAssetMaker = m_Player2AssetMaker;
    }

    void InitZombieFactoryAndPopulateAssets()
    {
        Utility.PrintDebugMsg("UZF Debug : Zombie Factory Initialization Start " + Time.realtimeSinceStartup);
        ZombieFactory zombieFactory = new ZombieFactory();

        AbstractZombieConfig myZombieConfig = GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;
        AbstractZombieConfig opponenetZombieConfig = GameMgr.CurrentFightMode.OppZombieConfig;

        m_Player1AssetMaker = zombieFactory.PopulatePlayerDummyAsset(myZombieConfig, opponenetZombieConfig);
        m_Player2AssetMaker = zombieFactory.PopulateOpponentDummyAsset(myZombieConfig, opponenetZombieConfig);
        // Runs after both asset makers exist, because it takes both of them. The source assets are
        // deleted only after that.
        ZombieFactory.PopulateOpponentOverrideSectionInfo(m_Player1AssetMaker, m_Player2AssetMaker);

        m_Player1AssetMaker.DeleteSourceCharacterAssetAfterCopying();
        m_Player2AssetMaker.DeleteSourceCharacterAssetAfterCopying();

        zombieFactory = null;
        Utility.PrintDebugMsg("UZF Debug : Zombie Factory Initialization End " + Time.realtimeSinceStartup);
    }

    public void AssignBoostManagersHandles()
    {
        // Player 1's boosts come from the profile inventory and player 2's from the warehouse.
        // Each equipped boost is then told which controller owns it and which one it targets.
        P1Controller.MyBoostMgr = GameMgr.PlayerProfile.Inventory.BoostMgr;
        P2Controller.MyBoostMgr = GameMgr.WareHouse.BoostMgr;

        if (P1Controller.MyBoostMgr.CurrentSPBoost != null)
        {
            P1Controller.MyBoostMgr.CurrentSPBoost.MyCharacterController = P1Controller;
            P1Controller.MyBoostMgr.CurrentSPBoost.OppCharacterController = P2Controller;
        }

        if (P1Controller.MyBoostMgr.CurrentNormalBoost != null)
        {
            P1Controller.MyBoostMgr.CurrentNormalBoost.MyCharacterController = P1Controller;
            P1Controller.MyBoostMgr.CurrentNormalBoost.OppCharacterController = P2Controller;
        }

        if (P2Controller.MyBoostMgr.CurrentSPBoost != null)
        {
            P2Controller.MyBoostMgr.CurrentSPBoost.MyCharacterController = P2Controller;
            P2Controller.MyBoostMgr.CurrentSPBoost.OppCharacterController = P1Controller;
        }

        if (P2Controller.MyBoostMgr.CurrentNormalBoost != null)
        {
            P2Controller.MyBoostMgr.CurrentNormalBoost.MyCharacterController = P2Controller;
            P2Controller.MyBoostMgr.CurrentNormalBoost.OppCharacterController = P1Controller;
        }
    }


    void LoadUI()
    {
        m_levelManager.LoadUI();
    }

    public void LoadArena()
    {
        // A fight mode arena other than the eScene.MAX sentinel overrides the game mode's arena.
        eScene currArena = GameMgr.CurrentGameMode.Arena;
        if (GameMgr.CurrentFightMode.ArenaID != eScene.MAX)
        {
            currArena = GameMgr.CurrentFightMode.ArenaID;
        }
        m_levelManager.LoadArena(currArena);
    }

	//hook up
    public void IsDoneLoadingCharacters()
    {
		// The body runs only when the count equals exactly two, so a third call does nothing.
		m_controllerCount += 1;
		if(2 == m_controllerCount)
		{
			// Each component is created or fetched only if it is still null. AutoMovementPlayerNew
			// and AudioControllerInGame are expected on this object and are used without a null
			// check, while AudioSetupHandler may be missing.
			if (null == m_autoMotionContoller)
			{
				m_autoMotionContoller = gameObject.GetComponent<AutoMovementPlayerNew>();
                m_autoMotionContoller.Init(this);
			}

            if (null == m_aiBrain)
            {
                // The brain is added to player 2's object. P2Controller.Brain is only linked to it
                // later, in IsDoneInitAI.
                m_aiBrain = P2Controller.gameObject.AddComponent<Brain>();
                m_aiBrain.Init(this);
            }

			if (null == m_audioController)
			{
				m_audioController = gameObject.GetComponent<AudioControllerInGame>();
                m_audioController.Init();
			}

            if (null == m_audioSetupHandler)
            {
                m_audioSetupHandler = GetComponent<AudioSetupHandler>();
                if (null != m_audioSetupHandler)
                {
                    m_audioSetupHandler.SetupAudio(this);
                }
            }

			if (null != m_voiceOverHandler)
			{
				m_voiceOverHandler.Init(this);
			}

            P1Controller.MyControlScript.InGameEvtMgr.FightStart();
            P2Controller.MyControlScript.InGameEvtMgr.FightStart();

            m_ChallengeNotifManager = new ChallengeNotificationManager();
            m_SecObjNotifHandler = GameObject.Find("ChallengeCompletionNotification").GetComponent<SecondaryObjectiveNotification>();
            // Runs last, after the event managers have received FightStart and the notification
            // handlers exist, because Update and the intro state rely on them.
            m_currentInGameFightMode.Player1IntroStart();

		}
    }

    public void IsDoneLoadingArena()
    {
        RemoveLoadingSceneContents();
		// Runs after the loading scene is removed, and needs UIManager to have been assigned.
		m_uiManager.EnableCamera();
    }

    public void IsDoneUfeInit()
    {
		// The "(Game)" object must already exist, so this needs the UFE setup that calls it to
		// have run.
		GameObject game = GameObject.Find("(Game)");
        m_CameraScript = game.GetComponent<CameraScript>();
        CurrentInGameFightMode.AddInGameEventManagers();
        CurrentInGameFightMode.AddObjectivesScoringAndTextHandlers();
    }

    public void IsDoneInitAI()
    {
        // Depends on IsDoneLoadingCharacters having created m_aiBrain before this runs.
        P2Controller.Brain = m_aiBrain;
    }

	public void EnableAutoMovementAndAI(bool a_Enable, bool a_BlindAndFreezeAI = false)
	{
		EnableAI(a_Enable, a_BlindAndFreezeAI);
		EnableAutoMovement(a_Enable);
	}

    public void EnableAI(bool a_Enable, bool a_BlindAndFreezeAI = false)
    {
        // Disabling with the freeze option gives player 1 input back and removes the brain's swipe
        // and tap spam handlers.
        if (!a_Enable && a_BlindAndFreezeAI)
        {
            ((RalletecInputControllerPlayer1)P1Controller.MyInputController).DisableUserInput = false;
            ((RalletecInputControllerPlayer1)P1Controller.MyInputController).CallBackSwipe -= P2Controller.Brain.OnSpamHit;
            ((RalletecInputControllerPlayer1)P1Controller.MyInputController).CallOnTap -= P2Controller.Brain.OnTapSpam;
        }

        // The brain moves to WORKING only when it is not being frozen, the fight is not a tutorial
        // and the brain is not DORMANT.
        if (!a_BlindAndFreezeAI && GalneLin.GameManager.Instance.CurrentFightMode.FightType != eFightType.TUTORIAL_FIGHT && P2Controller.Brain.CurrentBrainState != Brain.eBrainState.DORMANT)
        {
            P2Controller.Brain.ChangeBrainState(Brain.eBrainState.WORKING);
        }

        if (a_BlindAndFreezeAI)
        {
            P2Controller.Brain.BlindAndFreezeAI();
        }
        else
        {
            P2Controller.Brain.ResetAI();
        }
        // The brain's MonoBehaviour is switched on or off last, after its state has been reset or
        // frozen.
        P2Controller.Brain.enabled = a_Enable;
	}

    public void EnableAutoMovement(bool a_Enable)
    {
            AutoMovementController.enabled = a_Enable;    
    }

    void CheckAndHandlePreFightConditions()
    {
        PreFightConditionsManager preFightCondMgr = new PreFightConditionsManager();

        PreFightConditionsManager.PreFightResult preFightResult = preFightCondMgr.CheckPreFightConditionsResult();

        preFightCondMgr.HandlePreFightConditions(preFightResult);
    }
    //************** fightmodes related
    public InGameFightModeBase CurrentInGameFightMode
    {
        get { return m_currentInGameFightMode; }
    }

    eFightType GetCurrentFightType()
    {
        return GameMgr.CurrentFightMode.FightType;
    }

    void SetCurrentGameFightMode()
    {
        // Every mode that is created starts its timer from the fight's TotalTime. League and boss
        // fights share InGameFightMode.
        switch (GetCurrentFightType())
        {
            case eFightType.LEAGUE_FIGHT:
            case eFightType.BOSS_FIGHT:
                {
                    m_currentInGameFightMode = new InGameFightMode(this);
                    m_currentInGameFightMode.FightTimer = GameMgr.CurrentFightMode.TotalTime;
                    break;
                }
            case eFightType.GRIND_FIGHT:
                {
                    m_currentInGameFightMode = new InGameGrindFightMode(this);
                    m_currentInGameFightMode.FightTimer = GameMgr.CurrentFightMode.TotalTime;
                    break;
                }
            case eFightType.WRANGLER_FIGHT:
                {
                    m_currentInGameFightMode = new InGameWranglerMode(this);
                    m_currentInGameFightMode.FightTimer = GameMgr.CurrentFightMode.TotalTime;
                    break;
                }
            case eFightType.PRACTICE_FIGHT:
                {
                    break;
                }
            case eFightType.SURVIVAL_FIGHT:
                {
                    break;
                }
            case eFightType.TUTORIAL_FIGHT:
                {
                    m_currentInGameFightMode = new InGameFtueMode(this);
                    m_currentInGameFightMode.FightTimer = GameMgr.CurrentFightMode.TotalTime;
                    break;
                }
            default:
                {
                    Debug.LogError("Invalid Selection for In-Game Mode");
                    break;
                }
        }
    }
    //fightmodes related ends here

    public void Start321CountDown()
    {
        UIManager.HUDController.InGameTextHandler.ShowFight();

        this.VoiceOverHandler.FireVo(eVOType.FIGHT);
    }

    /// <summary>
    /// Restores Time.timeScale and the controls. With false, AI and auto-movement stay disabled and
    /// the game timer stays paused.
    /// </summary>
    public void ContinueToFight(bool _bContinueGameTimer)
    {
        Time.timeScale = 1f;
        m_goControls.SetActive(true);
        if (QTEMgr.ActiveQTE != null)
        {
            QTEMgr.ActiveQTE.ResumeQTE();
        }
        EnableAutoMovementAndAI(_bContinueGameTimer);
        if (_bContinueGameTimer)
        {
            CurrentInGameFightMode.ContinueGameTimer();
        }
    }

    public void PauseGame()
    {
        // A time scale of 0 also makes IsPlayerInControl return false, so challenge notifications
        // wait while paused.
        Time.timeScale = 0f;
        m_goControls.SetActive(false);

        if (QTEMgr.ActiveQTE != null)
        {
            QTEMgr.ActiveQTE.PauseQTE();
        }
        CurrentInGameFightMode.PauseGameTimer();
    }

    public void OnPlayerHit(float _playerHealth)
    {
        // Hits are ignored until IsDoneLoadingCharacters has created the audio controller.
        if (null == m_audioController)
        {
            return;
        }
        m_audioController.SetIntensityValue(_playerHealth);
    }


    public void StartRipOffQTE()
    {
        // When an FTUE manager is set, only a RipPopFtueManager starts the FTUE variant; any other
        // FTUE manager starts nothing and leaves the flag unset.
        if (false == m_bRipOffQTEStarted)
        {
            if (CurrentFTUEMgr != null)
            {
                if (CurrentFTUEMgr as RipPopFtueManager != null)
                {
                    _StartRipOffQTE_FTUE();
                }
            }
            else
            {
                _StartRipOffQTE();
            }
        }
    }

    void _StartRipOffQTE()
    {

        m_bRipOffQTEStarted = true;
        // Invoke finds the method by its name string, so renaming DisplayRipOffQTE stops it
        // silently. The one second delay counts in scaled time, so it waits while the game is
        // paused.
        Invoke("DisplayRipOffQTE", 1f);

    }

    void _StartRipOffQTE_FTUE()
    {
        m_bRipOffQTEStarted = true;
        // Showing the FTUE manager's object starts the tutorial flow, which can then call
        // DisplayRipOffQTE_FTUE.
        CurrentFTUEMgr.gameObject.SetActive(true);
    }

    void DisplayRipOffQTE()
    {
        InGameTextController.HUDController.InGameTextHandler.ShowRIPNow();
        // The callback is registered before the QTE starts so that its result reaches this
        // handler.
        QTEMgr.RegisterCallBackForQTE(eQTEType.RIP, CallBackPlayer1RipOffQTEDone);
        QTEMgr.StartQTEOfType(eQTEType.RIP);
        // Through the level manager this reaches this same LevelController, whose audio controller
        // plays the rip stinger.
        m_levelManager.m_levelController.AudioInGameController.PlayCustomSound("sfx", "uzf_rip_stinger");

    }

    public void DisplayRipOffQTE_FTUE()
    {
        InGameTextController.HUDController.InGameTextHandler.ShowRIPNow();
        QTEMgr.RegisterCallBackForQTE(eQTEType.RIP, CallBackPlayer1RipOffQTEDone_FTUE);
        QTEMgr.StartQTEOfType(eQTEType.RIP);
        m_levelManager.m_levelController.AudioInGameController.PlayCustomSound("sfx", "uzf_rip_stinger");
    }

    void CallBackPlayer1RipOffQTEDone(eFinishingMoves a_eRipEndStates)
    {
        // NONE and any unlisted result leave the fight mode unchanged.
        switch (a_eRipEndStates)
        {
            case eFinishingMoves.KNOCKDOWN1:
                {
                    CurrentInGameFightMode.Player1FinishingKnockDown1_FightMode();
                    break;
                }
            case eFinishingMoves.KNOCKDOWN2:
                {
                    CurrentInGameFightMode.Player1FinishingKnockDown1_FightMode();
                    break;
                }
            case eFinishingMoves.RIP:
                {
                    CurrentInGameFightMode.Player1RipOff_FightMode();
                    this.VoiceOverHandler.FireVo(eVOType.NOOOOOO);
                    break;
                }
            case eFinishingMoves.NONE:
            default:
                {
                    break;
                }
        }
    }

    void CallBackPlayer1RipOffQTEDone_FTUE(eFinishingMoves a_eRipEndStates)
    {
        switch (a_eRipEndStates)
        {
            case eFinishingMoves.RIP:
                {
                    // The cast throws unless the fight mode's current state is an
                    // InGameStatePlayer1RipOff.
                    if (GameManager.Instance.ISRipOffFTUE && m_CurrentFTUEMgr != null && CurrentFTUEMgr as RipPopFtueManager != null)
                    {
                        ((InGameStatePlayer1RipOff)CurrentInGameFightMode.CurrentState).InitiateMyRipOffAnimation();
                        ((RipPopFtueManager)CurrentFTUEMgr).EndPhase(null);
                    }
                    break;
                }
            case eFinishingMoves.NONE:
            default:
                {
                    break;
                }
        }
    }

    public void ShowResultScreen()
    {
        // If the result screen is reached while the rip-off FTUE is still in its QTE state, that
        // FTUE phase is ended first.
        if (GameManager.Instance.ISRipOffFTUE && m_CurrentFTUEMgr != null && CurrentFTUEMgr as RipPopFtueManager != null && CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_RIP_OFF_QTE)
        {
            ((RipPopFtueManager)CurrentFTUEMgr).EndPhase(null);
        }
        // Order matters. Boosts, objectives and scoring are settled before the profile is updated,
        // and achievements read ScoreMgr.IsWin from that scoring.
        CurrentInGameFightMode.UnequipConsumedBoostsFightEnd();
        CurrentInGameFightMode.CalculateRemainingSecondaryObjectivesResults();
        CurrentInGameFightMode.CalculateScoringResults();
        
        GameManager.Instance.UpdateResultInPlayerProfile();
        
        GameManager.Instance.AchievementMgr.CheckAchievementsForFights(P1Controller, GameManager.Instance.ScoreMgr.IsWin);
        GameManager.Instance.AchievementMgr.CheckAchievementsForBosses(P1Controller.MyZombieConfig.MyZombie);
        GameManager.Instance.AchievementMgr.CheckAchievementsForHealth((P1Controller.HealthMgr.CurrentHealth / P1Controller.HealthMgr.MaxHealth) * 100);
        GameManager.Instance.AchievementMgr.CheckAchievementsForMoves(P1Controller, CharacterStateMonitor.eCharacterStates.NONE, true);
        // The defeated-zombie and time achievements are checked only after a win.
        if (GameManager.Instance.ScoreMgr.IsWin)
        {
            GameManager.Instance.AchievementMgr.CheckAchievementsForZombiesDefeated(P2Controller.MyZombieConfig.MyZombie, P1Controller.MyZombieConfig.MyZombie);
            GameManager.Instance.AchievementMgr.ChechAchievementForTime(GameManager.Instance.ScoreMgr.FightTimeElapsed ,GameManager.Instance.CurrentFightMode.TotalTime);
        }
        m_bResultCalculationDone = true;
        _ShowResultScreen();
    }


    public void _ShowResultScreen()
    {
        FightModeBase fightMode = GameManager.Instance.CurrentFightMode;
        if (fightMode.FightType == eFightType.BOSS_FIGHT || fightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            // For a boss or tutorial fight with exactly one rip-off while sunshine is being
            // collected, the menu starts on SUNSHINE_ANIM only if it was collected. Otherwise the
            // start state is left as it was.
            if (GameManager.Instance.CurrentFightMode.RipOffCount == 1 && GameManager.Instance.CurrentFightMode.CollectSunShineThisAttempt)
            {
                if (GameManager.Instance.CurrentFightMode.IsSunShineCollected)
                {
                    GameManager.Instance.MenuConfigObj.StartStateForMenu = eMenuStates.SUNSHINE_ANIM;
                }
            }
            else
            {
                CheckForNextMenuState();
            }
        }
        else
        {
            CheckForNextMenuState();
            
        }

        // The menu scene is loaded additively through the loading scene after the start state has
        // been chosen.
        GameMgr.LoadManager.LoadSceneWithLoading(eScene.MENU_SCENE, eLoadStyle.LOAD_ASYNC_ADDITIVE, eScene.LOADING_SCENE);
    }

    void CheckFtueState()
    {
    }

    void CheckForNextMenuState()
    {
        FightModeBase fightMode = GameManager.Instance.CurrentFightMode;

        // Pending achievements come first. For example, a tutorial fight with FightWins of 2 and
        // no achievements goes to LEAGUE_SELECTION, and one with 1 win goes to RESULT.
        if (GameManager.Instance.AchievementMgr.AchievementCount > 0)
        {
            //open popup first
            GameManager.Instance.MenuConfigObj.StartStateForMenu = eMenuStates.ACHIEVEMENT_POPUP_SCREEN;
        }
        else if(fightMode.FightType == eFightType.TUTORIAL_FIGHT && fightMode.FightWins > 1)
            {
                //If its Ftue tournament
                GameManager.Instance.MenuConfigObj.StartStateForMenu = eMenuStates.LEAGUE_SELECTION;
            }
        else
            GameManager.Instance.MenuConfigObj.StartStateForMenu = eMenuStates.RESULT;

    }

    public void ForceResetCharacters()
    {
        if (IsPlayerInControl())
        {
            P1Controller.MyControlScript.SetBothCharacterControlTransformPositionAtCinematicMoveEnd();
        }
    }

    bool IsPlayerInControl()
    {
        // Returns false while any fight object is missing, during intros, special moves, rip-off
        // QTE states, win, loss or result screens, during cinematic, bite, projectile combo or
        // knockdown actions of either fighter, or while the time scale is 0 or less.
        if ((CurrentInGameFightMode == null
            || P1Controller == null
            || P1Controller.MyControlScript == null
            || P2Controller == null
            || P2Controller.MyControlScript == null)
            || (CurrentInGameFightMode == null) || (CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_INTRO)
            || (CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_WIN_FIGHT)
            || (CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_LOSE_FIGHT)
            || (CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_SPMOVE1)
            || (CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_SPMOVE2)
            || (CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_SPMOVE3)
            || (CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER2_INTRO)
            || (CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER2_SPMOVE1)
            || (CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER2_SPMOVE2)
            || (CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER2_SPMOVE3)
            || (CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_RIP_OFF_QTE)
            || (CurrentInGameFightMode.CurrentStateId == eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL)
            || (CurrentInGameFightMode.CurrentStateId == eInGameStates.RESULT_SCREEN)
            || P1Controller.MyControlScript.IsInShortCinematicAction()
            || P2Controller.MyControlScript.IsInShortCinematicAction()
            || P1Controller.MyControlScript.IsInCinematicBiteAction()
            || P2Controller.MyControlScript.IsInCinematicBiteAction()
            || P1Controller.MyControlScript.IsInProjectileComboAction()
            || P2Controller.MyControlScript.IsInProjectileComboAction()
            || P1Controller.MyControlScript.IsInKnockDownAction() 
            || P2Controller.MyControlScript.IsInKnockDownAction()
            || Time.timeScale <= 0f)
        {
            return false;
        }
        return true;
    }

}
