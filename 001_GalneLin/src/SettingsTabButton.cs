/*
 * Tab button marked with the settings state it selects; SettingsController casts to it to find the
 * screen index.
 */
using UnityEngine;

public class SettingsTabButton : TabButton 
{
    [SerializeField]
    private eSettingStates m_tabButton;
    public eSettingStates TabButton
    {
        get { return m_tabButton; }
    }
}
