/*
 * Runs the sunshine tutorial as a sequence of phases and hands out its NPC message box, which
 * SunshinePhase1 and SunshinePhase2 fill and show. On start it resets the phases and the message,
 * then begins the current phase. Each phase end moves to the next phase and starts it.
 */
using UnityEngine;

public class FtueSunshineManager : FtueManagerBase 
{

	#region private and protected variables
	[SerializeField]
	private FTUEMessage m_messageNpc = null;
	[SerializeField]
	private GameObject m_Achivement = null;
	[SerializeField]
	private GameObject m_profile = null;
	#endregion

	#region public variables

	public FTUEMessage GetMessageNpc
	{
		get
		{
			return m_messageNpc;
		}
	}

	protected override void Start()
	{
		// The manager and the message are reset before the first phase starts, so the sequence
		// begins from a known state.
		OnReset();
		m_messageNpc.OnReset();
		SetPhaseToCurrent();
	}

	protected override void Update()
	{

	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void OnReset()
	{
		base.OnReset();
	}
	public override void NextPhase()
	{
		base.NextPhase();
	}
	public override void OnCurrentPhaseEnd()
	{
		NextPhase();
		SetPhaseToCurrent();
	}

	public override void SetPhaseToCurrent()
	{
		base.SetPhaseToCurrent();
	}

	public override void MyActionMoveCompleted(Custom.UFE.eAnimationMovesState _AnimState)
	{

	}

	public override void MyAnimationStarted(Custom.UFE.eAnimationMovesState _AnimState)
	{

	}

	/// <summary>
	/// Both components are optional. The collider follows the flag, and the tint shows as disabled
	/// when the flag is false.
	/// </summary>
	void HudTab(GameObject _obj, bool _flag)
	{
		BoxCollider _coll = _obj.GetComponent<BoxCollider>();
		if(_coll != null)
		{
			_coll.enabled = _flag;
		}
		HudTabButton _btn = _obj.GetComponent<HudTabButton>();
		if(_btn != null)
		{
			_btn.SetDisableColor(!_flag);
		}
	}

	#endregion
}
