/// <summary>
/// NONE is 0; the thirteen category entries run from 1 to 13.
/// </summary>
public enum eAchievementType
{
	NONE,
	FIGHT,
	BOOSTS,
	HEALTH,
	WEAPON,
	ARMOR,
	PROGRESSION,
	UPGRADES,
	TIME,
	ZOMBIEOWN,
	ZOMBIEDEF,
	MOVES,
	LEAGUE,
	BOSSES
}
