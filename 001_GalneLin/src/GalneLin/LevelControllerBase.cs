/*
 * An empty MonoBehaviour base with an empty OnDestroy hook.
 */
using System;
using UnityEngine;

namespace GalneLin
{
	[Serializable]
	public class LevelControllerBase : MonoBehaviour
	{
		public LevelControllerBase()
		{
		}

		private void OnDestroy()
		{
		}
	}
}
