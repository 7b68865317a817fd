using System;
using UnityEngine;

/// <summary>
/// Loads the game's assets by their Resources path (textures, ScriptableObject data, prefabs).
/// </summary>
public static class AssetBundles
{
	/// <summary>
	/// The asset at a_path, whatever its type; null when there is none.
	/// </summary>
	public static UnityEngine.Object LoadResource(string a_path)
	{
		return Resources.Load(a_path);
	}

	/// <summary>
	/// The asset of type a_type at a_path; null when there is none.
	/// </summary>
	public static UnityEngine.Object LoadResource(string a_path, Type a_type)
	{
		return Resources.Load(a_path, a_type);
	}
}
