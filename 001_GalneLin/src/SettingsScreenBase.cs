/*
 * Tab screen marked in the inspector with the settings state it belongs to.
 */
using UnityEngine;

public class SettingsScreenBase : TabScreen
{
    [SerializeField]
    private eSettingStates m_screen;
    public eSettingStates SettingsScreen
    {
        get { return m_screen; }
    }
}
