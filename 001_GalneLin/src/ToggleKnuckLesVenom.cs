/*
 * The write-only SetActive property shows or hides the root object.
 */
using UnityEngine;
using GalneLin;

public class ToggleKnuckLesVenom : MonoBehaviour {

	[SerializeField] UILabel m_labVenomDrain;
	[SerializeField] UILabel m_labKnuckles;
	[SerializeField] private GameObject m_root;
	

	public bool SetActive
	{
		set
		{
			m_root.SetActive(value);
		}
	}
}
