/*
 * Plays a set of color tweens. After StartTweenForward or StartTweenReverse, Update calls every
 * tween's PlayForward or PlayReverse each frame until OnAnimDone clears the flag. SetToActive and
 * SetToInActive snap sprites to the tweens' from or to colors.
 */
using UnityEngine;

public class AnimateColors : MonoBehaviour
{
	public UITweener[] m_colorObjects;
	private bool m_startAnim = false;
	private bool m_isForward = true;
	public UIWidget[] m_objectSprites;

	private void OnEnable()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if(!m_startAnim)
			return;

		for (int i = 0; i < m_colorObjects.Length; i++)
		{
			if(m_isForward)
			{
				m_colorObjects[i].PlayForward();
			}
			else
			{
				m_colorObjects[i].PlayReverse();
			}
		}
	}

	public void StartTweenForward()
	{
		m_startAnim = true;
		m_isForward = true;
	}

	public void StartTweenReverse()
	{
		m_startAnim = true;
		m_isForward = false;
	}

	public void OnAnimDone()
	{
		m_startAnim = false;
	}

	public void SetToActive()
	{
		for (int i = 0; i < m_colorObjects.Length; i++)
		{
			// The sprite array is indexed by the tween loop, so it needs at least as many entries,
			// and each tween must be a TweenColor for the cast.
			if(m_objectSprites[i] != null)
				m_objectSprites[i].color = ((TweenColor)m_colorObjects[i]).from;
		}
	}

	public void SetToInActive()
	{
		for (int i = 0; i < m_colorObjects.Length; i++)
		{
			if(m_objectSprites[i] != null)
				m_objectSprites[i].color = ((TweenColor)m_colorObjects[i]).to;
		}
	}
}
