/*
 * A tab button that holds its tab type and toggled state and colours its sprites with the selected
 * or unselected colour whenever that state changes. IAPTabControl calls Toggle and Reset.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class IAPTabButton : MonoBehaviour
{
    [SerializeField] eIAPTabs m_tabButton;
    [SerializeField] UISprite[] m_Sprite;   
    [SerializeField] Color32 m_unselectedColor;
    [SerializeField] Color32 m_selectedColor;
    [SerializeField] Color32 m_disabledColor;
    [SerializeField] bool m_toggled;
    /// <summary>
    /// When false, Toggle and Reset still change the state but leave the sprite colours as they
    /// are.
    /// </summary>
    [SerializeField] bool m_ISTweenColor = true;

    IAPTabControl m_Tabcolntrol;


    public IAPTabControl TabControl { get { return m_Tabcolntrol; } set { m_Tabcolntrol = value; } } 
    public eIAPTabs TabButton {  get { return m_tabButton; } }
    public bool Toggled { get { return m_toggled; } }

    public void Toggle()
    {
        // Flips rather than sets, so callers must know the current state. IAPTabControl only flips
        // its current tab off and the new one on.
        m_toggled = !m_toggled;
        RefreshSprites();
    }

    public void Reset()
    {
        m_toggled = false;
        RefreshSprites();
    }

    protected void RefreshSprites()
    {
        if (m_ISTweenColor)
        {
            for (int i = 0; i < m_Sprite.Length; i++)
            {
                // Null entries in the array are skipped.
                if (m_Sprite[i] != null)
                {
                    if (m_toggled)
                    {
                        m_Sprite[i].color = m_selectedColor;
                    }
                    else
                    {
                        m_Sprite[i].color = m_unselectedColor;
                    }
                }
            }
        }
    }
}
