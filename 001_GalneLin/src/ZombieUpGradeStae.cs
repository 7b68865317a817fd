/// <summary>
/// NONE is 0, COMPLETE is 8, and MAX at 9 ends the list.
/// </summary>
public enum ZombieUpGradeStae
{
	NONE,
	UPGRADE,
	UPGRADE_EVENT,
	UPGRADE_BUY,
	UPGRADE_SKIP_TIMER,
	RATING,
	SP1,
	SP1_BUY,
	COMPLETE,
	MAX
}
