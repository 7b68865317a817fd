/*
 * Builds and holds one shared instance that owns the game's managers, the current game mode and
 * fight, and the rules for startup, saving and rewards. The first Instance read runs the
 * constructor. The constructor finds or creates the (GameManagerController) object with its
 * GameController, constructs every manager and starts the rating session. Start must come next: it
 * checks for first launch, runs the per-launch setup that fills the mode dictionary, selects the
 * league mode and a fight, sets that fight's objectives, and then marks initialization done.
 * Update waits for that mark, and on first launch also for the intro video to end, before loading
 * the menu scene once. OnDestroy and OnApplicationPause flush player, timer, achievement and
 * preference data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GalneLin;
using ZalreLia;
using ZalreLia.PricingTool;
using ZalreLia.PushNotification;
namespace GalneLin
{
    /// <summary>
    /// Has no base type, so Unity calls none of its Start, Update, OnDestroy or pause methods by
    /// itself; they run only when another object forwards them.
    /// </summary>
    public class GameManager
    {
        #region  class_members
        //General Access
        private static GameManager m_instance;
        /// <summary>
        /// GameController on the (GameManagerController) scene object, which the constructor either
        /// finds or creates.
        /// </summary>
        private GameController m_gameController;

        private GameConfig m_gameConfig;
        private PlayerProfile m_playerProfile;

        //list of modes
        private Dictionary <eGameMode, GameModeManagerBase> m_gameModeManagersList;

        //current mode
        private GameModeManagerBase m_currentGameModeManager;
        /// <summary>
        /// Cache of the current manager's CurrentMode; CurrentGameMode refreshes it on every read,
        /// while GetGameModeType and GetCurrentFight fill it only when it is null.
        /// </summary>
        private GameModeBase m_currentGameMode;

        private DataWareHouse m_wareHouse;
        private LoadingManager m_loadManager;
        private TimerManager m_timerManager;
        private MonitorSystem m_monitorSystem;

        private MenuConfig m_menuConfig;
        private SecondaryObjectivesManager m_SecObjMgr;
        private ScoringManager m_ScoreMgr;
        private AchievementManager m_achievementMgr;
        private LocalNotificationManager m_localNotManager;
        private TipsSystem m_tips;
        private CharTintInfo m_charTintInfo;
        private OpponentManager m_opponentManager;
        private MoveManager m_moveManager;
        private Store m_IAPStore; //Include common UFZ IAP With other Games
        private List<UFZStroeProduct> m_storeProductList; //Product Details From Storeweb

        private FtueManager m_ftueManager;
        private MetaInfoManager m_metaInfoManager;
        private AppRatingManager m_ratingManager;
        private DropRewardManager m_dropRewardManager;
        private SuggestionSystemManager m_SuggestionSystemMgr;

        private ItemCollection m_pricingItemCollection;

        private bool m_dialogPop = false;       
        private bool m_ISFTUEPausePop;
        private bool m_ISInGameFTUESkip = false;

        //FTUE Variables
        private bool m_ISResultFTUE = true;
        private bool m_ISInGameFTUE = true;
        private bool m_ISRipOffFTUE = true;
        private bool m_ISSunshineFTUE = true;
        bool m_IsZombieStoreFTUE = true;
        bool m_IsZombieWeaponFTUE = true;
        /// <summary>
        /// Read together with m_IsZombieWeaponFTUE by ISArmorWeaponFtue during Start; both start
        /// true, so only a setter call made before then changes that check.
        /// </summary>
        bool m_IsZombieArmorFTUE = true;
        bool m_IsZombieUpGradeFTUE = true;

        /// <summary>
        /// Set at the end of ExecuteBasicProcedure; Update loads no scene while it is false.
        /// </summary>
        private bool m_IsAllInitializationDone = false;
        /// <summary>
        /// Makes GoToNextScene_withoutABCase act once, even though Update keeps calling it every
        /// frame after initialization.
        /// </summary>
        private bool m_IsNextSceneLoadCalled = false;
        #endregion

        #region class_properties
        /// <summary>
        /// Every read goes through InstanceValidator, so the first read anywhere builds the whole
        /// set of managers.
        /// </summary>
        public static GameManager Instance { get { return (InstanceValidator()); } }
        public Dictionary<eGameMode, GameModeManagerBase> GameModeManagersList { get { return(m_gameModeManagersList);} }
        /// <summary>
        /// Always yields the LEAGUE manager, because GetCurrentGameModeManager passes MAX, which
        /// falls to the else branch.
        /// </summary>
        public GameModeManagerBase CurrentGameModeManager { get { return(GetCurrentGameModeManager()); } }
        public GameConfig CurrentGameConfig { get { return (m_gameConfig); } }
        /// <summary>
        /// Re-reads the current manager's CurrentMode on each access, so a mode change made inside
        /// the manager shows up here without a separate set call.
        /// </summary>
        public GameModeBase CurrentGameMode { get {return(GetCurrentGameMode());} }
        public FightModeBase CurrentFightMode { get { return (GetCurrentFight()); } }
        public PlayerProfile PlayerProfile { get { return (m_playerProfile); } }
        public LoadingManager LoadManager { get { return (m_loadManager);} }
        public TimerManager TimerMgr { get { return (m_timerManager); } }
        public MonitorSystem MonitorSys { get { return (m_monitorSystem); } }
        public DataWareHouse WareHouse { get { return (m_wareHouse); } }        
        /// <summary>
        /// Private shortcut to the DataSaveUtility singleton. It has the same name and type as the
        /// class, so DataSaveUtility.Instance elsewhere in this class still resolves to the static
        /// member.
        /// </summary>
        private DataSaveUtility DataSaveUtility { get { return (DataSaveUtility.Instance); } }
         public MenuConfig MenuConfigObj { get { return (m_menuConfig); } }
        public SecondaryObjectivesManager SecObjMgr { get { return (m_SecObjMgr); } }
        public ScoringManager ScoreMgr { get { return (m_ScoreMgr); } }
        public AchievementManager AchievementMgr { get { return (m_achievementMgr); } }
        public TipsSystem Tips { get { return (m_tips); } }
        
        public CharTintInfo CharTintInfo { get { return (m_charTintInfo); } }

        public OpponentManager OpponentMgr { get { return (m_opponentManager); } set { m_opponentManager = value; } }
        public MoveManager MoveMgr { get { return (m_moveManager); } set { m_moveManager = value; } }
        //IAPStore   

        public Store GetIAPStore { get { return (m_IAPStore); } }

        //Fullfilled ProductList From storeweb
        public List<UFZStroeProduct> GetStoreProductList { get { return (m_storeProductList); } set { m_storeProductList = value; } }

        public FtueManager MyFtueManager { get { return m_ftueManager; } set { m_ftueManager = value; } }        
        public MetaInfoManager MyMetaInfoManager { get { return m_metaInfoManager; } set { m_metaInfoManager = value; } }
        public LocalNotificationManager LocalNotifyManager { get { return m_localNotManager; } set { m_localNotManager = value; } }
        public AppRatingManager RatingManager { get { return (m_ratingManager); } }
        public SuggestionSystemManager SuggSysMgr { get { return (m_SuggestionSystemMgr);} }
        

        /// <summary>
        /// Loaded from the pricing plugin on first read and then cached; a null result leaves the
        /// field null, so the next read asks the plugin again.
        /// </summary>
        public ItemCollection PricingItemCollection { 
            get { 
                if (m_pricingItemCollection == null) 
                    m_pricingItemCollection = PluginsManager.GetAllPricingToolItems(); 

                return m_pricingItemCollection; 
            } 
        }


        public bool ISDialogPop { get { return m_dialogPop; } set { m_dialogPop = value; } }

        public bool ISFTUESPausePop { get { return m_ISFTUEPausePop; } set { m_ISFTUEPausePop = value; } }
        public bool ISInGameFTUESkip { get { return m_ISInGameFTUESkip; } set { m_ISInGameFTUESkip = value; } }
        public bool ISInGameFTUE { get { return m_ISInGameFTUE; } set { m_ISInGameFTUE = value; } } 
        public bool ISRipOffFTUE { get { return m_ISRipOffFTUE; } set { m_ISRipOffFTUE = value; } }
        public bool ISSunshineFTUE { get { return m_ISSunshineFTUE; } set { m_ISSunshineFTUE = value; } }
        public bool ISResultFTUE { get { return m_ISResultFTUE; } set { m_ISResultFTUE = value; } }
        public bool ISZombieStoreFTUE { get { return m_IsZombieStoreFTUE; } set { m_IsZombieStoreFTUE = value; } }
        public bool ISZombieWeaponFTUE { get { return m_IsZombieWeaponFTUE; } set { m_IsZombieWeaponFTUE = value; } }
        public bool ISZombieArmorFTUE { get { return m_IsZombieArmorFTUE; } set { m_IsZombieArmorFTUE = value; } }
        public bool ISZombieUpGradeFTUE { get { return m_IsZombieUpGradeFTUE; } set { m_IsZombieUpGradeFTUE = value; } }


        public bool IsNextSceneLoadCalled {
            get { return m_IsNextSceneLoadCalled; }
            set { m_IsNextSceneLoadCalled = value; }
        }

        #endregion

        #region INIT
        /// <summary>
        /// m_instance is set only after the constructor returns, so code that runs during
        /// construction sees it as null.
        /// </summary>
        private static GameManager InstanceValidator()
        {
            if (m_instance == null) {
                m_instance =  new GameManager();
            }

            return m_instance;
        }

        /// <summary>
        /// Reuses an existing (GameManagerController) object when the scene has one; otherwise it
        /// creates that object and adds the GameController.
        /// </summary>
        private GameManager() {
            Utility.PrintDebugMsg("UZF Debug : GameManager Instance - Begin " + Time.realtimeSinceStartup);

            GameObject gameController = GameObject.Find("(GameManagerController)");
            if (gameController == null)
            {
                gameController = new GameObject();
                gameController.name = "(GameManagerController)";
                m_gameController = gameController.AddComponent<GameController>();
            }
            else
            {
                m_gameController = gameController.GetComponent<GameController>();
            }

            // Only constructs managers and starts the rating session here; the data-dependent
            // setup waits for Start.
            Initialize();

            Utility.PrintDebugMsg("UZF Debug : GameManager Instance - End " + Time.realtimeSinceStartup);
        }

        ~GameManager() { }

        public void Start() {
            ExecuteBasicProcedure();
        }

        public void Update() {
            UpdateLoop();            

            // On first launch the scene change also waits for the intro video started in
            // FirstTimeExecution to stop playing.
            if (m_gameConfig.IsGameFirstLaunch)
            {

                if (!NativeVideo.Instance.isVideoPlaying() && m_IsAllInitializationDone)
                    GoToNextScene_withoutABCase();
            }
            else
            {
                if (m_IsAllInitializationDone)
                    GoToNextScene_withoutABCase();
            }
        }

        

        /// <summary>
        /// Saves through ExecuteDataSaveProcedures, then writes the buffered data to file, then
        /// ends the analytics session.
        /// </summary>
        public void OnDestroy() {
            ExecuteDataSaveProcedures();
            DataSaveUtility.Instance.WriteAllDataToFile();
            FlurryAndroid.onEndSession();
        }

        /// <summary>
        /// Saves on both pause and resume, since a_pauseStatus is not checked here, then passes the
        /// status to the local notification manager if one exists.
        /// </summary>
        public void OnApplicationPause(bool a_pauseStatus) {
            ExecuteDataSaveProcedures();
            if (m_localNotManager != null)
            {
                m_localNotManager.OnApplicationPause(a_pauseStatus);

            }
        }

        public void OnApplicationFocus(bool a_focusStatus) {
        }

        public void OnApplicationQuit() {
        }

        private void Initialize() {
            InitBasicManagers();
            SessionStart();
        }

        /// <summary>
        /// Only constructs objects. Their Init or Initialize calls run later, in
        /// GeneralInitializations during Start.
        /// </summary>
        private void InitBasicManagers() {
            //GameManager Stuff
            m_gameConfig = new GameConfig();
            m_loadManager = new LoadingManager();
            m_wareHouse = new DataWareHouse();
            m_playerProfile = new PlayerProfile();
            m_timerManager = new TimerManager();
            m_monitorSystem = new MonitorSystem();
            m_SecObjMgr = new SecondaryObjectivesManager();
            m_ScoreMgr = new ScoringManager();
            m_achievementMgr = new AchievementManager();
            m_tips = new TipsSystem();
            m_charTintInfo = new CharTintInfo();
            m_menuConfig = new MenuConfig(6500, 750, 3500, 1900, 200);
            m_opponentManager = new OpponentManager();
            m_moveManager = new MoveManager();
            
            //meta managers
            m_IAPStore = new Store();            
            m_metaInfoManager = new MetaInfoManager();
            m_ratingManager = new AppRatingManager();
            m_dropRewardManager = new DropRewardManager();

            //managers that need "this"
            m_ftueManager = new FtueManager(this);
            m_localNotManager = new LocalNotificationManager(this);
            m_SuggestionSystemMgr = new SuggestionSystemManager();
        }

        /// <summary>
        /// Chooses first-launch or returning-launch work, then runs the per-launch setup, and only
        /// after that sets m_IsAllInitializationDone, which releases Update's scene change.
        /// </summary>
        private void ExecuteBasicProcedure() {

            Utility.PrintDebugMsg("UZF Debug : GameManager ExecuteBasicProcedure() - Begin " + Time.realtimeSinceStartup);

            Utility.PrintDebugMsg("UZF Debug : GameManager Pricing Tool Initialized " + Time.realtimeSinceStartup);
           
            // Sets IsGameFirstLaunch, which both the branch below and Update read.
            m_gameConfig.CheckForFirstLaunch();

            if (m_gameConfig.IsGameFirstLaunch) {
               
                FirstTimeExecution();
            } 
            else {
                
                NotFirstTimeExecution();
            }

          

            EveryTimeExecution();

            m_IsAllInitializationDone = true;

            Utility.PrintDebugMsg("Game Manager : All Initialization Done");
            Utility.PrintDebugMsg("UZF Debug : GameManager ExecuteBasicProcedure() - End " + Time.realtimeSinceStartup);
        }

        /// <summary>
        /// Loads the menu scene additively, with no loading scene, unless the FTUE manager reports
        /// that it took an action.
        /// </summary>
        private void GotoNextScene_withABCase() {

            if (!m_ftueManager.CheckForFtueAction()) {
                m_loadManager.LoadScene(eScene.MENU_SCENE, eLoadStyle.LOAD_ASYNC_ADDITIVE);
            }
        }

        /// <summary>
        /// The flag is set before any other work, so later frames skip the body. When
        /// CheckForFtueAction returns true, the FTUE flow handles the next step; otherwise the menu
        /// loads directly through the loading scene.
        /// </summary>
        private void GoToNextScene_withoutABCase() {

            if (!IsNextSceneLoadCalled) 
            {
                IsNextSceneLoadCalled = true;

                Debug.Log("Go to next Scene Called ... without AB Case");

                GameServices.Instance.Initialised();

                if (!m_ftueManager.CheckForFtueAction())
                {
                    m_loadManager.LoadSceneWithLoading(eScene.MENU_SCENE, eLoadStyle.LOAD_DIRECT, eScene.LOADING_SCENE);
                }
            }
        }

        /// <summary>
        /// Runs on first launch only: records the event and starts the intro video with localized
        /// overlay text.
        /// </summary>
        private void FirstTimeExecution() {
            AnalyticsEventHandler.GameFirstLaunch();
            NativeVideo.Instance.PlayVideo("narrative_in");
            NativeVideo.Instance.ShowOverlayText(string.Empty, I2.Loc.ScriptLocalization.Get("KEY_INTRO_VIDEO_TEXT2"));
        }

        private void NotFirstTimeExecution() {

        }

        /// <summary>
        /// Pins the internal version at 4. When the stored previous version differs from 4, it
        /// takes the stored current version before that is overwritten. For example, previous 3 and
        /// current 3 become previous 3 and current 4; a stored previous of 4 stays unchanged.
        /// </summary>
        private void EveryTimeExecution() {
            AnalyticsEventHandler.GameLaunch();
            m_gameConfig.ManageUpdates();
            int liteInternalVersion = 4;
            if (liteInternalVersion != m_gameConfig.PreviousInternalVersion)
            {
                m_gameConfig.PreviousInternalVersion = m_gameConfig.InternalVersion;
            }
            m_gameConfig.InternalVersion = liteInternalVersion;
            m_gameConfig.VersionNo = "0.4.7";

            // Runs after the version fields are written, so its checks see this launch's
            // InternalVersion.
            VersionMappingCheck();
            GeneralInitializations();

            // Instantiates the SDK prefab from Resources and names it SDK; Instantiate throws if
            // the resource does not load.
            GameObject sdk = (GameObject)GameObject.Instantiate(Resources.Load("12_SDK/SDK"));
            sdk.name = "SDK";
            AchievementMgr.Init();

            
            // The mode dictionary is only filled inside GeneralInitializations, so these calls
            // must follow it.
            SetCurrentGameModeManager(eGameMode.LEAGUE);
            SetCurrentGameMode();
            SetAudioSettings();

            (m_currentGameModeManager as LeagueManager).SetCurrentLeague(0);
            // The LeagueManager cast before this works because LEAGUE maps to a LeagueManager.
            // League 0 becomes current, and index 1 is that league's second fight, so the league
            // needs at least two fights.
            m_currentGameMode.CurrentFight = m_currentGameModeManager.CurrentMode.AllFights[1];
            // Its challenges, as choosing it on the map sets them: the lab's Next takes it to the
            // pre-fight screen and the fight without the map.
            InitializeSecondaryObjectivesForFight();
        }

        /// <summary>
        /// Initializes the managers in this order, with the warehouse filled before opponents, game
        /// modes and the player profile, and the player config after the profile.
        /// </summary>
        private void GeneralInitializations()
        {
            Utility.PrintDebugMsg("UZF Debug : GameManager GeneralInitializations() - Begin " + Time.realtimeSinceStartup);
            //these managers initialize
            m_metaInfoManager.Init();
            m_ftueManager.Initialize();
            m_moveManager.Initialize();
            m_SecObjMgr.Init();
            
            Utility.PrintDebugMsg("UZF Debug : GameManager WareHouse - Begin " + Time.realtimeSinceStartup);
            m_wareHouse.InitializeDataPopulation();
            Utility.PrintDebugMsg("UZF Debug : GameManager WareHouse - End " + Time.realtimeSinceStartup);

            m_opponentManager.Initialize();
            InitializeAllGameModes();

            Utility.PrintDebugMsg("UZF Debug : GameManager Player - Begin " + Time.realtimeSinceStartup);
            m_playerProfile.Initialize();
            Utility.PrintDebugMsg("UZF Debug : GameManager Player - End " + Time.realtimeSinceStartup);

            m_gameConfig.InitForPlayer();
            m_tips.Initialize();
            m_charTintInfo.Initialize();

            SuggSysMgr.InitializeSuggestionSystem();

            Utility.PrintDebugMsg("UZF Debug : GameManager GeneralInitializations() - End " + Time.realtimeSinceStartup);

            // Assigns the reward handler for opened push notifications; because it assigns rather
            // than adds, this replaces any handler set earlier.
            RGPushNotification.onRewardNotificationOpened = this.OnRewardNotificationOpened;
        }

        /// <summary>
        /// Copies the stored sfx and music levels into MasterAudio's master and playlist volumes.
        /// </summary>
        private void SetAudioSettings()
        {
            MasterAudio.MasterVolumeLevel = CurrentGameConfig.Sfx;
            MasterAudio.PlaylistMasterVolume = CurrentGameConfig.Music;
        }

        public void IntroVideo() {
            NativeVideo.Instance.PlayVideo("narrative_in");
        }

        private void SessionStart() {
            m_ratingManager.SessionStart();           
        }

        public void OnRewardNotificationQuery() 
        {
        }

        /// <summary>
        /// Acts only when the push message was clicked. The developer payload is parsed as JSON,
        /// and if the result is not a JSON object, the as cast passes null to ManagePushRewards.
        /// </summary>
        private void OnRewardNotificationOpened(PushNotificationData a_pushData)
        {
            if (a_pushData.IsPusgMsgClicked)
                m_dropRewardManager.ManagePushRewards(MiniJSON.Json.Deserialize(a_pushData.DataForDeveloper) as Dictionary<string, System.Object>);
        }
        #endregion
        
        #region UPDATE STUFF

        private void UpdateLoop() {
            if (m_timerManager != null) { m_timerManager.Update(); }
        }

        /// <summary>
        /// Stores player currency before DataSaveUtility.WriteAllData, then timers and
        /// achievements, and saves all prefs last; the timer manager is passed itself as the data
        /// to save.
        /// </summary>
        private void ExecuteDataSaveProcedures() {
            m_playerProfile.SavePlayerCurrency();
            DataSaveUtility.WriteAllData();
            m_timerManager.SaveData(m_timerManager);
            m_achievementMgr.SaveAllAchievementData();
            DataSaveUtility.SaveAllPrefs();
        }
        #endregion

        #region MODE STUFF



        /// <summary>
        /// Creates a new dictionary on each call, discarding any earlier managers; only LEAGUE is
        /// added.
        /// </summary>
        private void InitializeAllGameModes(){
            m_gameModeManagersList = new Dictionary<eGameMode, GameModeManagerBase>();

            m_gameModeManagersList.Add(eGameMode.LEAGUE, new LeagueManager());
            
        }
        
        /// <summary>
        /// SURVIVAL and PRACTICE look up their own keys; any other value, MAX included, maps to
        /// LEAGUE.
        /// </summary>
        public void SetCurrentGameModeManager(eGameMode a_gameMode) {
            if (a_gameMode == eGameMode.LEAGUE) { m_currentGameModeManager = m_gameModeManagersList[eGameMode.LEAGUE]; }
            else if (a_gameMode == eGameMode.SURVIVAL) { m_currentGameModeManager = m_gameModeManagersList[eGameMode.SURVIVAL]; }
            else if (a_gameMode == eGameMode.PRACTICE) { m_currentGameModeManager = m_gameModeManagersList[eGameMode.PRACTICE]; }
            else { m_currentGameModeManager = m_gameModeManagersList[eGameMode.LEAGUE]; }
        }

        /// <summary>
        /// Passing MAX makes this reselect the LEAGUE manager before returning it.
        /// </summary>
        private GameModeManagerBase GetCurrentGameModeManager() {
            SetCurrentGameModeManager(eGameMode.MAX);
            return (m_currentGameModeManager);
        }

        /// <summary>
        /// Fills the cached mode only when none is set, then returns its ModeType.
        /// </summary>
        public eGameMode GetGameModeType(){
            if(m_currentGameMode == null){
                SetCurrentGameMode();
            }
            return m_currentGameMode.ModeType;
        }

        private GameModeBase GetCurrentGameMode() {
            SetCurrentGameMode();
            return (m_currentGameMode);

        }

        /// <summary>
        /// Falls back to the default manager when none is chosen; the second check skips the read
        /// if the manager is still null.
        /// </summary>
        private void SetCurrentGameMode() {
            if (m_currentGameModeManager == null) { SetCurrentGameModeManager(eGameMode.MAX); }
            if(m_currentGameModeManager != null) { m_currentGameMode = m_currentGameModeManager.CurrentMode; }

        }

        private FightModeBase GetCurrentFight() {
            if (m_currentGameMode == null) { SetCurrentGameMode(); }
            return (m_currentGameMode.CurrentFight);
        }
        #endregion

        #region FIGHT STUFF

        /// <summary>
        /// Goes through CurrentGameMode, which re-reads the mode, and hands its current fight to
        /// the objectives manager; if either is null it logs an error and sets nothing.
        /// </summary>
        public void InitializeSecondaryObjectivesForFight() {
            if (CurrentGameMode != null && CurrentGameMode.CurrentFight != null){ m_SecObjMgr.InitializeObjectivesForFight(CurrentGameMode.CurrentFight); }
            else { Debug.LogError("Current Fight not initialized for assigning secondary objectives"); }
        }

        #endregion

        /// <summary>
        /// Sums GetTotalStars over every league in the LEAGUE manager's ModeList; an empty list
        /// gives 0.
        /// </summary>
        public int GetAllStarsFromAllLeagues() {
            int retVal = 0;
            LeagueManager lMgr = m_gameModeManagersList[eGameMode.LEAGUE] as LeagueManager;
            foreach (LeagueMode lMode in lMgr.ModeList) {
                retVal += lMode.GetTotalStars();
            }
            return retVal;
        }



        /// <summary>
        /// Credits gold, silver and XP from the total that counts fight-end challenges only; each
        /// coin amount goes through an (int) cast before AddCurrency.
        /// </summary>
        public void UpdateResultInPlayerProfile() {

            m_playerProfile.Currency.AddCurrency(eCurrencyType.CURRENCY_GOLD_COINS, (int)m_ScoreMgr.TotalRewardWithFightEndChallengesOnly.CurrencyReward.GoldCoins);
            m_playerProfile.Currency.AddCurrency(eCurrencyType.CURRENCY_SILVER_COINS, (int)m_ScoreMgr.TotalRewardWithFightEndChallengesOnly.CurrencyReward.SilverCoins);
            m_playerProfile.XpInfo.IncrementXP(m_ScoreMgr.TotalRewardWithFightEndChallengesOnly.XpReward);
        }

        /// <summary>
        /// Same crediting as UpdateResultInPlayerProfile, but using the reward that one objective
        /// earned.
        /// </summary>
        public void UpdateResultInPlayerProfileForSpecificChallenges(SecondaryObjective _SecObj)
        {
            m_playerProfile.Currency.AddCurrency(eCurrencyType.CURRENCY_GOLD_COINS, (int)_SecObj.SecObjRewardEarned.CurrencyReward.GoldCoins);
            m_playerProfile.Currency.AddCurrency(eCurrencyType.CURRENCY_SILVER_COINS, (int)_SecObj.SecObjRewardEarned.CurrencyReward.SilverCoins);
            m_playerProfile.XpInfo.IncrementXP(_SecObj.SecObjRewardEarned.XpReward);
        }


        /// <summary>
        /// When a_afterMatchEnd is false, _count is raised by one first. League and boss fights
        /// drop 0.2 per step from count 1 and bottom out at 0.2 from count 5; for example _count 2
        /// before match end becomes 3, giving 0.6. Tutorial and wrangler fights pay 1.0 only at
        /// count 1 and 0 from count 2. Grind fights always pay 1.0. Counts of 0 or below, and other
        /// fight types, keep 1.0.
        /// </summary>
        public float GetRewardMultiplier(int _count, bool a_afterMatchEnd = true) {

            float retval = 1.0f;

            if (!a_afterMatchEnd)
                ++_count;

            // Reads the fight through CurrentFightMode, so a current mode with a fight set is
            // required.
            switch (Instance.CurrentFightMode.FightType) {
                case eFightType.TUTORIAL_FIGHT:
                    if (_count == 1) { retval = 1.0f; }
                    else if (_count >= 2) { retval = 0.0f; }
                    break;

                case eFightType.LEAGUE_FIGHT:
                case eFightType.BOSS_FIGHT:
                    if (_count == 1) { retval = 1.0f; }
                    else if (_count == 2) { retval = 0.8f; }
                    else if (_count == 3) { retval = 0.6f; }
                    else if (_count == 4) { retval = 0.4f; }
                    else if (_count >= 5) { retval = 0.2f; }

                    break;

                case eFightType.GRIND_FIGHT:
                    retval = 1.0f;
                    break;

                case eFightType.WRANGLER_FIGHT:
                    if (_count == 1) { retval = 1.0f; }
                    else if (_count >= 2) { retval = 0.0f; }

                    break;
                default:

                    break;
            }


            return retval;
        }

        #region CHEATS

        /// <summary>
        /// Applies five cheats in one call: FTUE completion, coins, unlocking every league and
        /// fight, wrangler level 100, and every zombie made available in the store.
        /// </summary>
        public void SetCheatsOn() {

            SetFTUEForceComplete();
            SetCurrencyCheat();
            SetLeagueUnlockCheat();
            SetWranglerLevelUpCheat();
            SetAllZombiesAvailabelInStore();
        }

        /// <summary>
        /// Marks the FTUE as force-completed and clears five stored FTUE flags: rip-off, sunshine,
        /// upgrade, weapon and armor.
        /// </summary>
        private void SetFTUEForceComplete() {

            m_ftueManager.CurrentStage = eFtuePhases.FTUE_FORCE_COMPLETE;            
            m_ftueManager.FtuePrefData.SetGetRipOffFtue = false;
            m_ftueManager.FtuePrefData.SetGetSunshineFtue = false;
            m_ftueManager.FtuePrefData.SetGetZombieUpGradeState = false;
            m_ftueManager.FtuePrefData.SetGetZombieWeaponState = false;
            m_ftueManager.FtuePrefData.SetGetZombieArmorState = false;
        }

        /// <summary>
        /// Overwrites both coin balances instead of adding to them.
        /// </summary>
        private void SetCurrencyCheat() {
            m_playerProfile.Currency.SilverCoins = 1000000;
            m_playerProfile.Currency.GoldCoins = 100000;
        }

        /// <summary>
        /// Reselects the LEAGUE manager, then unlocks every league and each of its league, grind
        /// and wrangler fights. Boss fights also lose their star requirement and any positive
        /// sunshine requirement.
        /// </summary>
        private void SetLeagueUnlockCheat() {
            SetCurrentGameModeManager(eGameMode.LEAGUE);
            SetCurrentGameMode();

            for(int i = 0; i < m_currentGameModeManager.ModeList.Count; i++) {
                m_currentGameModeManager.ModeList[i].IsLocked = false;
                m_currentGameModeManager.ModeList[i].CanBeUnLocked = true;
                int j = 0;

                for (j = 0; j < m_currentGameModeManager.ModeList[i].AllFights.Count; j++) {
                    m_currentGameModeManager.ModeList[i].AllFights[j].IsLocked = false;
                    m_currentGameModeManager.ModeList[i].AllFights[j].CanBeUnLocked = true;
                    if (m_currentGameModeManager.ModeList[i].AllFights[j].FightType == eFightType.BOSS_FIGHT) {
                        m_currentGameModeManager.ModeList[i].AllFights[j].StarsToUnlock = 0;
                        if (m_currentGameModeManager.ModeList[i].AllFights[j].ReqSunShine > 0) {
                            m_currentGameModeManager.ModeList[i].AllFights[j].ReqSunShine = 0;
                        }
                    }
                }
                for (j = 0; j < m_currentGameModeManager.ModeList[i].GrindFights.Count; j++) {
                    m_currentGameModeManager.ModeList[i].GrindFights[j].IsLocked = false;
                    m_currentGameModeManager.ModeList[i].GrindFights[j].CanBeUnLocked = true;
                }
                for (j = 0; j < m_currentGameModeManager.ModeList[i].WranglerFights.Count; j++) {
                    m_currentGameModeManager.ModeList[i].WranglerFights[j].IsLocked = false;
                    m_currentGameModeManager.ModeList[i].WranglerFights[j].CanBeUnLocked = true;
                }
            }
        }

        private void SetWranglerLevelUpCheat() {
            m_playerProfile.WranglerInfo.WranglerLevel = 100;
        }

        //Set All zombies avaliable in store
        private void SetAllZombiesAvailabelInStore() {
            // Clears IsToUnlockOnDefeat on every configured zombie.
            foreach (var item in m_playerProfile.ZombieConfigMgr.ZombieConfigCollection) {
                item.Value.MyZombie.IsToUnlockOnDefeat = false;
            }
        }

        #endregion

        #region HACKS
        /// <summary>
        /// Runs from EveryTimeExecution after the version fields are written.
        /// </summary>
        private void VersionMappingCheck() { ManageBoostFtueForVersion();  ISArmorWeaponFtue(); }
       
        /// <summary>
        /// Acts only when the previous internal version is 2 and the current one is 3. A stored
        /// FTUE phase of 2 or more unlocks the boost and moves the phase to 3. Phase 1, with the
        /// first league's third fight finished and its fourth not finished, moves the phase to 2.
        /// </summary>
        private void ManageBoostFtueForVersion() {
            if (m_gameConfig.PreviousInternalVersion == 2 && m_gameConfig.InternalVersion == 3) {
                FtuePrefightDataManager ftPrefMgr = new FtuePrefightDataManager();
                int boostUnlockStage = 2;
                int ftuePhase = ftPrefMgr.GetCurrentPhase();

                if (ftuePhase >= boostUnlockStage) {
                    DataSaveUtility.Instance.SetBool("FTUE_BOOST_UNLOCKED", true);
                    ftPrefMgr.SetCurrentPhase(3); //phases will be over for this
                }
                else if (ftuePhase == 1 && GameModeManagersList[eGameMode.LEAGUE].ModeList[0].AllFights[2].IsFinished && !GameModeManagersList[eGameMode.LEAGUE].ModeList[0].AllFights[3].IsFinished) {
                    //boost unlocked but level was not completed 
                    ftPrefMgr.SetCurrentPhase(2);
                }
            }
        }

        /// <summary>
        /// Returns early only when the armor and weapon FTUE flags are both true and the stored
        /// pre-flag is still false; in every other case it sets the stored flag true.
        /// </summary>
        private void ISArmorWeaponFtue() {
            if (m_IsZombieArmorFTUE && m_IsZombieWeaponFTUE && !MyFtueManager.FtuePrefData.SetGetArmorWeaponPre) return;
            MyFtueManager.FtuePrefData.SetGetArmorWeaponPre = true;
        }
        #endregion
    }
}
