/*
 * Swaps a sprite's and a label's color between an enabled and a disabled color; either target may
 * be missing and is then skipped.
 */
using UnityEngine;

public class EnableDisableSprites : MonoBehaviour {

	public Color m_enableState;
	public Color m_disableState;
	public UISprite m_spriteToColor;
	public UILabel m_label;

	/// <summary>
	/// When both a sprite and a label exist, the label's color wins as m_enableState;
	/// m_disableState must be set by hand.
	/// </summary>
	void Reset () {
		m_spriteToColor = gameObject.GetComponent<UISprite>();
		if (null != m_spriteToColor) {
			m_enableState = m_spriteToColor.color;
		}

		m_label = gameObject.GetComponent<UILabel>();
		if (null != m_label) {
			m_enableState = m_label.color;
		}
	}
	
	public void ToggleState( bool _state )
	{
		if( null != m_spriteToColor )
			ToggleSprite( _state );
		if( null != m_label )
			Togglelabel( _state );
	}
	
	private void ToggleSprite( bool _state )
	{
		if( _state )
		{
			m_spriteToColor.color = m_enableState;
		}
		else{
			m_spriteToColor.color = m_disableState;
		}
	}
	
	private void Togglelabel( bool _state )
	{
		if( _state )
		{
			m_label.color = m_enableState;
		}
		else{
			m_label.color = m_disableState;
		}
	}
}
