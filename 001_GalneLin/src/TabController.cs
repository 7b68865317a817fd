using UnityEngine;

/// <summary>
/// A tab bar that keeps one tab selected: a press on a tab reaches OnTabPressed through the tab's
/// button message, raises ClickZombieUpGrade, and, for a tab other than the current one, toggles
/// the old tab off, the new one on, and raises OnTabToggled.
/// </summary>
public class TabController : TabControllerBase
{
    private const string c_tabPressedFunction = "OnTabPressed";

    #region PROPERTIES
    /// <summary>
    /// Raised when the selected tab changes.
    /// </summary>
    public MyDelegates.DelegateVoidSingleParam<TabButton> OnTabToggled;
    /// <summary>
    /// Raised on every press of a tab, the current one included.
    /// </summary>
    public MyDelegates.DelegateVoidSingleParam<TabButton> ClickZombieUpGrade;

    public TabButton[] Tabs
    {
        get { return m_tabs; }
    }

    public TabButton CurrentTab
    {
        get { return m_currentTab; }
        set { m_currentTab = value; }
    }
    #endregion

    #region UNITY_METHODS
    /// <summary>
    /// Wires every tab to call OnTabPressed on this object, adding the button message if missing.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < m_tabs.Length; i++)
        {
            UIButtonMessage messager = m_tabs[i].GetComponent<UIButtonMessage>();
            if (messager == null)
            {
                messager = m_tabs[i].gameObject.AddComponent<UIButtonMessage>();
            }
            messager.target = gameObject;
            messager.functionName = c_tabPressedFunction;
            messager.trigger = UIButtonMessage.Trigger.OnClick;
            m_tabs[i].TabControl = this;
        }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Selects the tab at a_index.
    /// </summary>
    public void ChangeTab(int a_index)
    {
        ChangeTabValue(m_tabs[a_index]);
    }

    /// <summary>
    /// Selects the tab unless it is already the current one.
    /// </summary>
    public void ChangeTabValue(TabButton a_tab)
    {
        if (m_currentTab == a_tab)
        {
            return;
        }
        if (m_currentTab != null)
        {
            m_currentTab.Toggle();
        }
        a_tab.Toggle();
        m_currentTab = a_tab;
        if (OnTabToggled != null)
        {
            OnTabToggled(a_tab);
        }
    }
    #endregion

    #region PRIVATE_METHODS
    private void OnTabPressed(GameObject a_tab)
    {
        TabButton tabButton = a_tab.GetComponent<TabButton>();
        if (ClickZombieUpGrade != null)
        {
            ClickZombieUpGrade(tabButton);
        }
        ChangeTabValue(tabButton);
    }
    #endregion
}
