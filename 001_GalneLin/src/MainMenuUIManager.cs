using GalneLin;
#if UNITY_EDITOR
using System;
#endif
using System.Collections.Generic;

[System.Serializable]
public class MainMenuUIManager : UIManagerbase {

  #region Private_Members

  private MenuStateMachine m_menuStateMachine;
  private const string m_dailyBonusUsedKey = "DB_Key";
  private const string m_dailyBonusNextDayKey = "DB_Next";
  private int m_dailyBonusDayCounter;


  private MainMenuUIController m_uiController;
  #endregion

  #region Properties
  public MenuStateMachine StateMachine {
    get {
      return m_menuStateMachine;
    }
  }

    private GameManager GameMgr {
        get {
            return GameManager.Instance;
        }
    }
    public MainMenuUIController MenuUIController {
        get {
            return m_uiController;
        }
    }
   
    #region PlayerInfo

    public CurrencyHolder PlayerCurrency {
        get {
            return GameMgr.PlayerProfile.Currency;
        }
    }

    public List<GameModeBase> Leagues {
        get {
            return GetLeagueList(); 
        }
    }

    public PlayerStatHolder PlayerStats {
        get {
            return GameMgr.PlayerProfile.PlayerStats;
        }
    }

    public PlayerProfile PlayerProfile {
      get {
        return GameMgr.PlayerProfile;
      }
    }

    public string PlayerXPProgress {

        get {
            return GameMgr.PlayerProfile.XpInfo.XP + "/" + GameMgr.PlayerProfile.XpInfo.XPStep;
        }
    }

    public int PlayerWranglerLvl {
        get {
            return (int)GameMgr.PlayerProfile.WranglerInfo.WranglerLevel;
        }
    }
  #endregion

    public MyDelegates.DelegateVoid MovingToIngame { get; set; }

    #endregion

    #region Methods

    ~MainMenuUIManager() {
  }
    public void CreateStateManager(MainMenuUIController a_uiController) {
        m_uiController = a_uiController;
        m_menuStateMachine = new MenuStateMachine(a_uiController);
    }

    public void InitialiseStartingState() {

        if (GameMgr.MenuConfigObj.StartStateForMenu == eMenuStates.LEAGUE_SELECTION) {
            GameMgr.MenuConfigObj.ResetStoreEntryConditions();
            MoveToState(eMenuStates.LEAGUE_SELECTION);
            SetEquippedZombieConfigBackOnTryOut();
            if(GameManager.Instance.AchievementMgr!=null && GameManager.Instance.AchievementMgr.AchievementCount>0){
                m_uiController.OnAchievementUnlocked();              
            }
        } else {
            m_uiController.LeagueVisibility.SetLeagueFightsVisibility(false);
            MoveToState(GameMgr.MenuConfigObj.StartStateForMenu);
        }
    }

    private void MoveToState(eMenuStates a_stateId) {
        m_menuStateMachine.ChangeState((int)a_stateId);
    }

    private void MoveToStateDailyBonus() {
        MoveToState(eMenuStates.DAILY_BONUS);
        m_uiController.TopBarController.SetActive(false);

    }

    public void OnUpdate() {
        m_menuStateMachine.OnUpdate();
    }

    public void OnLateUpdate() {
        m_menuStateMachine.OnLateUpdate();
    }

  public void SetGameMode(eGameMode a_gameMode) {
    GameMgr.SetCurrentGameModeManager(a_gameMode);
  }


    public List<FightModeBase> GetAllFightsFromLeague(int index) {
        return ((LeagueMode)Leagues[index]).AllFights;
    }

    private List<GameModeBase> GetLeagueList() {
        if (GameMgr.CurrentGameModeManager.ModeType == eGameMode.LEAGUE)
            return GameMgr.CurrentGameModeManager.ModeList;
        return null;
    }

    public LeagueMode GetLeagueForKey(string a_key) {
        if (GameMgr.CurrentGameModeManager.ModeType == eGameMode.LEAGUE) {
            return ((LeagueManager)(GameMgr.CurrentGameModeManager)).GetLeague(a_key);
        }

        return null;
    }

    public FightModeBase GetFight(LeagueMode a_league,string a_fightKey) {
        return a_league.GetFightFromKey(a_fightKey);
    }

    public void SetLeagueAndFight(LeagueMode a_league,FightModeBase a_fight) {
        GameMgr.SetCurrentGameModeManager(eGameMode.LEAGUE);
        ((LeagueManager)(GameMgr.CurrentGameModeManager)).SetCurrentLeague(a_league);
        GameMgr.CurrentGameMode.CurrentFight = a_fight;
        if (a_fight.FightType != eFightType.WRANGLER_FIGHT) {
            GameMgr.InitializeSecondaryObjectivesForFight();
        }
    }

    public void MoveToStateLeagueSelection() {
        SetGameMode(eGameMode.LEAGUE);
        MoveToState(eMenuStates.LEAGUE_SELECTION);
        m_uiController.TopBarController.SetActive(true);
    }


    public void MoveToIngameFight() {

        GameMgr.MoveMgr.PopulateMoveNameInfo(GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, true);
        GameMgr.MoveMgr.PopulateMoveNameInfo(GameMgr.CurrentFightMode.OppZombieConfig, false);

    if (MovingToIngame != null) {
      MovingToIngame();
    }
    GameMgr.LoadManager.LoadSceneWithLoading(eScene.FIGHT_SCENE, eLoadStyle.LOAD_ASYNC_ADDITIVE,eScene.LOADING_SCENE);
    
    
       
    }

    public void SetEquippedZombieConfigBackOnTryOut() {
        if (PlayerProfile.ZombieConfigMgr.TemporaryZombieConfig != null) {
            PlayerProfile.ZombieConfigMgr.SelectedZombieConfig = PlayerProfile.ZombieConfigMgr.TemporaryZombieConfig;
            PlayerProfile.ZombieConfigMgr.TemporaryZombieConfig = null;
        }
    }

    private void RegisterDailyBonusTimerEvent() {

        if (GameMgr.TimerMgr.GetTimeRemainingInSeconds(m_dailyBonusNextDayKey) < 0) {
            m_dailyBonusDayCounter = 0;
        } else {
            m_dailyBonusDayCounter++;
        }

        const int day = 24 * 60 * 60;
        const int twoDay = 2 * day;
        GameMgr.TimerMgr.RegisterTimeEvent(m_dailyBonusUsedKey, TimeOver, TimerManager.eUnitType.SECONDS, day, true);
        GameMgr.TimerMgr.RegisterTimeEvent(m_dailyBonusNextDayKey, TimeOver, TimerManager.eUnitType.SECONDS, twoDay, true);

        MoveToStateDailyBonus();
    }

    private void TimeOver() {
        
    }

    private void CheckForDailyBonusScreen() {
        if (GameMgr.TimerMgr.GetTimeRemainingInSeconds(m_dailyBonusUsedKey) <= 0) {
            RegisterDailyBonusTimerEvent();
        } else {
            MoveToStateLeagueSelection();
        }
        GameMgr.TimerMgr.SaveData(GameMgr.TimerMgr);

    }

    #endregion
}
