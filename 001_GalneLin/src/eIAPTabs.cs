/// <summary>
/// Four tabs numbered 0 to 3; Max at 4 equals their count.
/// </summary>
public enum eIAPTabs
{
	GoldCoins,
	SilverCoins,
	FreeCoins,
	MoreGames,
	Max
}
