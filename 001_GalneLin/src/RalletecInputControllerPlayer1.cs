using Custom.UFE;

/// <summary>
/// Player 1's input controller. The touch gestures (the gesture recognisers send OnTap, OnDrag
/// and OnLongPress) are first reported to whoever listens (QTEs, the AI's spam check), then press
/// the fighter's buttons unless user input is disabled. The fight states and the HUD press the
/// scripted buttons (intro, rip-off, win, specials, walking) directly.
/// </summary>
public class RalletecInputControllerPlayer1 : AbstractInputController
{
	#region CALLBACKS
	/// <summary>
	/// Raised for every tap the player makes.
	/// </summary>
	public MyDelegates.DelegateVoid CallOnTap { get; set; }

	/// <summary>
	/// Raised for every swipe the player makes, with its direction.
	/// </summary>
	public MyDelegates.DelegateVoidSingleParam<DragGesture> CallBackSwipe { get; set; }

	/// <summary>
	/// Raised for every two-finger press the player makes (the block gesture, which also answers
	/// the double tap challenge).
	/// </summary>
	public MyDelegates.DelegateVoidSingleParam<LongPressGesture> CallBackDoupletap { get; set; }
	#endregion CALLBACKS

	/// <summary>
	/// True keeps the player's gestures from pressing buttons; they are still reported.
	/// </summary>
	public bool DisableUserInput { get; set; }

	#region UNITY_METHODS
	void Awake()
	{
		inputReferences = new InputReferences[]
		{
			new InputReferences(InputIdentifier.P1Button1_Tap, ButtonPress.Button1_Tap),
			new InputReferences(InputIdentifier.P1Button2_SwipeLeft, ButtonPress.Button2_LeftSwipe),
			new InputReferences(InputIdentifier.P1Button3_SwipeRight, ButtonPress.Button3_RightSwipe),
			new InputReferences(InputIdentifier.P1Button4_SwipeUp, ButtonPress.Button4_UpSwipe),
			new InputReferences(InputIdentifier.P1Button5_SwipeDown, ButtonPress.Button5_DownSwipe),
			new InputReferences(InputIdentifier.P1Button6_DoubleSwipeUp, ButtonPress.Button6_DoubleSwipeUp),
			new InputReferences(InputIdentifier.P1Button7_DoubleSwipeDown, ButtonPress.Button7_DoubleSwipeDown),
			new InputReferences(InputIdentifier.P1Button8_TwoFingerHold, ButtonPress.Button8_TwoFingerHold),
			new InputReferences(InputIdentifier.P1Button9_Special1, ButtonPress.Button9_Special1),
			new InputReferences(InputIdentifier.P1Button10_Special2, ButtonPress.Button10_Special2),
			new InputReferences(InputIdentifier.P1Button11_Forward, ButtonPress.Button11_Forward),
			new InputReferences(InputIdentifier.P1Button12_Backward, ButtonPress.Button12_Backward),
			new InputReferences(InputIdentifier.P1Button13_Special3, ButtonPress.Button13_Special3),
			new InputReferences(InputIdentifier.P1Button14_RipOff, ButtonPress.Button14_RipOff),
			new InputReferences(InputIdentifier.P1Button15_Taunt, ButtonPress.Button15_Taunt),
			new InputReferences(InputIdentifier.P1Button16_Groggy, ButtonPress.Button16_Groggy),
			new InputReferences(InputIdentifier.P1Button17_Win, ButtonPress.Button17_Win),
			new InputReferences(InputIdentifier.P1Button18_intro, ButtonPress.Button18_Intro)
		};
	}
	#endregion UNITY_METHODS

	#region GESTURES
	/// <summary>
	/// The player tapped the screen.
	/// </summary>
	public void OnTap()
	{
		if (null != CallOnTap)
		{
			CallOnTap();
		}
		if (!DisableUserInput)
		{
			PressInput(InputIdentifier.P1Button1_Tap);
		}
	}

	/// <summary>
	/// The player swiped the screen.
	/// </summary>
	public void OnDrag(DragGesture a_gesture)
	{
		if (null != CallBackSwipe)
		{
			CallBackSwipe(a_gesture);
		}
		if (DisableUserInput)
		{
			return;
		}
		switch (a_gesture.Direction)
		{
			case FingerGestures.SwipeDirection.Left:
				PressInput(InputIdentifier.P1Button2_SwipeLeft);
				break;
			case FingerGestures.SwipeDirection.Right:
				PressInput(InputIdentifier.P1Button3_SwipeRight);
				break;
			case FingerGestures.SwipeDirection.Up:
				PressInput(InputIdentifier.P1Button4_SwipeUp);
				break;
			case FingerGestures.SwipeDirection.Down:
				PressInput(InputIdentifier.P1Button5_SwipeDown);
				break;
		}
	}

	/// <summary>
	/// The player held two fingers on the screen.
	/// </summary>
	public void OnLongPress(LongPressGesture a_gesture)
	{
		if (null != CallBackDoupletap)
		{
			CallBackDoupletap(a_gesture);
		}
		if (!DisableUserInput)
		{
			PressInput(InputIdentifier.P1Button8_TwoFingerHold);
		}
	}
	#endregion GESTURES

	#region SCRIPTED_INPUTS
	/// <summary>
	/// Lets go of every held input (the walk).
	/// </summary>
	public void ResetAllInputs()
	{
		ReleaseAllInputs();
	}

	public void OnPlayerIntroPress()
	{
		PressInput(InputIdentifier.P1Button18_intro);
	}

	public void OnPlayerMoveForwardInput(bool a_isPressed)
	{
		HoldInput(InputIdentifier.P1Button11_Forward, a_isPressed);
	}

	public void OnPlayerMoveBackwardInput(bool a_isPressed)
	{
		HoldInput(InputIdentifier.P1Button12_Backward, a_isPressed);
	}

	public void OnPlayerRipOffPress()
	{
		PressInput(InputIdentifier.P1Button14_RipOff);
	}

	public void OnPlayerSwipeDown()
	{
		PressInput(InputIdentifier.P1Button5_SwipeDown);
	}

	public void OnPlayerSwipeUp()
	{
		PressInput(InputIdentifier.P1Button4_SwipeUp);
	}

	public void OnPlayerWinPress()
	{
		PressInput(InputIdentifier.P1Button17_Win);
	}

	public void OnSpecialButton1Pressed(bool a_isPressed)
	{
		if (a_isPressed)
		{
			PressInput(InputIdentifier.P1Button9_Special1);
		}
	}

	public void OnSpecialButton2Pressed(bool a_isPressed)
	{
		if (a_isPressed)
		{
			PressInput(InputIdentifier.P1Button10_Special2);
		}
	}

	public void OnSpecialButton3Pressed(bool a_isPressed)
	{
		if (a_isPressed)
		{
			PressInput(InputIdentifier.P1Button13_Special3);
		}
	}
	#endregion SCRIPTED_INPUTS
}
