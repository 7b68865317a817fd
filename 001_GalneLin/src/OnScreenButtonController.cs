/*
 * Init has to run before any press arrives, because both handlers reach player 1's input
 * controller through the level controller it stores.
 */
using UnityEngine;

/// <summary>
/// The fight's on-screen walk buttons: while one is held, the player's zombie walks forward or back
/// through player 1's input controller.
/// </summary>
public class OnScreenButtonController : MonoBehaviour
{
	#region INSPECTOR_VARS
	[SerializeField]
	private GameObject m_forwardButton;

	[SerializeField]
	private GameObject m_backwardButton;
	#endregion INSPECTOR_VARS

	#region MY_VARS
	private LevelController m_levelController;
	#endregion MY_VARS

	#region PUBLIC_METHODS
	public void Init(LevelController a_levelController)
	{
		m_levelController = a_levelController;

		// An unassigned button is skipped, so that direction simply gets no input.
		if (null != m_forwardButton)
		{
			// onPress fires with true when the button goes down and false when it is released, so
			// the walk lasts exactly as long as the hold.
			UIEventListener.Get(m_forwardButton).onPress += OnForwardPressed;
		}
		if (null != m_backwardButton)
		{
			UIEventListener.Get(m_backwardButton).onPress += OnBackwardPressed;
		}
	}
	#endregion PUBLIC_METHODS

	#region PRIVATE_METHODS
	private void OnForwardPressed(GameObject a_button, bool a_isPressed)
	{
		PlayerInput.OnPlayerMoveForwardInput(a_isPressed);
	}

	private void OnBackwardPressed(GameObject a_button, bool a_isPressed)
	{
		PlayerInput.OnPlayerMoveBackwardInput(a_isPressed);
	}

	private RalletecInputControllerPlayer1 PlayerInput
	{
		// The cast throws InvalidCastException if player 1's input controller is of another type.
		get { return (RalletecInputControllerPlayer1)m_levelController.P1Controller.MyInputController; }
	}
	#endregion PRIVATE_METHODS
}
