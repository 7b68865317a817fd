/// <summary>
/// Graphics quality tier of the device: 0 low, 1 medium, 2 high. Effects such as the glass
/// post-processing run only from tier 2.
/// </summary>
public static class QualityLevel
{
	public static int m_iQualityLevel = 2;
}
