/*
 * Runs the league selection screen as a UI state, casting the shared m_stateController to
 * LeagueSelectionHandler, so any other controller type makes these casts throw. Init prepares the
 * screen and deactivates the controller. Enter shows league icons, starts fight unlocking and
 * switches league audio on, and Leave undoes this.
 */
using GalneLin;

public class LeagueSelectionState : UIStateBase {
	public LeagueSelectionState (uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
		: base (a_stateNumber, a_stateName, a_sharedStateData) { 
	}
	
	public override void Init() {
		((LeagueSelectionHandler)m_stateController).InitialiseScreen();
		m_stateController.SetActive(false);
	}
	
	public override void Enter() {
		base.Enter();
		((LeagueSelectionHandler)m_stateController).SetLeaguesIconsVisibility(true);
		((LeagueSelectionHandler)m_stateController).LeageScreen.StartFightsUnlocking();
		((LeagueSelectionHandler)m_stateController).LeageScreen.AudioPLListController.ToggleLeagueState (true);
	}

	public override void Leave() {
		base.Leave();
		m_stateController.SetActive(true);
		((LeagueSelectionHandler)m_stateController).SetLeaguesIconsVisibility(false);
		((LeagueSelectionHandler)m_stateController).LeageScreen.AudioPLListController.ToggleLeagueState (false);
	}

}
