/*
 * Tab button that carries the help state it opens; HelpController.TabChanged reads it to pick the
 * screen.
 */
using UnityEngine;

public class HelpTabButton : TabButton 
{
    [SerializeField]
    private HelpController.eHelpStates m_tabButton;
    public HelpController.eHelpStates TabButton
    {
        get { return m_tabButton; }
    }
}
