/// <summary>
/// One bar, CHARACTER at 0; MAX at 1 equals the count.
/// </summary>
public enum eHudBar
{
	CHARACTER,
	MAX
}
