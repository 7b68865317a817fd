/// <summary>
/// Two identifiers, 0 and 1; COUNT is 2, which is their number.
/// </summary>
public enum eBundleIdentifier
{
	LOADING_SCENE,
	LOADING_SCENE_GAME,
	COUNT
}
