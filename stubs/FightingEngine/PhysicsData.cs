// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): the physics
// settings of a character.
using System;

namespace Custom.UFE
{
	[Serializable]
	public class PhysicsData
	{
		/// <summary>
		/// The distance at which the character's attacks reach the opponent; two fighters face
		/// each other at the sum of their reaches.
		/// </summary>
		public float AvgHitReach = 1f;

		/// <summary>
		/// Walking speed in units a second.
		/// </summary>
		public float moveForwardSpeed = 2f;
	}
}
