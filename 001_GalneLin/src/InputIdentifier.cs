/*
 * Holds string constants naming player inputs, with one set for each player. The P1 and P2 entries
 * mirror each other and differ only in their prefix. Each value matches its constant name, except
 * the two intro entries, whose values capitalize Intro.
 */
using System;
using UnityEngine;

[Serializable]
public static class InputIdentifier
{
	/// <summary>
	/// Left and Right have no player prefix, unlike every other entry here.
	/// </summary>
	public const string Left = "Left";

	public const string Right = "Right";

	public const string P1Button1_Tap = "P1Button1_Tap";

	public const string P1Button2_SwipeLeft = "P1Button2_SwipeLeft";

	public const string P1Button3_SwipeRight = "P1Button3_SwipeRight";

	public const string P1Button4_SwipeUp = "P1Button4_SwipeUp";

	public const string P1Button5_SwipeDown = "P1Button5_SwipeDown";

	public const string P1Button6_DoubleSwipeUp = "P1Button6_DoubleSwipeUp";

	public const string P1Button7_DoubleSwipeDown = "P1Button7_DoubleSwipeDown";

	public const string P1Button8_TwoFingerHold = "P1Button8_TwoFingerHold";

	public const string P1Button9_Special1 = "P1Button9_Special1";

	public const string P1Button10_Special2 = "P1Button10_Special2";

	public const string P1Button11_Forward = "P1Button11_Forward";

	public const string P1Button12_Backward = "P1Button12_Backward";

	public const string P1Button13_Special3 = "P1Button13_Special3";

	/// <summary>
	/// The keyboard axis names sit between button 13 and button 14, so the list is not ordered by
	/// button number.
	/// </summary>
	public const string P1KeyboardHorizontal = "P1KeyboardHorizontal";

	public const string P1KeyboardVertical = "P1KeyboardVertical";

	public const string P1Button14_RipOff = "P1Button14_RipOff";

	public const string P1Button15_Taunt = "P1Button15_Taunt";

	public const string P1Button16_Groggy = "P1Button16_Groggy";

	public const string P1Button17_Win = "P1Button17_Win";

	/// <summary>
	/// The value ends in Intro with a capital I, so string comparisons must use this value, not the
	/// constant's spelling.
	/// </summary>
	public const string P1Button18_intro = "P1Button18_Intro";

	/// <summary>
	/// From here on, each P2 entry repeats a P1 entry above, with the P1 prefix swapped for P2.
	/// </summary>
	public const string P2Button1_Tap = "P2Button1_Tap";

	public const string P2Button2_SwipeLeft = "P2Button2_SwipeLeft";

	public const string P2Button3_SwipeRight = "P2Button3_SwipeRight";

	public const string P2Button4_SwipeUp = "P2Button4_SwipeUp";

	public const string P2Button5_SwipeDown = "P2Button5_SwipeDown";

	public const string P2Button6_DoubleSwipeUp = "P2Button6_DoubleSwipeUp";

	public const string P2Button7_DoubleSwipeDown = "P2Button7_DoubleSwipeDown";

	public const string P2Button8_TwoFingerHold = "P2Button8_TwoFingerHold";

	public const string P2Button9_Special1 = "P2Button9_Special1";

	public const string P2Button10_Special2 = "P2Button10_Special2";

	public const string P2Button11_Forward = "P2Button11_Forward";

	public const string P2Button12_Backward = "P2Button12_Backward";

	public const string P2Button13_Special3 = "P2Button13_Special3";

	public const string P2KeyboardHorizontal = "P2KeyboardHorizontal";

	public const string P2KeyboardVertical = "P2KeyboardVertical";

	public const string P2Button14_RipOff = "P2Button14_RipOff";

	public const string P2Button15_Taunt = "P2Button15_Taunt";

	public const string P2Button16_Groggy = "P2Button16_Groggy";

	public const string P2Button17_Win = "P2Button17_Win";

	public const string P2Button18_intro = "P2Button18_Intro";
}
