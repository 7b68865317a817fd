// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): the fight
// camera on the "(Game)" object. Nothing is rendered, so there is no camera motion to reset.
using UnityEngine;

namespace Custom.UFE
{
	public class CameraScript : MonoBehaviour
	{
		/// <summary>
		/// Puts the camera back to its fight framing after a cinematic; the stand-in camera never
		/// leaves it.
		/// </summary>
		public void ResetCam()
		{
		}
	}
}
