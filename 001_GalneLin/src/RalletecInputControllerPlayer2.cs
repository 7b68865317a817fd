/*
 * Turns the AI's gestures and the fight states' scripted moves into presses of player 2's fighter
 * buttons. Awake fills inputReferences, pairing each P2 input identifier with the fighter button
 * it stands for, and every method here presses, pulses or resets one of those identifiers. Most
 * calls are single presses through PressInput. The forward walk is instead pulsed by OnAIMoveFwd
 * and ended by OnAIIdle, which clears both walk directions.
 */
using Custom.UFE;

/// <summary>
/// Player 2's input controller, driven by the AI (AIOutputHandler sends its gestures here) and by
/// the fight states' scripted presses (intro, groggy, win, walking).
/// </summary>
public class RalletecInputControllerPlayer2 : AbstractInputController
{
	#region UNITY_METHODS
	void Awake()
	{
		// Player 1's controller has the same eighteen buttons in the same order, so a ButtonPress
		// means the same move for either fighter; only the identifiers differ, P2 here instead of
		// P1.
		inputReferences = new InputReferences[]
		{
			new InputReferences(InputIdentifier.P2Button1_Tap, ButtonPress.Button1_Tap),
			new InputReferences(InputIdentifier.P2Button2_SwipeLeft, ButtonPress.Button2_LeftSwipe),
			new InputReferences(InputIdentifier.P2Button3_SwipeRight, ButtonPress.Button3_RightSwipe),
			new InputReferences(InputIdentifier.P2Button4_SwipeUp, ButtonPress.Button4_UpSwipe),
			new InputReferences(InputIdentifier.P2Button5_SwipeDown, ButtonPress.Button5_DownSwipe),
			new InputReferences(InputIdentifier.P2Button6_DoubleSwipeUp, ButtonPress.Button6_DoubleSwipeUp),
			new InputReferences(InputIdentifier.P2Button7_DoubleSwipeDown, ButtonPress.Button7_DoubleSwipeDown),
			new InputReferences(InputIdentifier.P2Button8_TwoFingerHold, ButtonPress.Button8_TwoFingerHold),
			new InputReferences(InputIdentifier.P2Button9_Special1, ButtonPress.Button9_Special1),
			new InputReferences(InputIdentifier.P2Button10_Special2, ButtonPress.Button10_Special2),
			new InputReferences(InputIdentifier.P2Button11_Forward, ButtonPress.Button11_Forward),
			new InputReferences(InputIdentifier.P2Button12_Backward, ButtonPress.Button12_Backward),
			new InputReferences(InputIdentifier.P2Button13_Special3, ButtonPress.Button13_Special3),
			new InputReferences(InputIdentifier.P2Button14_RipOff, ButtonPress.Button14_RipOff),
			new InputReferences(InputIdentifier.P2Button15_Taunt, ButtonPress.Button15_Taunt),
			new InputReferences(InputIdentifier.P2Button16_Groggy, ButtonPress.Button16_Groggy),
			new InputReferences(InputIdentifier.P2Button17_Win, ButtonPress.Button17_Win),
			new InputReferences(InputIdentifier.P2Button18_intro, ButtonPress.Button18_Intro)
		};
	}
	#endregion UNITY_METHODS

	#region AI_GESTURES
	public void OnAITap()
	{
		// Each AI gesture is one press of the button that player 1's matching touch gesture
		// presses, so both fighters reach their moves the same way.
		PressInput(InputIdentifier.P2Button1_Tap);
	}

	public void OnAISwipeUp()
	{
		PressInput(InputIdentifier.P2Button4_SwipeUp);
	}

	public void OnAISwipeDown()
	{
		PressInput(InputIdentifier.P2Button5_SwipeDown);
	}

	public void OnAISwipeLeft()
	{
		PressInput(InputIdentifier.P2Button2_SwipeLeft);
	}

	public void OnAISwipeRight()
	{
		PressInput(InputIdentifier.P2Button3_SwipeRight);
	}

	/// <summary>
	/// The block; the AI sends it every frame it wants to stay in block.
	/// </summary>
	public void OnAITwoFingerHold()
	{
		PressInput(InputIdentifier.P2Button8_TwoFingerHold);
	}

	public void OnAIDoubleSwipeDown()
	{
		PressInput(InputIdentifier.P2Button7_DoubleSwipeDown);
	}

	public void OnAISpecial1Press()
	{
		PressInput(InputIdentifier.P2Button9_Special1);
	}

	public void OnAISpecial2Press()
	{
		PressInput(InputIdentifier.P2Button10_Special2);
	}

	public void OnAISpecial3Press()
	{
		PressInput(InputIdentifier.P2Button13_Special3);
	}
	#endregion AI_GESTURES

	#region SCRIPTED_INPUTS
	/// <summary>
	/// Walks forward for this frame; sent every frame the walk goes on.
	/// </summary>
	public void OnAIMoveFwd()
	{
		// PulseInput rather than PressInput, so the walk is a short input the AI keeps renewing,
		// where the other gestures are single presses.
		PulseInput(InputIdentifier.P2Button11_Forward);
	}

	/// <summary>
	/// Stops walking.
	/// </summary>
	public void OnAIIdle()
	{
		// Backward is cleared as well as forward, so no walk input of either direction is left
		// held once the AI goes idle.
		ResetInput(InputIdentifier.P2Button11_Forward);
		ResetInput(InputIdentifier.P2Button12_Backward);
	}

	public void OnAIIntroPress()
	{
		PressInput(InputIdentifier.P2Button18_intro);
	}

	public void OnAIGroggyPress()
	{
		PressInput(InputIdentifier.P2Button16_Groggy);
	}

	public void OnAIWinPress()
	{
		PressInput(InputIdentifier.P2Button17_Win);
	}
	#endregion SCRIPTED_INPUTS
}
