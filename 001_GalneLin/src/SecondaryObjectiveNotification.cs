using UnityEngine;

/// <summary>
/// The banner that tells the player a challenge of the fight is done, on the UI's
/// "ChallengeCompletionNotification" object. The level shows one queued challenge at a time, when
/// none is showing.
/// </summary>
public class SecondaryObjectiveNotification : MonoBehaviour
{
	#region INSPECTOR_VARS
	/// <summary>
	/// The banner shown; a child, so this object stays findable.
	/// </summary>
	[SerializeField]
	private GameObject m_banner;

	[SerializeField]
	private UILabel m_label;

	[SerializeField]
	private UIPlayTween m_playTween;

	/// <summary>
	/// Seconds of real time the banner stays up.
	/// </summary>
	[SerializeField]
	private float m_displayTime = 2.0f;
	#endregion INSPECTOR_VARS

	#region MY_VARS
	private float m_timer;
	private bool m_isNotificationActive;
	#endregion MY_VARS

	#region DATA_ACCESSORS
	public bool IsNotificationActive
	{
		get { return m_isNotificationActive; }
	}
	#endregion DATA_ACCESSORS

	#region UNITY_METHODS
	void Update()
	{
		if (m_isNotificationActive)
		{
			m_timer -= Time.unscaledDeltaTime;
			if (m_timer <= 0.0f)
			{
				m_isNotificationActive = false;
				if (null != m_banner)
				{
					m_banner.SetActive(false);
				}
			}
		}
	}
	#endregion UNITY_METHODS

	#region PUBLIC_METHODS
	/// <summary>
	/// Shows the challenge's text (a localisation key).
	/// </summary>
	public void ShowChallengeNotification(string a_textKey)
	{
		if (null != m_banner)
		{
			m_banner.SetActive(true);
		}
		if (null != m_label)
		{
			m_label.text = I2.Loc.ScriptLocalization.Get(a_textKey);
		}
		if (null != m_playTween)
		{
			m_playTween.Play(true);
		}
		m_timer = m_displayTime;
		m_isNotificationActive = true;
	}
	#endregion PUBLIC_METHODS
}
