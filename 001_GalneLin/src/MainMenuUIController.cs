/*
 * Drives the main menu as a Unity component: Start prepares player inventory and rewards, builds a
 * MainMenuUIManager whose MenuStateMachine holds the current screen, and wires the top and bottom
 * bars so their buttons call that machine. Each state change returns through
 * CallBackOnStateChange, which refreshes both bars, the XP and currency readout and the background
 * tint, then passes the new and previous states to StateChangeCallBack. Wrangler level-up and
 * achievement events from GameManager open popups through the popup manager. The manager must
 * exist before the bars register their callbacks, and Update and LateUpdate forward to it every
 * frame.
 */
using GalneLin;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuUIController : UIManagerControllerBase {

    [SerializeField]
    private MainMenuUIManager m_menuUIManager;

    [SerializeField]
    private MenuTopBarController m_topBarController;

    [SerializeField]
    private BottomButtonController m_bottomBarController;

    [SerializeField]
    private RG.POPUP.PopUpManager m_popupManager;

    [SerializeField]
    private LeaguesVisibilioty m_leagueVisibility;


    [SerializeField]
    private PanBgTintController m_panBgTintController;

    [SerializeField]
    private VoiceOverHandler m_voiceOverHandler;

    [SerializeField]
    private LabManagerController m_labManagerController;

    #region SerializedVariables
    /// <summary>
    /// Pairs menu states with their root GameObjects; GetBaseGO indexes this list directly by state
    /// number, so it relies on the order left by the Sort in Start, while GetGameObjectForState
    /// searches it by state instead.
    /// </summary>
    [SerializeField]
    public List<MenuBaseObjects> m_menuStateBaseGO;
    [SerializeField]
    public AudioPlaylistController m_audioPlaylistController;

    #endregion

    #region Properties

    #region SerializedProperties
    public eMenuStates CurrentMenuState{
        get{
            return m_menuUIManager.StateMachine.CurrentState;
        }
    }

    public MenuStateMachine StateMachine{
        get {
            return m_menuUIManager.StateMachine;
        }
    }

    public MainMenuUIManager MenuManager {
        get {
            return m_menuUIManager;
        }
    }

    public BottomButtonController BottomBtnController {
        get {
            return m_bottomBarController;
        }
    }

    public MenuTopBarController TopBarController {
        get {
            return m_topBarController;
        }
    }

    public RG.POPUP.PopUpManager PopupManager {
        get {
            return m_popupManager;
        }
    }

    public AudioPlaylistController AudioPlayListController{
        get{
            return m_audioPlaylistController;
        }
    }

    public VoiceOverHandler VoiceOverHandler{
        get{
            return m_voiceOverHandler;
        }
    }

    public LeaguesVisibilioty LeagueVisibility {
        get {
            return m_leagueVisibility;
        }
    }

    public PanBgTintController PanBgTintController {
        get {
            return m_panBgTintController;
        }
    }
    #endregion

    #region CallBackProperty

    /// <summary>
    /// Called with the new state first and the previous state second, after both bars and the tint
    /// are refreshed; OnDestroy clears it.
    /// </summary>
    public MyDelegates.DelegateVoidDualParam<eMenuStates, eMenuStates> StateChangeCallBack { get; set; }

    public LabManagerController LabManagerController {
        get {
            return m_labManagerController;
        }
    }

    /// <summary>
    /// Receives the level-up popup after SetPopup has run on it, so a listener sees it fully set
    /// up.
    /// </summary>
    public MyDelegates.DelegateVoidSingleParam<RG.POPUP.PopUp> OnWranglerLvlUP { get; set; }

    #endregion

    #endregion

    #region Methods

    /// <summary>
    /// Linear search that returns the first entry whose state matches, or null when none does, so
    /// callers must check the result.
    /// </summary>
    public GameObject GetGameObjectForState(eMenuStates _state) {
        foreach (var item in m_menuStateBaseGO) {
            if (item.m_menuState == _state) {
                return item.m_menuStateBaseGO;
            }
    
        }

        return null;
    }
    // Use this for initialization
    void Start () {
        GameManager.Instance.PlayerProfile.Inventory.InitializeAllManagers();
        GameManager.Instance.OnRewardNotificationQuery();
        GameManager.Instance.ISInGameFTUESkip = false;
        // Sorted before anything reads the list by index.
        m_menuStateBaseGO.Sort();
        // CreateStateManager must run before InitialiseBottomBar and InitialiseTopBar, because
        // both hand the state machine's methods to the bars as delegates.
        m_menuUIManager = new MainMenuUIManager();
        m_menuUIManager.CreateStateManager(this);
        InitialiseBottomBar();

        // Plain assignment replaces any earlier level-up handler rather than adding to it;
        // OnDestroy sets it back to null.
        GameManager.Instance.PlayerProfile.WranglerInfo.CallBackOnWrangLvlUP = new MyDelegates.DelegateVoid(OnWranglerLevelUp);
      GameManager.Instance.AchievementMgr.RegisterForAchievementCallbacks(new MyDelegates.DelegateVoid(OnAchievementUnlocked));
  
        InitialiseTopBar();
        // The first screen is entered once the bars and the screen-change report are in place, so
        // it is reported (from NONE) as every later change is.
        m_menuUIManager.InitialiseStartingState();

        RemoveLoadingSceneContents();
        if(null != m_voiceOverHandler){
            m_voiceOverHandler.Init(this);
        }
        ABUtility.ApplyShadersToMaterials();
    // The voiceovers audio group is muted whenever voice-over is off in the current game config.
    MasterAudio.GrabGroup("voiceovers", true).isMuted = !GameManager.Instance.CurrentGameConfig.VoiceOver;

        // The guard keeps billing from being initialised again when the menu scene starts a second
        // time.
        if (!Unibiller.Initialised)
        {
            Unibiller.Initialise();
        }
        GameManager.Instance.GetIAPStore.UpdatePricingToolData();
    }

  private void OnDestroy()
  {   
    GameManager.Instance.PlayerProfile.WranglerInfo.CallBackOnWrangLvlUP = null;
        // Once this scene stops listening, achievement callbacks are switched to buffering in the
        // achievement manager.
        GameManager.Instance.AchievementMgr.EnableCallBackBuffering();
        m_menuUIManager = null;
        StateChangeCallBack = null;
  }

    void Update() {
        m_menuUIManager.OnUpdate();
    }

    void LateUpdate() {
        m_menuUIManager.OnLateUpdate();
    }

    void FixedUpdate () {
    }

    #region Init

   

    private void InitialiseTopBar() {
        RegisterTopBarCallBacks();
        // The top bar is filled once here for whatever state is current, since the starting state
        // is entered only later in Start.
        m_menuUIManager.StateMachine.RegisterStateChangedDelegate(new MyDelegates.DelegateVoid(CallBackOnStateChange));
        UpdateTopBar();
    }

    public void RegisterTopBarCallBacks() {
        // The top bar gets ChangeState for direct screen switches and ChangeStateToPreviousState
        // for going back.
        m_topBarController.RegisterCallbacks(new MyDelegates.DelegateVoidSingleParam<int>(m_menuUIManager.StateMachine.ChangeState),new MyDelegates.DelegateVoidSingleParam<MenuTopBarController.eStateMachineEnum>(m_menuUIManager.StateMachine.ChangeStateToPreviousState));

    }

    private void InitialiseBottomBar() {
        m_bottomBarController.RegisterCallbacks(new MyDelegates.DelegateVoidSingleParam<int>(m_menuUIManager.StateMachine.ChangeState));
    }

    #endregion

    public GameObject GetBaseGO(uint a_menuState) {
        // The state number is used as a list index, so a value at or beyond the list count throws
        // ArgumentOutOfRangeException.
        return m_menuStateBaseGO[(int)a_menuState].m_menuStateBaseGO;
    }

    private void CallBackOnStateChange() {
        m_topBarController.SetScreenTopBar(m_menuUIManager.StateMachine.CurrentState);
        m_bottomBarController.SetScreenBottomBar(m_menuUIManager.StateMachine.CurrentState);
        UpdateTopBar();
        m_panBgTintController.ApplyTintToBg(m_menuUIManager.StateMachine.CurrentState);
        if (StateChangeCallBack != null) {
            // The machine's PreviousState is cast to eMenuStates before being handed on.
            StateChangeCallBack.Invoke(m_menuUIManager.StateMachine.CurrentState,(eMenuStates)m_menuUIManager.StateMachine.PreviousState);
        }
    }

    public void UpdateTopBar() {

        GameManager gameMgr = GameManager.Instance;

        int currentWranglerLvl = (int)gameMgr.PlayerProfile.WranglerInfo.WranglerLevel;
        int currentXP = (int)gameMgr.PlayerProfile.XpInfo.XP;

        // On the result, sunshine and achievement screens the bar shows values from before the
        // last fight's rewards, so it does not run ahead of those screens; any other state shows
        // live values.
        switch (MenuManager.StateMachine.CurrentState) {
            case eMenuStates.RESULT:
            case eMenuStates.SUNSHINE_ANIM:
            case eMenuStates.ACHIEVEMENT_POPUP_SCREEN:

            // A new holder built from the current coins, so the subtractions below leave the
            // profile's own currency untouched.
            CurrencyHolder currency =  new CurrencyHolder (gameMgr.PlayerProfile.Currency.SilverCoins, gameMgr.PlayerProfile.Currency.GoldCoins);

            //dont show the currencies earned till achievements are not seen.
            currency.SubtractCurrency(gameMgr.ScoreMgr.TotalRewardAllChallengesIncluded.CurrencyReward);

            //level up wits topbar shows previous xp or level, hence showing before upgrade
            if (gameMgr.PlayerProfile.WranglerInfo.IsWranglerLevelUp) {

                int prevXPStep = gameMgr.PlayerProfile.WranglerInfo.GetXPStepForWrangler(currentWranglerLvl - 1);

                    // Example: previous step 1000, XP reward 300, XP after level-up 100:
                    // prevUpgradeXP is 200 and xpShown is 800, shown as 800/1000 at the previous
                    // level.
                    int prevUpgradeXP = gameMgr.ScoreMgr.TotalRewardAllChallengesIncluded.XpReward - currentXP;

                    int xpShown = prevXPStep - prevUpgradeXP;
                    //hack for barfill. it shouldnt show previous xp 
                    if (xpShown>prevXPStep) {
                        m_topBarController.SetXP(currentWranglerLvl, currentXP, gameMgr.PlayerProfile.XpInfo.XPStep);
                } else {
                    m_topBarController.SetXP(currentWranglerLvl - 1, xpShown, prevXPStep);
                        }
                //level up wits topbar shows previous currencies, hence showing before upgrade
                currency.SubtractCurrency(gameMgr.PlayerProfile.WranglerInfo.GetCurrentCurrencyReward());

            } else { //no level up shows previous xp only. hence subtract
                // Example: 500 XP now with a 120 XP reward shows 380 at the current level.
                int prevXp = currentXP - gameMgr.ScoreMgr.TotalRewardAllChallengesIncluded.XpReward;

                m_topBarController.SetXP((int)gameMgr.PlayerProfile.WranglerInfo.WranglerLevel, prevXp, gameMgr.PlayerProfile.XpInfo.XPStep);
            }

            m_topBarController.SetCurrencies(currency);
            m_topBarController.SetStar(gameMgr.PlayerProfile.StarsCollected);

            break;
        default:
            m_topBarController.SetCurrencies(gameMgr.PlayerProfile.Currency);
            m_topBarController.SetXP(currentWranglerLvl, currentXP, gameMgr.PlayerProfile.XpInfo.XPStep);
            m_topBarController.SetStar(gameMgr.PlayerProfile.StarsCollected);

            break;
        }

      
    }

    private void RemoveLoadingSceneContents() {
        // Looked up by exact object name and destroyed only if found.
        GameObject loadingScene = GameObject.Find("(Loading Scene)");

        if (loadingScene != null) {
            Destroy(loadingScene);
        }
    }

  public void OnWranglerLevelUp()
  {
    WranglerLvlUpPopupController popup =(WranglerLvlUpPopupController)PopupManager.CreatePop("WranglerLvlUp", ePopupType.BYUSER, false);
    // The flag is cleared once the popup exists, so later top bar refreshes on result screens take
    // the no-level-up path.
    GameManager.Instance.PlayerProfile.WranglerInfo.IsWranglerLevelUp = false;
    popup.SetPopup(m_topBarController);
    if (OnWranglerLvlUP != null)
    {
      OnWranglerLvlUP(popup);   
    }
   
  }

  public void OnAchievementUnlocked()
  {
    // Invoke calls by method name after half a second, so renaming ShowAchievementUnlockedPopup
    // would stop the popup without a compile error.
    Invoke("ShowAchievementUnlockedPopup", 0.5f);    
  }

  private void ShowAchievementUnlockedPopup()
  {
    List<string> unlockedAchievementList = GameManager.Instance.AchievementMgr.FetchRecentAchievements();
    // The cast throws if the popup created under that name is not an
    // AchievementUnlockPopupController; this controller is passed on with the list.
    AchievementUnlockPopupController popup = (AchievementUnlockPopupController)m_popupManager.CreatePop("AchievementUnlockedPopup", ePopupType.BYUSER, false);
    popup.PopulateUnlockedAchievements(unlockedAchievementList, this);
  }
    #endregion
}
