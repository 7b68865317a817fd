/// <summary>
/// NONE is 0; the knockdown and RIP moves take values 1 to 3.
/// </summary>
public enum eFinishingMoves
{
	NONE,
	KNOCKDOWN1,
	KNOCKDOWN2,
	RIP
}
