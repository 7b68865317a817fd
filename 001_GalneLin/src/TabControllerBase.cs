using UnityEngine;

/// <summary>
/// Base of a tab bar: its tabs and the one now selected.
/// </summary>
public class TabControllerBase : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    protected TabButton[] m_tabs = new TabButton[0];

    public TabButton m_currentTab;
    #endregion
}
