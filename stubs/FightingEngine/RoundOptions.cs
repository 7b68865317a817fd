// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): the round
// settings of the global config; the fighters start at these x positions.
using System;

namespace Custom.UFE
{
	[Serializable]
	public class RoundOptions
	{
		public float p1XPosition = -1f;
		public float p2XPosition = 1f;
	}
}
