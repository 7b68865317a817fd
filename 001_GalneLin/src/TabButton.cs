using UnityEngine;

/// <summary>
/// A tab of a tab bar: toggled on or off, it colours its sprites as selected or not, and it can be
/// greyed out. Its controller (when it has one) is told of presses through the button message.
/// </summary>
public class TabButton : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    protected UISprite[] m_Sprite = new UISprite[0];
    [SerializeField]
    protected UILabel m_TabLable;
    [SerializeField]
    protected Color32 m_unselectedColor = new Color32(255, 255, 255, 255);
    [SerializeField]
    protected Color32 m_selectedColor = new Color32(255, 255, 255, 255);
    [SerializeField]
    protected Color32 m_disabledColor = new Color32(128, 128, 128, 255);
    [SerializeField]
    protected bool m_toggled;

    /// <summary>
    /// The message component that reports presses to the controller; set when a controller takes
    /// the tab.
    /// </summary>
    protected UIButtonMessage m_ButtonMessage;

    private TabController m_tabControl;
    private bool m_isDisabled;

    /// <summary>
    /// The controller of the tab bar; taking the tab, it also picks up the tab's button message.
    /// </summary>
    public TabController TabControl
    {
        get { return m_tabControl; }
        set
        {
            m_tabControl = value;
            m_ButtonMessage = GetComponent<UIButtonMessage>();
        }
    }

    public bool Toggled
    {
        get { return m_toggled; }
    }

    public string TabLabel
    {
        set { m_TabLable.text = value; }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Flips the tab between selected and not.
    /// </summary>
    public virtual void Toggle()
    {
        m_toggled = !m_toggled;
        RefreshSprites();
    }

    /// <summary>
    /// Unselects the tab.
    /// </summary>
    public virtual void Reset()
    {
        m_toggled = false;
        RefreshSprites();
    }

    /// <summary>
    /// Greys the tab out (true) or gives it back its selected or unselected colour.
    /// </summary>
    public void SetDisableColor(bool a_isDisabled)
    {
        m_isDisabled = a_isDisabled;
        RefreshSprites();
    }
    #endregion

    #region PROTECTED_METHODS
    protected void RefreshSprites()
    {
        Color32 color = m_isDisabled ? m_disabledColor : (m_toggled ? m_selectedColor : m_unselectedColor);
        for (int i = 0; i < m_Sprite.Length; i++)
        {
            if (m_Sprite[i] != null)
            {
                m_Sprite[i].color = color;
            }
        }
    }
    #endregion
}
