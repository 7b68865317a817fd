/// <summary>
/// The currency an in-app store product gives: gold or silver coins.
/// </summary>
public enum ProductType
{
	GOLD,
	SILVER
}
