/// <summary>
/// MAX is 7, but IN_GAME_OBJECT_BASED follows it at 8, outside that count.
/// </summary>
public enum eFightType
{
	LEAGUE_FIGHT,
	PRACTICE_FIGHT,
	SURVIVAL_FIGHT,
	TUTORIAL_FIGHT,
	GRIND_FIGHT,
	WRANGLER_FIGHT,
	BOSS_FIGHT,
	MAX,
	IN_GAME_OBJECT_BASED
}
