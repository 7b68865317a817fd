/// <summary>
/// Scene names of the eScene values, as given to the engine's level loading. Each scene is named
/// after its enum member ("MENU_SCENE", "ARENA_SALVAGE", ...).
/// </summary>
public static class SceneIdentifier
{
	public static string GetSceneString(eScene a_scene)
	{
		return a_scene.ToString();
	}
}
