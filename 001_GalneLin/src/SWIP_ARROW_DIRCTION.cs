/// <summary>
/// NONE is 0 and MAX is 9, after the eight direction entries.
/// </summary>
public enum SWIP_ARROW_DIRCTION
{
	NONE,
	LEFT,
	RIGHT,
	DOWN_DOWN,
	RIGTH_LEFT,
	UP,
	TAP,
	TAP_2FINGER,
	DOWN_LEFT,
	MAX
}
