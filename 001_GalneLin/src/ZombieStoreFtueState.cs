/// <summary>
/// NONE is 0 and COMPLETE is 5, with four intermediate entries between them.
/// </summary>
public enum ZombieStoreFtueState
{
	NONE,
	ZOMBIE_STORE,
	ZOMBIE_UPGRADE,
	ZOMBIE_WEAPONE,
	ZOMBIE_ARMOR,
	COMPLETE
}
