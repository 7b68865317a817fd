/*
 * Drives a two-line message panel with an optional gesture counter and its animation tracks. Start
 * fills both lines from localization keys and clears the counter. Callers then overwrite the text
 * directly and trigger tracks 2 to 4 for the tick and gesture effects.
 */
using UnityEngine;

public class MessageWith2Label : MonoBehaviour {
	
	#region inspector variables
	[SerializeField]
	private UILabel m_label1 = null;
	[SerializeField]
	private UILabel m_label2 = null;
	[SerializeField]
	private UILabel m_GestureCountLabel = null;
	
	[SerializeField]
	private PlayAnimationSet m_Animation = null;
	
	#endregion
	
	#region private and protected variables
	[SerializeField]
	private string m_Message1 = string.Empty;
	[SerializeField]
	private string m_Message2 = string.Empty;

	#endregion
	
	#region public variables
	public PlayAnimationSet GetAnimation
	{
		get
		{
			return m_Animation;
		}
	}
	
	public string SetMessageLabel1
	{
		set
		{
			// Text set here is shown as given and is not looked up in localization the way the
			// Start values are.
			m_label1.text = value;
		}
	}

	public string SetMessageLabel2
	{
		set
		{
			m_label2.text = value;
		}
	}

	public string SetGestureCount
	{
		set
		{
			// The counter label is optional, so a missing label is ignored.
			if(m_GestureCountLabel != null)
			{
				m_GestureCountLabel.text = value;
			}
		}
	}
	#endregion
	
	#region private and protected methods	
	// Use this for initialization
	void Start () 
	{
		m_label1.text = I2.Loc.ScriptLocalization.Get(m_Message1);
		m_label2.text = I2.Loc.ScriptLocalization.Get(m_Message2);
		if(m_GestureCountLabel != null)
		{
			m_GestureCountLabel.text = string.Empty;
		}
		OnReset();
	}
	
	// Update is called once per frame
	void Update () 
	{	
		
	}

	public void OnReset()
	{
		m_Animation.OnReset();
	}
	public void PlayAnimation()
	{
		m_Animation.ISPlayStart = true;
	}

	public void PlayTick()
	{
		m_Animation.playForward(2, true);
	}

	public void PlayGesture()
	{
		m_Animation.playForward(3, true);
		m_Animation.playForward(4, true);
	}

	public bool GestureFinish
	{
		get
		{
			// Only track 3 is checked here, although PlayGesture also starts track 4.
			return m_Animation.ISAnimationFinish(3);
		}
	}
	#endregion
}
