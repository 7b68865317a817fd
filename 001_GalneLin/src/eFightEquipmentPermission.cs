/// <summary>
/// NO is 0, YES is 1 and ANY is 2; MAX at 3 counts them.
/// </summary>
public enum eFightEquipmentPermission
{
	NO,
	YES,
	ANY,
	MAX
}
