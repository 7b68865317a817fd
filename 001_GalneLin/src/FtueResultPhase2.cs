using UnityEngine;

/// <summary>
/// Result-screen phase that follows the wrangler level-up popup: once the popup has closed it
/// shows a character message. A tap on the collider box (or Escape while the message is up)
/// closes the message, brings back the screen objects the result tutorial hid and ends the phase.
/// </summary>
public class FtueResultPhase2 : FtuePhaseBase
{
	#region DECLARATION
	[SerializeField]
	private string m_ftueMessage = string.Empty;

	[SerializeField]
	private FtueResult m_manager;

	[SerializeField]
	private FTUEMessage m_displayMessage;

	[SerializeField]
	private GameObject m_colliderBox;

	[SerializeField]
	private GameObject m_BG;

	private bool m_isMessageShown;
	#endregion

	protected override void Update()
	{
		if (m_isMessageShown && Input.GetKeyUp(KeyCode.Escape) && GalneLin.GameManager.Instance.ISDialogPop)
		{
			MessageClose(null);
		}
		base.Update();
	}

	/// <summary>
	/// The phase can be shown before the popup closes, so its background stays hidden until
	/// OnWranglerClose.
	/// </summary>
	protected override void OnEnable()
	{
		if (!m_isMessageShown)
		{
			m_BG.SetActive(false);
		}
		UIEventListener.Get(m_colliderBox).onClick += MessageClose;
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		UIEventListener.Get(m_colliderBox).onClick -= MessageClose;
		base.OnDisable();
	}

	#region PUBLIC_METHODS
	public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
	{
		m_onEnd = a_onEnd;
	}

	protected override void EndPhase()
	{
		m_colliderBox.SetActive(false);
		base.EndPhase();
	}

	/// <summary>
	/// Called by FtueResult when the level-up popup has closed.
	/// </summary>
	public void OnWranglerClose()
	{
		m_BG.SetActive(true);
		m_colliderBox.SetActive(true);
		m_displayMessage.OnReset();
		m_displayMessage.SetMessage = I2.Loc.ScriptLocalization.Get(m_ftueMessage);
		m_displayMessage.SetCharacter = "npc1_Lucrezia";
		m_displayMessage.ShowMessage();
		m_isMessageShown = true;
	}
	#endregion

	#region PRIVATE_METHODS
	/// <summary>
	/// Taps before the message is up are ignored; afterwards the phase ends 0.3 s after the tap,
	/// once the message has started closing.
	/// </summary>
	private void MessageClose(GameObject _obj)
	{
		if (!m_isMessageShown)
		{
			return;
		}

		m_isMessageShown = false;
		m_displayMessage.OnClose();
		m_BG.SetActive(false);
		m_manager.OnObjectEnabel(true);
		Invoke("EndPhase", 0.3f);
	}
	#endregion
}
