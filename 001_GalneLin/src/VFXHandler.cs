using System;
using System.Collections.Generic;
using UnityEngine;
using Custom.UFE;
using GalneLin;

/// <summary>
/// A fighter's effects, under the fighter's object: shows a boost's effect on the zombie's body
/// parts for as long as the boost lasts.
/// </summary>
public class VFXHandler : MonoBehaviour
{
	/// <summary>
	/// One boost effect: the prefab shown for a boost key on a class of zombie.
	/// </summary>
	[Serializable]
	public class BoostVFX
	{
		public eZombieType m_zombieType;
		public string m_vfxKey;
		public GameObject m_prefab;
	}

	#region INSPECTOR_VARS
	[SerializeField]
	private List<BoostVFX> m_boostVFXList = new List<BoostVFX>();
	#endregion INSPECTOR_VARS

	#region MY_VARS
	private ControlsScript m_controlsScript;
	#endregion MY_VARS

	#region PUBLIC_METHODS
	public void Init(ControlsScript a_controlsScript)
	{
		m_controlsScript = a_controlsScript;
	}

	/// <summary>
	/// Puts the effect on each body part of the character for a_duration seconds; with
	/// a_followBodyPart it moves with the part, else it stays where it started.
	/// </summary>
	public void StartBoostVFX(eZombieType a_zombieType, string a_vfxKey, BodyPart[] a_bodyParts, float a_duration, bool a_followBodyPart)
	{
		BoostVFX boostVFX = m_boostVFXList.Find(vfx => vfx.m_zombieType == a_zombieType && vfx.m_vfxKey == a_vfxKey);
		if (null == boostVFX || null == boostVFX.m_prefab)
		{
			return;
		}

		Transform character = m_controlsScript.character.transform;
		for (int i = 0; i < a_bodyParts.Length; i++)
		{
			// Body parts are the character's children named after them; the character itself
			// stands in for a part it has no child for.
			Transform bodyPart = character.FindChild(a_bodyParts[i].ToString());
			if (null == bodyPart)
			{
				bodyPart = character;
			}

			GameObject effect = Instantiate(boostVFX.m_prefab, bodyPart.position, bodyPart.rotation) as GameObject;
			if (a_followBodyPart)
			{
				effect.transform.parent = bodyPart;
			}
			Destroy(effect, a_duration);
		}
	}
	#endregion PUBLIC_METHODS
}
