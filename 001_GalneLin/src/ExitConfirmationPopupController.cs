using UnityEngine;
using RG.POPUP;

/// <summary>
/// Popup to show confirmation for quit button.
/// </summary>
public class ExitConfirmationPopupController : PopUp {

    /// <summary>
    /// Start this instance
    /// </summary>
    void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Handles on click operatio on yes button.
    /// </summary>
    public void OnYesClicked()
    {
        // The exit event is sent before Quit so it is recorded while the app is still running.
        AnalyticsEventHandler.GameExit("Main_Menu","Accept");
        // Quit has no effect in the editor, so only the analytics call is observable there.
        Application.Quit();
    }

    /// <summary>
    /// Handles on click operation on no button.
    /// </summary>
    public void OnNoClicked()
    {
        AnalyticsEventHandler.GameExit("Main_Menu", "Stay");
        Close();
    }
}
