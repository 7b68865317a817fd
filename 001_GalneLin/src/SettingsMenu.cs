/*
 * UI state for the settings menu that only adds hiding its state controller on Init to what
 * UIStateBase provides.
 */
using UnityEngine;
using GalneLin;


public class SettingsMenu : UIStateBase
{
    public SettingsMenu(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
        : base(a_stateNumber, a_stateName, a_sharedStateData)
    {

    }

    public override void Init()
    {
        m_stateController.SetActive(false);
    }
}
