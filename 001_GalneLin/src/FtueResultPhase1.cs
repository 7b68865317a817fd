/*
 * Shows a localized character message 2.5 seconds after the wrangler level-up. The phase ends when
 * the player taps the collider box, or presses Escape while a dialog is up. Closing the message
 * triggers the popup's SkipAction, and EndPhase follows 0.3 seconds later, hiding the collider
 * box.
 */
using UnityEngine;

public class FtueResultPhase1 : FtuePhaseBase
{
	#region DECLARATION
	[SerializeField]
	private string m_ftueMessage = string.Empty;
	//for show message
	[SerializeField]
	private FtueResult m_manager;

	[SerializeField]
	private FTUEMessage m_displayMessage;

	[SerializeField]
	private GameObject m_colliderBox;

	[SerializeField]
	private GameObject m_BG;
	private bool m_isButtonEnable;

	#endregion

	protected override void Start ()
	{
		m_BG.SetActive (false);
		m_displayMessage.OnReset ();
		base.Start ();
	}
	
	protected override void Update ()
	{
		if(Input.GetKeyUp(KeyCode.Escape) && GalneLin.GameManager.Instance.ISDialogPop)
		{
			MessageClose(null);
		}
		// Once animation 1 has finished, animation 3 is played forward a single time; the flag
		// stops it from restarting every frame.
		if(!m_isButtonEnable && m_displayMessage.GetAnimation.ISAnimationFinish(1))
		{
			m_displayMessage.GetAnimation.playForward(3, true);
			m_isButtonEnable = true;
		}
		base.Update ();
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	protected override void OnEnable()
	{
		// Subscribed on enable and removed on disable, so a hidden phase does not react to taps.
		UIEventListener.Get(m_colliderBox).onClick += MessageClose;
		base.OnEnable();
	}
	
	protected override void OnDisable()
	{
		UIEventListener.Get(m_colliderBox).onClick -= MessageClose;
		base.OnDisable();
	}
	
	#region PUBLIC_METHODS
	public override void OnLeave()
	{
		base.OnLeave();
	}

	public override void OnResetDefault()
	{
		base.OnResetDefault();
	}
	
	public override void RegisterDel (MyDelegates.DelegateVoid a_onEnd)
	{
		m_onEnd = a_onEnd;
	}
	
	public override void SetThisPhase()
	{
		base.SetThisPhase();
	}
	
	public override void OnTap ()
	{
		base.OnTap ();
	}	
	
	protected override void EndPhase()
	{
		m_colliderBox.SetActive(false);
		base.EndPhase();
	}

	public void OnLevelUp()
	{
		Invoke("OnShowMessage",2.5f);
	}

	private void OnShowMessage()
	{
		m_BG.SetActive (true);
		m_displayMessage.SetMessage = I2.Loc.ScriptLocalization.Get(m_ftueMessage);
		m_displayMessage.SetCharacter = "npc1_Lucrezia";
		m_displayMessage.ShowMessage ();
	}

	private void MessageClose(GameObject _obj)
	{
		// Taps do nothing until FtueResult has stored the popup. EndPhase is invoked by name, so
		// renaming it would stop the delayed end.
		if (m_manager.GetPopup != null) 
		{
			m_displayMessage.OnClose ();
			if(m_manager.GetPopup.SkipAction != null)
			{
				m_manager.GetPopup.SkipAction(true);
			}
			Invoke ("EndPhase",0.3f);
		}
	}
	#endregion
}
