/// <summary>
/// How a free store product is earned; EMPTY for a product that is bought.
/// </summary>
public enum FreeIAPType
{
	EMPTY,
	WATCHVIDEO
}
