/*
 * Controls one challenge-bar star, made of a normal sprite, a highlight sprite shown with it, and
 * an animated sprite that is only toggled through SetActive.
 */
using UnityEngine;

public class ChallengeBarStar : MonoBehaviour 
{
	[SerializeField]
	private UISprite m_starHighLight;
	
	[SerializeField]
	private UISprite m_starNormal;

	[SerializeField]
	private UISprite m_animatedStar;
	
	/// <summary>
	/// Highlighted means both sprites are active together.
	/// </summary>
	public void HighLightStar()
	{
		m_starNormal.gameObject.SetActive (true);
		m_starHighLight.gameObject.SetActive (true);
	}
	
	public void NormalStar()
	{
		m_starNormal.gameObject.SetActive (true);
		m_starHighLight.gameObject.SetActive (false);
	}



	public void AlphaBothStar(float a_alphaFactor = 0)
	{
		// Both static sprites get the same color with the given alpha; the animated sprite is
		// untouched.
		Color l_alphaColor = new Color (255, 255, 255, a_alphaFactor);
		m_starNormal.color = l_alphaColor;
		m_starHighLight.color = l_alphaColor;
	}

	public void SetBothStarsAchieved()
	{
		m_starNormal.spriteName = m_starHighLight.spriteName;	
	}

	public void BringNormalStarFront()
	{
		m_starNormal.depth = m_starHighLight.depth + 1;
	}

	public bool SetActive
	{
		set{
			m_starHighLight.gameObject.SetActive (value);
			m_starNormal.gameObject.SetActive (value);
			m_animatedStar.gameObject.SetActive(value);
		}
	}
}
