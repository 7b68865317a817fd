/// <summary>
/// COMPLETE is 0 and so the default; GAME_INIT comes last at 5.
/// </summary>
public enum eSecObjFightEndCondition
{
	COMPLETE,
	WIN,
	FINISHINGMOVE,
	WINCONDITION,
	NO_CONDITION,
	GAME_INIT
}
