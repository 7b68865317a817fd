using UnityEngine;

/// <summary>
/// Result-screen animation used in place of the screen's own one during the result tutorial.
/// ResultScreenController resets it when the screen opens, counts its rewards up once its first
/// animation has finished and waits for the whole set before the buttons answer.
/// </summary>
public class Result_Phase1 : MonoBehaviour
{
	[SerializeField]
	private PlayAnimationSet m_Animation;

	public PlayAnimationSet GetAnimation
	{
		get { return m_Animation; }
	}

	/// <summary>
	/// Shows the object and plays its animation set from the start.
	/// </summary>
	public void OnReset()
	{
		gameObject.SetActive(true);
		m_Animation.OnReset();
		m_Animation.ISPlayStart = true;
	}
}
