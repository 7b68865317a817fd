// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): the
// settings of one stage (arena) of the global config.
using System;
using UnityEngine;

namespace Custom.UFE
{
	[Serializable]
	public class StageOptions
	{
		public string stageName;
		public GameObject prefab;
		public AudioClip music;
		public Texture2D screenshot;
		public float leftBoundary = -10f;
		public float rightBoundary = 10f;
	}
}
