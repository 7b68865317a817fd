/// <summary>
/// COUNT, at value 4, follows the four bundle kinds and equals their number.
/// </summary>
public enum eAssetBundleType
{
	RESOURCES,
	ARENAS,
	SCENES,
	DLC,
	COUNT
}
