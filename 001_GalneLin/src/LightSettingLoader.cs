using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On an arena: the arena's lighting sets (set up in the inspector). The arena manager picks one
/// for the fight; its shader values are applied and its light objects placed in the arena.
/// </summary>
public class LightSettingLoader : MonoBehaviour
{
	/// <summary>
	/// One lighting set: named shader values and the light objects that go with them.
	/// </summary>
	[Serializable]
	public class LightingData
	{
		public string m_name;
		public List<string> m_shaderParamNames = new List<string>();
		public List<float> m_shaderParamValues = new List<float>();
		public List<GameObject> m_prefabs = new List<GameObject>();
	}

	public List<LightingData> lightingDataList = new List<LightingData>();

	/// <summary>
	/// The materials lit by the set when it is not applied globally.
	/// </summary>
	public List<Material> m_materials = new List<Material>();

	private List<GameObject> m_spawnedPrefabs = new List<GameObject>();

	/// <summary>
	/// Applies the set's shader values: to every shader (a_isGlobal) or to this arena's materials.
	/// </summary>
	public void SetShaderParams(LightingData a_lightingData, bool a_isGlobal)
	{
		for (int i = 0; i < a_lightingData.m_shaderParamNames.Count && i < a_lightingData.m_shaderParamValues.Count; i++)
		{
			string paramName = a_lightingData.m_shaderParamNames[i];
			float paramValue = a_lightingData.m_shaderParamValues[i];
			if (a_isGlobal)
			{
				Shader.SetGlobalFloat(paramName, paramValue);
			}
			else
			{
				for (int j = 0; j < m_materials.Count; j++)
				{
					m_materials[j].SetFloat(paramName, paramValue);
				}
			}
		}
	}

	/// <summary>
	/// Replaces the light objects in the arena with the set's own.
	/// </summary>
	public void SetPrefabs(LightingData a_lightingData)
	{
		for (int i = 0; i < m_spawnedPrefabs.Count; i++)
		{
			Destroy(m_spawnedPrefabs[i]);
		}
		m_spawnedPrefabs.Clear();

		for (int i = 0; i < a_lightingData.m_prefabs.Count; i++)
		{
			GameObject lightObject = Instantiate(a_lightingData.m_prefabs[i]);
			lightObject.transform.parent = transform;
			m_spawnedPrefabs.Add(lightObject);
		}
	}
}
