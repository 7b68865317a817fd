/// <summary>
/// Three armor entries, 0 to 2; MAX at 3 equals their count.
/// </summary>
public enum eArmorType
{
	ARMOR_1,
	ARMOR_2,
	ARMOR_3,
	MAX
}
