/// <summary>
/// Five weapon classes numbered 0 to 4; MAX equals 5, their count.
/// </summary>
public enum eAnimationClass
{
	WEAPON_CLASS_NO_WEAPON,
	WEAPON_CLASS_COMMON,
	WEAPON_CLASS_HAMMER,
	WEAPON_CLASS_CUTTER,
	WEAPON_CLASS_AXE,
	MAX
}
