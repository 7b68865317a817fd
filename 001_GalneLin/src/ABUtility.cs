/// <summary>
/// Asset bundle helper. Materials that come out of an asset bundle lose their shaders on the
/// device, so a newly loaded scene has its shaders applied again.
/// </summary>
public static class ABUtility
{
	/// <summary>
	/// Nothing to do here: the assets are not loaded from asset bundles and no renderer draws
	/// them, so there is no material whose shader must be applied again.
	/// </summary>
	public static void ApplyShadersToMaterials()
	{
	}
}
