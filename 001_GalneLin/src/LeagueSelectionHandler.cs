using UnityEngine;
using GalneLin;

/// <summary>
/// Controller of the league selection screen. The league map itself is the LeagueSelectionScreen
/// on the same object; the map stays in the scene behind the other menu screens, and only its
/// fight icons and league UI are hidden there.
/// </summary>
public class LeagueSelectionHandler : UIControllerBase
{
    [SerializeField]
    private LeagueSelectionScreen m_leagueScreen;

    public LeagueSelectionScreen LeageScreen
    {
        get { return m_leagueScreen; }
    }

    private MainMenuUIController MenuUIController
    {
        get { return (MainMenuUIController)m_stateBase.MenuController; }
    }

    /// <summary>
    /// Builds the league map. It runs from the state's Init, while the menu's state machine is
    /// still being made, so the map must not reach the state machine here.
    /// </summary>
    public void InitialiseScreen()
    {
        m_leagueScreen.InitialiseScreen(MenuUIController.MenuManager);
    }

    public void SetLeaguesIconsVisibility(bool a_visible)
    {
        MenuUIController.LeagueVisibility.SetLeagueFightsVisibility(a_visible);
    }
}
