/// <summary>
/// NONE is 0, the default, before PASS at 1 and FAIL at 2.
/// </summary>
public enum eQTEFinishState
{
	NONE,
	PASS,
	FAIL
}
