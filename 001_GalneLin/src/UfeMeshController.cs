using UnityEngine;

/// <summary>
/// On a fighter's character model: the parts of the mesh the game switches on and off, i.e. the
/// weapon the zombie holds (null when it holds none).
/// </summary>
public class UfeMeshController : MonoBehaviour
{
	/// <summary>
	/// The held weapon's object, under the character model; set where the model is put together.
	/// </summary>
	public GameObject m_weapon;

	public GameObject Weapon
	{
		get { return m_weapon; }
	}
}
