/// <summary>
/// Ten inputs numbered 0 to 9; MAX is 10, matching their count.
/// </summary>
public enum eBasicInput
{
	TAP,
	DUAL_TAP,
	SWIPE_LEFT,
	SWIPE_RIGHT,
	SWIPE_UP,
	SWIPE_DOWN,
	SP1_BUTTON,
	SP2_BUTTON,
	SP3_BUTTON,
	KNOCKDOWN,
	MAX
}
