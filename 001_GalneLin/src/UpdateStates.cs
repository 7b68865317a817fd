/// <summary>
/// Max, at value 4, follows the four states and equals their count.
/// </summary>
public enum UpdateStates
{
	UpdatePossible,
	Lock_Msg,
	UpdateFull,
	Timer,
	Max
}
