/// <summary>
/// MAX is 7, yet GRAPPLE follows it at 8, beyond that count.
/// </summary>
public enum eMoveTypes
{
	BLOCK,
	LIGHT_ATTACK,
	MEDIUM_ATTACK,
	HEAVY_ATTACK,
	SECRET_ATTACK,
	SPECIAL_ATTACK,
	REST_IN_PIECES,
	MAX,
	GRAPPLE
}
