/// <summary>
/// Three zone kinds, 0 to 2, with None as zero, the default.
/// </summary>
public enum ADCVideoZoneType
{
	None,
	Interstitial,
	V4VC
}
