using UnityEngine;

/// <summary>
/// In-game tutorial step that teaches the third special move. The player's gauge fills again and
/// every input is on. When the HUD reports the third special ready, a character message explains
/// it; once the button's ready animation has played, a pointer shows the button. The move's start
/// takes message and pointer away, and its end closes the phase.
/// </summary>
public class SpecialAttackFtue : FtuePhaseBase
{
	#region INSPECTOR_VARS
	[SerializeField]
	private InGameFtueManager m_inGameFtue = null;

	[SerializeField]
	private FTUEMessage m_displayMessage = null;

	[SerializeField]
	private string m_ftueMessage = null;

	/// <summary>
	/// Pointer placed over the third special button.
	/// </summary>
	[SerializeField]
	private CallToAction m_callToAction = null;

	/// <summary>
	/// Seconds between the end of the move and the end of the phase.
	/// </summary>
	[SerializeField]
	private float m_endDelay = 1f;
	#endregion

	#region MEMBER_VARS
	private bool m_isPointerShown = false;

	private bool m_isSpStarted = false;
	#endregion

	protected override void Start()
	{
		m_displayMessage.OnReset();
		CallToActionIsEnabled(false);
		m_inGameFtue.LvlController.P1Controller.GaugeMgr.ShouldCalculate = true;
		m_inGameFtue.LvlController.P1Controller.MyInputController.EnableDisableAllInputs(true);
		base.Start();
	}

	/// <summary>
	/// The HUD callbacks are held only while the phase is shown.
	/// </summary>
	protected override void OnEnable()
	{
		m_inGameFtue.PlayerHud.OnSpMessage += OnSpMessage;
		m_inGameFtue.PlayerHud.OnSp3Fill += OnSp3Fill;
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		m_inGameFtue.PlayerHud.OnSpMessage -= OnSpMessage;
		m_inGameFtue.PlayerHud.OnSp3Fill -= OnSp3Fill;
		base.OnDisable();
	}

	public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
	{
		m_onEnd = a_onEnd;
	}

	/// <summary>
	/// Called by InGameFtueManager when the player's third special move starts.
	/// </summary>
	public void OnSp3Start()
	{
		m_isSpStarted = true;
		// The special may knock the opponent out: its health counts from here on.
		m_inGameFtue.LvlController.P2Controller.HealthMgr.ShouldCalculate = true;
		m_displayMessage.OnClose();
		CallToActionIsEnabled(false);
	}

	/// <summary>
	/// Called by InGameFtueManager when the player's third special move has finished.
	/// </summary>
	public void OnSp3End()
	{
		// Invoked by name, so renaming EndPhase breaks this call without a compile error.
		Invoke("EndPhase", m_endDelay);
	}

	/// <summary>
	/// The third special button has just become ready.
	/// </summary>
	private void OnSpMessage()
	{
		if (m_isSpStarted)
		{
			return;
		}
		m_displayMessage.SetMessage = I2.Loc.ScriptLocalization.Get(m_ftueMessage);
		m_displayMessage.SetCharacter = "npc1_Lucrezia";
		m_displayMessage.ShowMessage();
	}

	/// <summary>
	/// Reported every frame while the button is ready and its animation has played; the pointer
	/// is shown on the first report only.
	/// </summary>
	private void OnSp3Fill()
	{
		if (m_isSpStarted || m_isPointerShown)
		{
			return;
		}
		m_isPointerShown = true;
		CallToActionIsEnabled(true);
	}

	private void CallToActionIsEnabled(bool _flag)
	{
		if (m_callToAction != null)
		{
			m_callToAction.gameObject.SetActive(_flag);
			m_callToAction.StartCallToAction = _flag;
		}
	}
}
