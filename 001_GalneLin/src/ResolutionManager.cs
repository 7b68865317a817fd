using UnityEngine;

/// <summary>
/// Lowers the render resolution on devices below the high quality tier, once per run.
/// </summary>
public static class ResolutionManager
{
	/// <summary>
	/// Share of the native width and height kept on a lower-tier device.
	/// </summary>
	private const float LOW_RESOLUTION_SCALE = 0.75f;

	private static bool m_isLowResolutionSet = false;

	/// <summary>
	/// On a device below quality tier 2 the screen resolution goes down to three quarters (1280x720
	/// gives 960x540); the high tier keeps the native resolution.
	/// </summary>
	public static void SetLowResolution()
	{
		if (m_isLowResolutionSet || QualityLevel.m_iQualityLevel >= 2)
		{
			return;
		}

		Screen.SetResolution((int)(Screen.width * LOW_RESOLUTION_SCALE), (int)(Screen.height * LOW_RESOLUTION_SCALE), true);
		m_isLowResolutionSet = true;
	}
}
