/// <summary>
/// MAX, last at value 3, equals the count of the three entries before it.
/// </summary>
public enum Category
{
	IAP,
	VGP,
	FREE,
	MAX
}
