/*
 * Pulses the energy slots that cannot be afforded, using scale and color tweens over an index
 * range. The range is stored so StopAnimation can reset the same slots later.
 */
using UnityEngine;

public class PrefightBattleUsestructure : BattleUseStructure
{
    [SerializeField] TweenScale[] m_tweenScale;
	[SerializeField] TweenColor[] m_tweenColor;

	private int m_startIndex;
	private int m_endIndex;

	/// <summary>
	/// a_to is exclusive: from 2 to 5 touches slots 2, 3 and 4. The indices must be valid in both
	/// arrays. Passing false resets and disables the tweens instead of playing them.
	/// </summary>
	public void PlayInsufficientEnergyAnimation(int a_from,int a_to,bool a_isToPlayAnim=true)
	{
		m_startIndex = a_from;
		m_endIndex = a_to;

		for(int i=a_from;i<a_to;i++)
		{
			if(a_isToPlayAnim)
			{
				m_tweenScale[i].PlayForward();
				m_tweenColor[i].PlayForward();
			}
			else
			{
				m_tweenScale[i].ResetToBeginning();
				m_tweenScale[i].enabled = false;
				m_tweenColor[i].ResetToBeginning();
				m_tweenColor[i].enabled = false;
			}
		}
	}

	/// <summary>
	/// Uses the range stored by the last PlayInsufficientEnergyAnimation call.
	/// </summary>
	public void StopAnimation()
	{
		for(int i= m_startIndex; i < m_endIndex; i++)
		{
			m_tweenScale[i].gameObject.SetActive (false);
			m_tweenScale[i].ResetToBeginning();
			m_tweenScale[i].enabled = false;
			m_tweenColor[i].ResetToBeginning();
			m_tweenColor[i].enabled = false;
			m_tweenScale[i].gameObject.SetActive (true);
		}
	}
}
