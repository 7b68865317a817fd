/*
 * Keeps one IAPTabButton toggled at a time across a group of tabs. In Awake, each tab gets a
 * UIButtonMessage that calls OnTabPressed on this object on click, and the first tab is toggled
 * on. ChangeTab flips the old tab off, flips the new one on, then raises OnTabToggled. When
 * m_Reset is set, OnEnable untoggles and clears the current tab.
 */
using UnityEngine;
using System;

public class IAPTabControl : MonoBehaviour
{
    /// <summary>
    /// UIButtonMessage calls the method by this name, so it must match OnTabPressed.
    /// </summary>
    private const string c_tabPressedFunction = "OnTabPressed";

    public Action<IAPTabButton> OnTabToggled;

    [SerializeField] IAPTabButton[] m_tabs;

    [SerializeField]
    bool m_Reset;

    IAPTabButton m_currentTab;


    public IAPTabButton[] Tabs { get { return m_tabs; } }

    public IAPTabButton CurrentTab { get { return m_currentTab; } set { m_currentTab = value; } }


    void Awake()
    {
        for (int i = 0; i < m_tabs.Length; i++)
        {
            UIButtonMessage messager = m_tabs[i].GetComponent<UIButtonMessage>();
            if (messager == null)
            {
                m_tabs[i].gameObject.AddComponent<UIButtonMessage>();
                messager = m_tabs[i].GetComponent<UIButtonMessage>();
            }

            messager.target = this.gameObject;
            messager.functionName = c_tabPressedFunction;
            messager.trigger = UIButtonMessage.Trigger.OnClick;
            m_tabs[i].TabControl = this;
        }

        // Needs at least one tab. Awake runs before OnEnable, so with m_Reset set, the first tab
        // toggled here is untoggled again on first enable.
        m_currentTab =(IAPTabButton) m_tabs[0];
        m_currentTab.Toggle();

    }

    void OnEnable()
    {
        if (this.m_Reset && m_currentTab != null)
        {
            m_currentTab.Reset();
            m_currentTab = null;
        }
    }

    public void ChangeTabValue(IAPTabButton tab)
    {
         if (m_tabs != null)
         {
             // Choosing the current tab again does nothing. A second Toggle would flip it off.
             if (m_currentTab == null || m_currentTab != tab)
             {
                 ChangeTab(tab);
             }
         }
    }

    void ChangeTab(IAPTabButton tab)
    {

        if (m_currentTab != null)
        {
            // Correct only because the current tab is always the one flipped on.
            m_currentTab.Toggle();
        }

        tab.Toggle();

        m_currentTab = tab;

        if (this.OnTabToggled != null)
        {
            this.OnTabToggled((tab as IAPTabButton));
        }
    }

     void OnTabPressed(GameObject tab)
    {
        IAPTabButton tabButton = tab.GetComponent<IAPTabButton>();
        if (m_currentTab == null || m_currentTab != tabButton)
        {
            ChangeTab(tabButton);
        }
    }
}
