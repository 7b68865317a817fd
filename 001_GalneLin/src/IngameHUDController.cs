using UnityEngine;
using RG.POPUP;

/// <summary>
/// The fight's HUD, on the UI scene's "HUD" object. It builds the player's and the opponent's HUD
/// once both fighters are up and updates them every frame, shows the fight timer, shows or hides
/// the special and boost buttons, and opens the pause screen (the fight goes on when it is resumed).
/// </summary>
public class IngameHUDController : MonoBehaviour
{
    #region INSPECTOR_VARS

    [SerializeField]
    private InGameTextHandler m_inGameTextHandler;

    [SerializeField]
    private PopUpManager m_popupManager;

    [SerializeField]
    private GameObject m_pauseButton;

    [SerializeField]
    private UILabel m_timerLabel;

    /// <summary>
    /// Blinks the timer during the last seconds of the fight.
    /// </summary>
    public UIPlayTween m_timerBlinkTween;

    [SerializeField]
    private SP_Button m_playerSP;
    [SerializeField]
    private SP_Button m_opponentSP;

    [SerializeField]
    private Boost_Button m_playerBoost;
    [SerializeField]
    private Boost_Button m_opponentBoost;

    #endregion INSPECTOR_VARS

    #region RUNTIME_VARIABLE_DECLARATIONS

    private LevelController m_levelController;
    private PlayerHUDManager m_playerHud;
    private AIHudManager m_aiHud;
    private PausePopup m_pauseScreen;

    #endregion RUNTIME_VARIABLE_DECLARATIONS

    #region DATA_ACCESSORS

    public InGameTextHandler InGameTextHandler
    {
        get { return m_inGameTextHandler; }
    }

    public PlayerHUDManager PlayerHud
    {
        get { return m_playerHud; }
    }

    public AIHudManager AIHud
    {
        get { return m_aiHud; }
    }

    public PopUpManager PopupManagerRef
    {
        get { return m_popupManager; }
    }

    /// <summary>
    /// The pause screen while it is open, else null.
    /// </summary>
    public PausePopup PauseScreen
    {
        get { return m_pauseScreen; }
    }

    #endregion DATA_ACCESSORS

    #region UNITY_METHODS

    void Start()
    {
        m_levelController = GameObject.Find("(Level Controller)").GetComponent<LevelController>();

        if (null != m_pauseButton)
        {
            UIEventListener.Get(m_pauseButton).onClick += OnPauseClicked;
        }
    }

    void Update()
    {
        // The HUDs read the fighters' health and gauge managers, which the fighters take up on
        // their first frame.
        if (null == m_playerHud)
        {
            if (null == m_levelController.P2Controller || null == m_levelController.P1Controller.HealthMgr || null == m_levelController.P2Controller.HealthMgr)
            {
                return;
            }
            CreateHUDs();
        }

        m_playerHud.OnUpdate();
        m_aiHud.OnUpdate();

        if (null != m_timerLabel)
        {
            m_timerLabel.text = Mathf.CeilToInt(Mathf.Max(m_levelController.CurrentInGameFightMode.FightTimer, 0.0f)).ToString();
        }
    }

    #endregion UNITY_METHODS

    #region PUBLIC_METHODS

    /// <summary>
    /// Pauses the fight and opens the pause screen; closing it with Resume goes back to the fight.
    /// </summary>
    public void OnPauseClicked(GameObject _button)
    {
        if (null != m_pauseScreen)
        {
            return;
        }

        m_levelController.CurrentInGameFightMode.PauseGame();

        m_pauseScreen = (PausePopup)m_popupManager.CreatePop(typeof(PausePopup).Name, ePopupType.BYUSER, true);
        if (null != m_pauseScreen)
        {
            m_pauseScreen.LevelControllerRef = m_levelController;
            m_pauseScreen.OnClosed += OnPauseScreenClosed;
        }
    }

    /// <summary>
    /// Hidden boost buttons are also switched off, so a boost cannot be fired while they are away.
    /// </summary>
    public void ShowHidePlayerBoostButtons(bool _show)
    {
        ShowHideBoostButtons(m_playerBoost, _show);
        if (null != m_playerHud)
        {
            if (_show)
            {
                m_playerHud.EnableBoostButtons();
            }
            else
            {
                m_playerHud.DisableBoostButtons();
            }
        }
    }

    public void ShowHideOpponentBoostButtons(bool _show)
    {
        ShowHideBoostButtons(m_opponentBoost, _show);
        if (null != m_aiHud)
        {
            if (_show)
            {
                m_aiHud.EnableBoostButtons();
            }
            else
            {
                m_aiHud.DisableAIBoostButtons();
            }
        }
    }

    public void ShowHidePlayerSPButtons(bool _show)
    {
        ShowHideSPButtons(m_playerSP, _show);
    }

    public void ShowHideOpponentSPButtons(bool _show)
    {
        ShowHideSPButtons(m_opponentSP, _show);
    }

    #endregion PUBLIC_METHODS

    #region PRIVATE_METHODS

    private void CreateHUDs()
    {
        m_playerHud = new PlayerHUDManager(m_levelController);
        m_playerHud.setSpButton(m_playerSP);
        m_playerHud.SetBoostButton(m_playerBoost);
        m_playerHud.Reset();

        m_aiHud = new AIHudManager(m_levelController);
        m_aiHud.setSpButton(m_opponentSP);
        m_aiHud.SetBoostButton(m_opponentBoost);
        m_aiHud.Reset();
    }

    /// <summary>
    /// Resume closes the screen with the game running again; leaving for the menu closes it with
    /// the game still stopped, and the fight is not resumed then.
    /// </summary>
    private void OnPauseScreenClosed()
    {
        m_pauseScreen = null;
        if (Time.timeScale > 0.0f)
        {
            m_levelController.CurrentInGameFightMode.ContinueToFight();
        }
    }

    private void ShowHideBoostButtons(Boost_Button _boost, bool _show)
    {
        _boost.Boost_1.Boost_GameObj.SetActive(_show);
        _boost.Boost_2.Boost_GameObj.SetActive(_show);
    }

    private void ShowHideSPButtons(SP_Button _sp, bool _show)
    {
        _sp.sp_1.SetActive(_show);
        _sp.sp_2.SetActive(_show);
        _sp.sp_3.SetActive(_show);
    }

    #endregion PRIVATE_METHODS
}
