/*
 * Tab button that shows m_LineObject only while the tab is toggled. Toggle, Reset and Highlight
 * each resync the line.
 */
using UnityEngine;

public class SPTapButton : TabButton
{
    [SerializeField]
    private GameObject m_LineObject;

    public bool SetButtonActive
    {
        set
        {
            if (m_ButtonMessage != null)
                m_ButtonMessage.enabled = value;
        }
    }

    public override void Toggle()
    {
        base.Toggle();

        Refresh();
    }

    public override void Reset()
    {
        base.Reset();

        Refresh();
    }

    /// <summary>
    /// Selects this tab through TabControl, then redraws the line and the sprites.
    /// </summary>
    public void Highlight()
    {
        TabControl.ChangeTabValue(this);

        Refresh();

        RefreshSprites();
    }

    private void Refresh()
    {
        m_LineObject.SetActive(Toggled);
    }
}
