using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GalneLin;

/// <summary>
/// The league map of the league selection screen. It builds each league's fight icons from the
/// league's fight containers, keeps the league being looked at, plays the fight and league unlocks
/// when the screen is entered, pans the map camera, and opens the fight popup (a wrangler fight's
/// invitation) when a fight is tapped; Play on that popup goes on to the pre-fight screen. Its
/// crown icon opens the league champion popup.
/// </summary>
public class LeagueSelectionScreen : MonoBehaviour
{
    #region SerializedFields
    /// <summary>
    /// One per league, in the order of the league list.
    /// </summary>
    [SerializeField]
    private UILeagueHandler[] m_leagues = new UILeagueHandler[0];

    [SerializeField]
    private AudioPlaylistController m_audioPlaylistController;

    [SerializeField]
    private LeagueUnlockAnimController m_leagueUnlockAnimController;

    /// <summary>
    /// The camera looking at the map; its local x is the scroll value of the leagues.
    /// </summary>
    [SerializeField]
    private Transform m_panCamera;

    /// <summary>
    /// Map units per second of the automatic panning.
    /// </summary>
    [SerializeField]
    private float m_autoPanSpeed = 1500f;

    /// <summary>
    /// Seconds between two fights shown as unlocked when the screen is entered.
    /// </summary>
    [SerializeField]
    private float m_timeToUnlockEachFight = 0.5f;
    #endregion

    private MainMenuUIManager m_uiManager;

    private UILeagueHandler m_currentLeague;

    /// <summary>
    /// True pans towards the end of the current league, false back to its scroll value.
    /// </summary>
    private bool m_panDirection = true;

    private bool m_isPanning = false;

    #region Properties
    public MainMenuUIManager UIManager
    {
        get { return m_uiManager; }
    }

    public AudioPlaylistController AudioPLListController
    {
        get { return m_audioPlaylistController; }
    }

    public UILeagueHandler CurrentLeague
    {
        get { return m_currentLeague; }
    }

    /// <summary>
    /// Applies to the next pan only; a finished pan goes back to panning forward.
    /// </summary>
    public bool PanDirection
    {
        set { m_panDirection = value; }
    }

    /// <summary>
    /// Run with the fight tapped on the map, after its popup is shown.
    /// </summary>
    public MyDelegates.DelegateVoidSingleParam<FightModeBase> CallBackOnFightSelected { get; set; }

    /// <summary>
    /// Run once when the next automatic pan ends, then cleared.
    /// </summary>
    public MyDelegates.DelegateVoid CallBackOnPanningDone { get; set; }

    /// <summary>
    /// Run once when the fights unlocked on entering the screen have all been shown, then cleared.
    /// </summary>
    public MyDelegates.DelegateVoid CallBackOnUnlockFightsOver { get; set; }

    private List<GameModeBase> Leagues
    {
        get { return m_uiManager.Leagues; }
    }
    #endregion

    #region UnityMethods
    void Update()
    {
        if (m_isPanning)
        {
            UpdateAutoCamPanning();
        }
    }

    void OnDestroy()
    {
        CallBackOnFightSelected = null;
        CallBackOnPanningDone = null;
        CallBackOnUnlockFightsOver = null;
    }
    #endregion

    #region PublicMethods
    /// <summary>
    /// Builds every league's fight icons and shows the league of the current game mode. A locked
    /// league's fights stay hidden until the league unlocks.
    /// </summary>
    public void InitialiseScreen(MainMenuUIManager a_uiManager)
    {
        m_uiManager = a_uiManager;

        for (int i = 0; i < m_leagues.Length; i++)
        {
            m_leagues[i].Index = i;
            m_leagues[i].Key = Leagues[i].Key;
            PopulateLeague(m_leagues[i], Leagues[i]);
        }

        m_currentLeague = m_leagues[Leagues.IndexOf(GameManager.Instance.CurrentGameMode)];
        SetCameraScroll(m_currentLeague.ScrollVal);
    }

    /// <summary>
    /// Run on entering the screen. A league waiting to be unlocked plays its unlock first; its
    /// fights follow when that is over. Otherwise the current league's fights that can be
    /// unlocked are unlocked and shown one after another. The crown icon shows for the league
    /// shown once it is finished.
    /// </summary>
    public void StartFightsUnlocking()
    {
        UILeagueHandler leagueToUnlock = GetLeagueToUnlock();
        if (leagueToUnlock != null)
        {
            StartLeagueUnlocking(leagueToUnlock);
        }
        else
        {
            StartCoroutine(UnlockFights(m_currentLeague));
        }
        m_leagueUnlockAnimController.HandleLeagueLockedUnlockedAndFinishCondition(m_currentLeague);
    }

    /// <summary>
    /// Pans the camera to the end of the current league, or back to its scroll value when
    /// PanDirection was set to false. The pan is over in a later frame, never in this call.
    /// </summary>
    public void StartAutoCamPanning()
    {
        m_isPanning = true;
    }

    /// <summary>
    /// End of the league unlock sequence, once the camera is back at the league's start.
    /// </summary>
    public void OnUnlockLeagueOver()
    {
        StartCoroutine(UnlockFights(m_currentLeague));
    }

    /// <summary>
    /// The crown icon's tap: opens the league champion popup on the league shown; the popup is
    /// saved as seen and the icon's pointer stops.
    /// </summary>
    public void OnCrownIconClicked()
    {
        LeagueChampionPopupController popup = (LeagueChampionPopupController)m_uiManager.MenuUIController.PopupManager.CreatePop(typeof(LeagueChampionPopupController).Name, ePopupType.BYUSER, true);
        popup.SetPopup(m_currentLeague, m_uiManager.MenuUIController);
        DataSaveUtility.Instance.SetBool(m_leagueUnlockAnimController.CrownKey, true);
        m_leagueUnlockAnimController.SetCrownCTA();
    }
    #endregion

    #region League
    private void PopulateLeague(UILeagueHandler a_leagueHandler, GameModeBase a_league)
    {
        List<FightInfo> fights = new List<FightInfo>();
        List<FightInfo> grindFights = new List<FightInfo>();
        List<FightInfo> wranglerFights = new List<FightInfo>();

        for (int i = 0; i < a_leagueHandler.m_fightContainers.Count; i++)
        {
            FightContainer container = a_leagueHandler.m_fightContainers[i];
            FightInfo fightInfo = container.SpawnFightButton(container.m_type);

            // A container without a prefab of its icon type shows no fight.
            if (fightInfo == null)
            {
                continue;
            }

            // The container's type picks the fight list and its index the fight in that list.
            switch (container.m_type)
            {
                case eIconType.GRINDF:
                    fightInfo.SetFight(a_league.GrindFights[container.m_index], OnFightClicked);
                    grindFights.Add(fightInfo);
                    break;
                case eIconType.WRANGLERF:
                    fightInfo.SetFight(a_league.WranglerFights[container.m_index], OnFightClicked);
                    wranglerFights.Add(fightInfo);
                    break;
                default:
                    fightInfo.SetFight(a_league.AllFights[container.m_index], OnFightClicked);
                    fights.Add(fightInfo);
                    break;
            }
            fightInfo.gameObject.SetActive(!a_league.IsLocked);
        }

        a_leagueHandler.FightsInLeague = fights.ToArray();
        a_leagueHandler.GrindFightsInLeague = grindFights.ToArray();
        a_leagueHandler.WranglerFightsInLeague = wranglerFights.ToArray();

        a_leagueHandler.IsLocked = a_league.IsLocked;
        a_leagueHandler.CanBeUnlocked = a_league.CanBeUnLocked;
        a_leagueHandler.IsFinished = a_league.IsFinished;
    }

    /// <summary>
    /// Read from the saved league state, which StartLeagueUnlocking clears at once, so an unlock
    /// left unfinished is not played again.
    /// </summary>
    private UILeagueHandler GetLeagueToUnlock()
    {
        for (int i = 0; i < m_leagues.Length; i++)
        {
            if (Leagues[i].CanBeUnLocked)
            {
                return m_leagues[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The league and its first fight are saved as unlocked at once; the unlock animation then
    /// shows it, pans over it, shows the league's messages and pans back, which ends in
    /// OnUnlockLeagueOver.
    /// </summary>
    private void StartLeagueUnlocking(UILeagueHandler a_leagueHandler)
    {
        LeagueMode league = (LeagueMode)Leagues[a_leagueHandler.Index];

        league.IsLocked = false;
        league.CanBeUnLocked = false;
        league.SaveStatus();

        // The first fight opens with its league; it is shown with the league's other unlocks.
        FightModeBase firstFight = league.AllFights[0];
        if (firstFight.IsLocked)
        {
            firstFight.CanBeUnLocked = true;
            firstFight.SaveFightStats();
        }

        m_currentLeague = a_leagueHandler;
        m_currentLeague.SetScrollVal(m_currentLeague.StartScrollVal);
        SetCameraScroll(m_currentLeague.ScrollVal);

        m_leagueUnlockAnimController.UIController = m_uiManager.MenuUIController;
        m_leagueUnlockAnimController.SetTotalFights(m_currentLeague, league);
        m_leagueUnlockAnimController.PlayLeagueUnlockAnim();
    }
    #endregion

    #region Fights
    /// <summary>
    /// A locked fight whose unlock has been earned is saved as unlocked at once and then shown,
    /// one every m_timeToUnlockEachFight seconds. A boss fight is first checked against its star
    /// and sunshine requirement; a wrangler fight can be unlocked once its league is open.
    /// </summary>
    private IEnumerator UnlockFights(UILeagueHandler a_leagueHandler)
    {
        List<FightInfo> fightsToUnlock = new List<FightInfo>();
        AddFightsToUnlock(a_leagueHandler.FightsInLeague, fightsToUnlock);
        AddFightsToUnlock(a_leagueHandler.GrindFightsInLeague, fightsToUnlock);
        AddFightsToUnlock(a_leagueHandler.WranglerFightsInLeague, fightsToUnlock);

        for (int i = 0; i < fightsToUnlock.Count; i++)
        {
            fightsToUnlock[i].Fight.IsLocked = false;
            fightsToUnlock[i].Fight.SaveFightStats();
        }

        // Waits at least one frame, so a callback set after entering the screen is still run.
        yield return null;

        for (int i = 0; i < fightsToUnlock.Count; i++)
        {
            yield return new WaitForSeconds(m_timeToUnlockEachFight);
            fightsToUnlock[i].PopulateFightOnAnim();
        }

        if (CallBackOnUnlockFightsOver != null)
        {
            MyDelegates.DelegateVoid callBack = CallBackOnUnlockFightsOver;
            CallBackOnUnlockFightsOver = null;
            callBack();
        }
    }

    private void AddFightsToUnlock(FightInfo[] a_fights, List<FightInfo> a_fightsToUnlock)
    {
        for (int i = 0; i < a_fights.Length; i++)
        {
            FightModeBase fight = a_fights[i].Fight;

            if (fight.FightType == eFightType.BOSS_FIGHT)
            {
                ((FightMode)fight).CheckCanBeUnlockedStatusForBoss();
            }
            // A wrangler fight opens with its league; its invitation checks the wrangler level.
            else if (fight.FightType == eFightType.WRANGLER_FIGHT && !fight.ParentMode.IsLocked)
            {
                fight.CanBeUnLocked = true;
            }

            if (fight.IsLocked && fight.CanBeUnLocked)
            {
                a_fightsToUnlock.Add(a_fights[i]);
            }
        }
    }

    /// <summary>
    /// Makes the tapped fight the current one and opens its popup: a wrangler fight's invitation,
    /// else the fight popup. A locked fight does nothing.
    /// </summary>
    private void OnFightClicked(FightInfo a_fightInfo)
    {
        FightModeBase fight = a_fightInfo.Fight;
        if (fight.IsLocked)
        {
            return;
        }

        m_currentLeague.AdjustScrollVal(a_fightInfo);

        m_uiManager.SetLeagueAndFight((LeagueMode)fight.ParentMode, fight);
        // Loads the opponent, which the popup shows for boss fights.
        fight.OnFightSelected();

        if (fight.FightType == eFightType.WRANGLER_FIGHT)
        {
            WranglerInvitePopupController invite = (WranglerInvitePopupController)m_uiManager.MenuUIController.PopupManager.CreatePop(typeof(WranglerInvitePopupController).Name, ePopupType.BYUSER, true);
            invite.SetPopUp(OnPlayClicked);
        }
        else
        {
            FightSelectionPopup popup = (FightSelectionPopup)m_uiManager.MenuUIController.PopupManager.CreatePop(typeof(FightSelectionPopup).Name, ePopupType.BYUSER, true);
            popup.PopulateScreen(m_uiManager.MenuUIController);
            popup.RegisterPlayCallBack(OnPlayClicked);
        }

        if (CallBackOnFightSelected != null)
        {
            CallBackOnFightSelected(fight);
        }
    }

    private void OnPlayClicked()
    {
        m_uiManager.StateMachine.ChangeState(eMenuStates.PRE_FIGHT);
    }
    #endregion

    #region Panning
    private void UpdateAutoCamPanning()
    {
        float target = m_panDirection ? m_currentLeague.EndScrollVal : m_currentLeague.ScrollVal;
        float scroll = Mathf.MoveTowards(m_panCamera.localPosition.x, target, m_autoPanSpeed * Time.deltaTime);
        SetCameraScroll(scroll);

        if (scroll == target)
        {
            m_isPanning = false;
            m_panDirection = true;
            m_currentLeague.SetScrollVal(scroll);

            if (CallBackOnPanningDone != null)
            {
                MyDelegates.DelegateVoid callBack = CallBackOnPanningDone;
                CallBackOnPanningDone = null;
                callBack();
            }
        }
    }

    private void SetCameraScroll(float a_scrollVal)
    {
        Vector3 position = m_panCamera.localPosition;
        position.x = a_scrollVal;
        m_panCamera.localPosition = position;
    }
    #endregion
}
