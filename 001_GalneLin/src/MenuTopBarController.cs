/*
 * Drives the main-menu top bar. It wires click handlers for the back, profile, achievements, store
 * and inventory buttons, shows gold, silver, XP, stars and sunshine, and plays currency and XP
 * effects. Button clicks are forwarded to callbacks that a menu owner registers: a menu-state
 * number for the navigation buttons, and the current state-machine choice for back.
 * SetScreenTopBar records the current screen, and Update reads that value together with the UI
 * controller's own state to hide the back button and to route the Escape key. Start hooks
 * PlayXPAnim into the player's XP notifications, and OnDestroy detaches every hook that Start and
 * AssignDelegates set.
 */
using UnityEngine;
using GalneLin;
using System.Collections.Generic;

public class MenuTopBarController : MonoBehaviour 
{
    #region Public Enums

    /// <summary>
    /// Selects which state machine the back button reports; the field holding it starts at
    /// MenuStateMachine, the zero value.
    /// </summary>
    public enum eStateMachineEnum
    {
        MenuStateMachine,
        LabStateMachine
    }

    #endregion

    #region Editor Fields

    [SerializeField]
    MainMenuUIController m_uiController;

    [SerializeField]
    GameObject m_backBtn;

    [SerializeField]
    GameObject m_playerProfileBtn;

    [SerializeField]
    GameObject m_achievementsBtn;

    [SerializeField]
    GameObject m_storeBtn;

    [SerializeField]
    GameObject m_inventoryBtn;

    /// <summary>
    /// SetCurrencies parses both currency labels as integers, so they must hold plain whole-number
    /// text before its first call.
    /// </summary>
    public UILabel m_labCashGold;
    public UILabel m_labCashSilver;
    /// <summary>
    /// The plain particles mark a drop in a currency through SetCurrencies, while the Gain ones
    /// play on request through PlayCurrencyGainVFX.
    /// </summary>
    public ParticleSystem m_goldParticle;
    public ParticleSystem m_silverParticle;
    public ParticleSystem m_goldParticleGain;
    public ParticleSystem m_silverParticleGain;
    /// <summary>
    /// The XP gain display runs in stages: the image tween plays first, then EnableLabel swaps to
    /// the label tween, and LabelAnimOver hides it.
    /// </summary>
    public UILabel m_xpinc;
    public UITweener m_xpimgtween;
    public UITweener m_xplbltween;

    [SerializeField]
    UILabel m_labWranglerLvl;

    [SerializeField]
    UILabel m_labStar;


    [SerializeField]
    UIProgressBar m_wranglerProgressBar;

    [SerializeField]
    UILabel m_labWranglerProgress;

    [SerializeField]
    UITexture m_wranglerProfileIcon;

    [SerializeField]
    HudTabControl m_hudControl;

    [SerializeField]
    private TweenAnimation m_Animation;

    [SerializeField]
    private Transform m_goldLabTransform;

    [SerializeField]
    private Transform m_silverLabTransform;

    [SerializeField]
    private UISprite m_hudSunshineFillSprite;

    //zombie selection btn transform
    public Transform m_playerProfileTransform;

    #endregion

    #region Private Fields

    /// <summary>
    /// Passed to the back callback; each menu button handler resets it to MenuStateMachine, but
    /// only when a change-state callback is registered.
    /// </summary>
    eStateMachineEnum m_currentStateMachine;

    /// <summary>
    /// Single-target callbacks set by the menu owner; RegisterCallback and RegisterCallbacks
    /// replace them rather than add to them, and OnDestroy clears both.
    /// </summary>
    public MyDelegates.DelegateVoidSingleParam<eStateMachineEnum> m_onBackClicked;
    public MyDelegates.DelegateVoidSingleParam<int> m_onChangeState;

    /// <summary>
    /// When true, entering the LAB screen keeps the back button hidden; set through ResultLAb.
    /// </summary>
    bool m_IsResultLab = false;

    /// <summary>
    /// Menu State for change topbar ui according to menu
    /// </summary>
    eMenuStates m_menuState;

    #endregion

    #region Properties

    /// <summary>
    /// Fetched from the singleton on every access, so no reference to the manager is stored here.
    /// </summary>
    GameManager m_gameManager
    {
        get
        {
            return GameManager.Instance;
        }

    }

    public Transform SilverBtnTransform
    {
        get
        {
            return m_silverLabTransform;
        }
    }

    public Transform GoldBtnTransform
    {
        get
        {
            return m_goldLabTransform;
        }
    }

    #endregion

    #region Start Event Methods
    // Use this for initialization
    void Start()
    {
        AssignDelegates();
        LoadSeletedZombieIcon();
        // The HUD sunshine fill is collected over the league total, e.g. 600 of 3000 gives 0.2;
        // the current mode manager must be a LeagueManager or the cast throws.
        m_hudSunshineFillSprite.fillAmount = (float)m_gameManager.PlayerProfile.SunShine.Collected / ((LeagueManager)m_gameManager.CurrentGameModeManager).GetTotalSunShineForLeagues();

        // Assignment replaces any earlier XP listener; OnDestroy sets it back to null.
        m_gameManager.PlayerProfile.XpInfo.OnXPIncremented = PlayXPAnim;
    }

    private ExitConfirmationPopupController m_exitPopup;

    // Update is called once per frame
    void Update()
    {

        // Back is forced hidden on league selection every frame, even if something reactivated it
        // after SetScreenTopBar.
        if (m_menuState == eMenuStates.LEAGUE_SELECTION && m_backBtn.activeSelf)
        {
            m_backBtn.SetActive(false);
        }

        if (m_uiController.CurrentMenuState == eMenuStates.LAB)
        {
            // Escape acts as back only while both the button and its parent are active, so a
            // hidden back cannot be triggered from the keyboard.
            if (Input.GetKeyUp(KeyCode.Escape) && m_backBtn.activeSelf && m_backBtn.transform.parent.gameObject.activeSelf)
            {
                OnBackClicked(m_backBtn);
            }
        }
        else if (m_uiController.CurrentMenuState == eMenuStates.LEAGUE_SELECTION)
        {
            // The null check stops repeated Escape presses from opening a second exit popup while
            // the first reference is held.
            if (Input.GetKeyUp(KeyCode.Escape) && m_exitPopup == null)
            {
                m_exitPopup = (ExitConfirmationPopupController)m_uiController.PopupManager.CreatePop("ExitConfirmationPopup", ePopupType.BYUSER, true);
            }
        }
    }

    public void AssignDelegates()
    {
        UIEventListener.Get(m_backBtn).onClick = OnBackClicked;
        UIEventListener.Get(m_playerProfileBtn).onClick = OnPlayerProfileClicked;
        UIEventListener.Get(m_achievementsBtn).onClick = OnAchievementClicked;
        UIEventListener.Get(m_storeBtn).onClick = OnStoreClicked;
        UIEventListener.Get(m_inventoryBtn).onClick = OnInventory;
    }

    void OnDestroy()
    {
        UIEventListener.Get(m_backBtn).onClick = null;
        UIEventListener.Get(m_playerProfileBtn).onClick = null;
        UIEventListener.Get(m_achievementsBtn).onClick = null;
        UIEventListener.Get(m_storeBtn).onClick = null;
        UIEventListener.Get(m_inventoryBtn).onClick = null;
        m_gameManager.PlayerProfile.XpInfo.OnXPIncremented = null;
        m_onBackClicked = null;
        m_onChangeState = null;
    }

    /// <summary>
    /// Replaces only the back callback; the change-state callback keeps its current value.
    /// </summary>
    public void RegisterCallback(MyDelegates.DelegateVoidSingleParam<eStateMachineEnum> a_onBackClicked)
    {
        m_onBackClicked = a_onBackClicked;
    }

    public void RegisterCallbacks( MyDelegates.DelegateVoidSingleParam<int> a_onChangeState, MyDelegates.DelegateVoidSingleParam<eStateMachineEnum> a_onBackClicked)
    {
        m_onChangeState = a_onChangeState;
        m_onBackClicked = a_onBackClicked;
    }

    public void UnRegisterCallBacks(MyDelegates.DelegateVoidSingleParam<eStateMachineEnum> a_onBackClicked)
    {
        // Removes just the given delegate; if it was the only target, the field becomes null.
        m_onBackClicked -= a_onBackClicked;
    }


    void OnBackClicked(GameObject a_objClicked)
    {
        m_onBackClicked(m_currentStateMachine);
    }

	void OnPlayerProfileClicked(GameObject a_objClicked)
	{
        // Navigation happens only when a change-state handler is registered; the analytics event
        // below is sent either way, with the collected sunshine as text.
        if (m_onChangeState != null)
        {
            m_onChangeState((int)GalneLin.eMenuStates.HANGOUT);
            m_currentStateMachine = eStateMachineEnum.MenuStateMachine;
        }
        AnalyticsEventHandler.PlayerProfileClicked(GameManager.Instance.PlayerProfile.SunShine.Collected.ToString());
	}
    void OnAchievementClicked(GameObject a_objClicked)
    {
        if (m_onChangeState != null)
        {
            m_onChangeState((int)eMenuStates.ACHIEVEMENTS);
            m_currentStateMachine = eStateMachineEnum.MenuStateMachine;
        }
    }

    void OnInventory(GameObject a_objClicked)
    {
        if (m_onChangeState != null)
        {
            m_onChangeState((int)eMenuStates.GACHA_INVENTORY);
            m_currentStateMachine = eStateMachineEnum.MenuStateMachine;
        }
    }

    void OnStoreClicked(GameObject a_objClicked)
    {
        if (m_onChangeState != null)
        {
            m_onChangeState((int)eMenuStates.IN_APP_PURCHASE_SERVER);
            m_currentStateMachine = eStateMachineEnum.MenuStateMachine;
        }
    }

    /// <summary>
    /// The inventory button is left out here.
    /// </summary>
    public void EnableTopBarButton(bool a_enableOrNot)
    {
        EnableBtn(m_backBtn, a_enableOrNot);
        EnableBtn(m_playerProfileBtn, a_enableOrNot);
        EnableBtn(m_storeBtn, a_enableOrNot);
        EnableBtn(m_achievementsBtn, a_enableOrNot);
    }

    void EnableBtn(GameObject a_btnGo, bool a_enableOrNot)
    {
        // Buttons without a BoxCollider are skipped. Otherwise the object is deactivated and
        // reactivated around the collider change, which runs its disable and enable handlers, and
        // it ends up active whatever its earlier state. The object must also carry a UIButton.
        BoxCollider bCollider = a_btnGo.GetComponent<BoxCollider>();
        if (bCollider != null)
        {
            a_btnGo.SetActive(false);
            bCollider.enabled = a_enableOrNot;
            a_btnGo.SetActive(true);
            a_btnGo.GetComponent<UIButton>().enabled = a_enableOrNot;
        }
    }

    public void SetActive(bool a_flag)
    {
        gameObject.SetActive(a_flag);
    }

    public void SetScreenTopBar(eMenuStates a_currentScreen)
    {
        m_menuState = a_currentScreen;
        if (m_hudControl != null)
        {
            // Screens not listed here leave the HUD setting as it was.
            switch (a_currentScreen)
            {
                case eMenuStates.LEAGUE_SELECTION:
                case eMenuStates.PRE_FIGHT:
                case eMenuStates.LAB:
                    m_hudControl.DisableHudSetting(false);
                    break;
                case eMenuStates.SETTINGS:
                case eMenuStates.HANGOUT:
                case eMenuStates.IN_APP_PURCHASE_SERVER:
                    m_hudControl.DisableHudSetting(true);
                    break; 
            }

            // Back is hidden on these four screens and shown on all others, except on LAB while
            // ResultLAb is true.
            if(a_currentScreen == eMenuStates.LEAGUE_SELECTION || a_currentScreen == eMenuStates.RESULT || a_currentScreen == eMenuStates.SUNSHINE_ANIM ||  a_currentScreen == eMenuStates.ACHIEVEMENT_POPUP_SCREEN)
            {
                m_backBtn.SetActive(false);
            }
            else
            {
                m_backBtn.SetActive(true);
                if (a_currentScreen == eMenuStates.LAB && m_IsResultLab)
                {
                    m_backBtn.SetActive(false);
                }
            }
            // Store lock: while the second fight of the first mode is unfinished, the store
            // collider is turned off and the button is greyed. This method only locks and has no
            // unlock path. The fight list needs at least two entries.
            List<FightModeBase> l_arialist = GameManager.Instance.CurrentGameModeManager.ModeList[0].AllFights;
            if(!l_arialist[1].IsFinished)
            {
                BoxCollider m_storebtnCollider = m_storeBtn.GetComponent<BoxCollider>();
                m_storebtnCollider.enabled = false;
                HudTabButton m_hubTabBtn = m_storeBtn.GetComponent<HudTabButton>();
                if (m_hubTabBtn != null)
                {
                    m_hubTabBtn.SetDisableColor(true);
                }
            }
        }

    }

    public bool ResultLAb
    {
        get { return m_IsResultLab; }
        set { m_IsResultLab = value; }
    }

    void PlayCurrencyVFX(eCurrencyType _type)
    {
        switch (_type)
        {
            case eCurrencyType.CURRENCY_SILVER_COINS:
                m_silverParticle.Play();
                break;
            case eCurrencyType.CURRENCY_GOLD_COINS:
                m_goldParticle.Play();
                break;
        }
    }

    public void PlayCurrencyGainVFX(eCurrencyType _type)
    {
        switch (_type)
        {
            case eCurrencyType.CURRENCY_SILVER_COINS:
                m_silverParticleGain.Play();
                break;
            case eCurrencyType.CURRENCY_GOLD_COINS:
                m_goldParticleGain.Play();
                break;
        }
    }

    public void SetCurrencies(CurrencyHolder a_playerCurrency)
    {
        // A lower amount than the label shows plays the spending effect. Gold is checked first, so
        // one call plays at most one effect: e.g. with the label at 100 gold and a new value of
        // 80, only the gold effect plays, even if silver also dropped.
        if(a_playerCurrency.GoldCoins < int.Parse(m_labCashGold.text))
        {
            PlayCurrencyVFX(eCurrencyType.CURRENCY_GOLD_COINS);
        }
        else if(a_playerCurrency.SilverCoins < int.Parse(m_labCashSilver.text))
        {
            PlayCurrencyVFX(eCurrencyType.CURRENCY_SILVER_COINS);
        }

        // The labels are written only after the comparison, because the comparison reads the old
        // values from them.
        m_labCashGold.text = a_playerCurrency.GoldCoins.ToString();
        m_labCashSilver.text = a_playerCurrency.SilverCoins.ToString();
    }

    public void SetXP(int a_wranglerLvl, int a_xp, int a_xpStep)
    {
        m_labWranglerLvl.text = a_wranglerLvl.ToString();
        m_labWranglerProgress.text = a_xp + "/" + a_xpStep;
        // The bar fill is the fraction of the step, e.g. 40 of 200 gives 0.2; with float division
        // a zero step gives a non-finite value rather than an exception.
        m_wranglerProgressBar.value = (float)a_xp / (float)a_xpStep;
    }

    public void PlayXPAnim( int _xpGained )
    {
        // First stage of the XP effect; EnableLabel and LabelAnimOver carry out the later stages.
        m_xpimgtween.gameObject.SetActive( true );
        if( null != m_xpinc )
        {
            m_xpinc.text = "+" + _xpGained.ToString();
        }
        if( null != m_xpimgtween )
        {
            m_xpimgtween.PlayForward();
        }
    }

    public void EnableLabel()
    {
        // Hides the image and plays the label tween, which shows the text set by PlayXPAnim.
        m_xpimgtween.gameObject.SetActive( false );
        m_xpinc.gameObject.SetActive( true );
        m_xplbltween.PlayForward();
    }

    public void LabelAnimOver()
    {
        m_xplbltween.gameObject.SetActive( false );
    }

    public void SetStar( int a_starsCollected )
    {
        // Shown as collected over the total from all leagues, e.g. "12/45".
        m_labStar.text = a_starsCollected + "/" + m_gameManager.GetAllStarsFromAllLeagues();
    }

    public void LoadSeletedZombieIcon()
    {
        // With a selected config the profile button shows and the icon object is hidden; without
        // one, the icon texture is cleared and the button is hidden.
        if (m_gameManager.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig != null)
        {
            m_playerProfileBtn.SetActive(true);
            m_wranglerProfileIcon.gameObject.SetActive(false);
        }
        else
        {
            m_wranglerProfileIcon.mainTexture = null;
            m_playerProfileBtn.SetActive(false);
        }
    }

    #endregion
      
    private void Play()
    {
        // Reset before playing so the animation starts from its beginning on each call.
        m_Animation.Reset(true);
        m_Animation.PlayAnimation(true);
    }

}
