// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): a
// character's physics. The stand-in simulates no forces (no knock-back, gravity or pushing), so
// there is nothing to clear.
using UnityEngine;

namespace Custom.UFE
{
	public class PhysicsScript : MonoBehaviour
	{
		/// <summary>
		/// Clears the horizontal and vertical forces acting on the character.
		/// </summary>
		public void ResetForces(bool resetX, bool resetY)
		{
		}
	}
}
