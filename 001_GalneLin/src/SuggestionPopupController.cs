using UnityEngine;
using RG.POPUP;
using GalneLin;

/// <summary>
/// Store suggestion shown from the result screen when the player heads for the lab and the
/// suggestion system has something to suggest. The popup ignores the back key (PopUpManager), so
/// it ends only through its button, which closes it and moves the menu on to the state the player
/// asked for.
/// </summary>
public class SuggestionPopupController : PopUp
{
	#region declaration
	private MainMenuUIController m_uiController;

	private eMenuStates m_nextState = eMenuStates.NONE;
	#endregion

	#region public_methods
	/// <summary>
	/// Keeps the menu and the state to move to once the player has seen the suggestion. The
	/// suggestion's text is the popup's own; SuggestionInfo carries nothing the popup reads.
	/// </summary>
	public void SetPopup(MainMenuUIController a_uiController, SuggestionInfo a_suggestion, eMenuStates a_nextState)
	{
		m_uiController = a_uiController;
		m_nextState = a_nextState;
	}

	public void OnOkClicked()
	{
		Close();
		m_uiController.StateMachine.ChangeState((int)m_nextState);
	}
	#endregion
}
