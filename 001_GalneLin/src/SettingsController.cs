/*
 * Settings panel controller that shows one SettingsScreenBase at a time, chosen through the tab
 * controller. Start turns every screen off, turns the first one on and routes tab toggles to
 * ToggleScreen. OnEnable and OnDisable return the panel to the first tab and screen each time it
 * opens and closes. Enter and leave transitions play a single UIPlayTween forward or backward,
 * hook its finished event, and deactivate the object when the leave tween ends.
 */
using UnityEngine;
using GalneLin;

public class SettingsController : UIControllerBase
{
    [SerializeField]
    private UIPlayTween          m_tweenAnim;
    [SerializeField]
    public TabController m_tabController;
    [SerializeField]
    private SettingsScreenBase m_currentScreen;
    [SerializeField]
    private SettingsScreenBase[] m_tabScreens;
    [SerializeField]
    private UISprite m_gameCenterGoogleAmazomeSpr;

    void Awake()
    {

    }

    void OnDestroy()
    {
    }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < m_tabScreens.Length; i++)
        {
            if (m_tabScreens[i].Toggled)
                m_tabScreens[i].Toggle();
        }

        // m_currentScreen must track the screen that is on, because ToggleScreen turns it off by
        // toggling it again.
        m_currentScreen = m_tabScreens[0];
        m_currentScreen.Toggle();

        m_tabController.OnTabToggled = OnTabToggled;
    }

    void OnDisable()
    {
        if (m_tabScreens != null)
        {
            m_tabController.CurrentTab.Toggle();
            m_currentScreen.Toggle();
        }
    }
    void OnEnable()
    {
        if (m_tabScreens != null)
        {
            if (!m_tabScreens[0].Toggled)
            {
                m_currentScreen = m_tabScreens[0];
                m_currentScreen.Toggle();
            }


            if (!m_tabController.Tabs[0].Toggled)
            {
                m_tabController.CurrentTab = m_tabController.Tabs[0];
                m_tabController.Tabs[0].Toggle();
            }
        }



    }

    public override void OnEnterAnimationStart()
    {
        // The handler is added for one play and removed in OnEnterAnimationEnd, so handlers do not
        // pile up across openings.
        EventDelegate.Add(m_tweenAnim.onFinished, OnEnterAnimationEnd);
        m_tweenAnim.Play(true);
    }

    public override void OnEnterAnimationEnd()
    {
        EventDelegate.Remove(m_tweenAnim.onFinished, OnEnterAnimationEnd);
    }

    public override void OnLeaveAnimationStart()
    {
        EventDelegate.Add(m_tweenAnim.onFinished, OnLeaveAnimationEnd);
        m_tweenAnim.Play(false);
    }

    public override void OnLeaveAnimationEnd()
    {
        EventDelegate.Remove(m_tweenAnim.onFinished, OnLeaveAnimationEnd);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// The tab must be a SettingsTabButton; the as-cast gives null for any other type.
    /// </summary>
    public void OnTabToggled(TabButton btn)
    {
        SettingsTabButton settingBtn = btn as SettingsTabButton;
        ToggleScreen((int)settingBtn.TabButton);
    }

    /// <summary>
    /// index is an eSettingStates value, so m_tabScreens must follow that enum's order. For
    /// example, value 2 turns the current screen off and m_tabScreens[2] on.
    /// </summary>
    public void ToggleScreen(int index)
    {
        m_currentScreen.Toggle();
        m_tabScreens[index].Toggle();
        m_currentScreen = m_tabScreens[index];
    }
}
