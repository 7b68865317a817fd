/// <summary>
/// ZOMBIE, WEAPON and ARMOR take 0 to 2; MAX at 3 counts them.
/// </summary>
public enum eMetaInfo
{
	ZOMBIE,
	WEAPON,
	ARMOR,
	MAX
}
