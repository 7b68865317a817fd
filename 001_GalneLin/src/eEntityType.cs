/// <summary>
/// Three entity kinds, 0 to 2; MAX at 3 is their count.
/// </summary>
public enum eEntityType
{
	TYPE_ZOMBIE,
	TYPE_WEAPON,
	TYPE_ARMOR,
	MAX
}
