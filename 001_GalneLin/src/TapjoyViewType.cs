/// <summary>
/// Three view kinds; OFFERWALL comes first and so is the zero default.
/// </summary>
public enum TapjoyViewType
{
	OFFERWALL,
	FULL_SCREEN_AD,
	VIDEO_AD
}
