/// <summary>
/// Three modes, 0 to 2; MAX equals 3, their count.
/// </summary>
public enum eGameMode
{
	PRACTICE,
	SURVIVAL,
	LEAGUE,
	MAX
}
