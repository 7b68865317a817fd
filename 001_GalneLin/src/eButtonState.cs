/// <summary>
/// ACTIVE is 0, so an unset state reads as ACTIVE.
/// </summary>
public enum eButtonState
{
	ACTIVE,
	INACTIVE,
	DISABLED
}
