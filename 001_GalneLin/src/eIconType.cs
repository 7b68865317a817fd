/// <summary>
/// Icons run from 0 to 8; NONE is pinned at 999, outside that range.
/// </summary>
public enum eIconType
{
	CHARACTERSPC,
	BRUTE,
	MAULER,
	STALKER,
	ANYGOES,
	GRINDF,
	WRANGLERF,
	BOSS,
	LEAGUE_LOCK,
	NONE = 999
}
