/*
 * First sunshine tutorial step. After a delay it shows the NPC message. Once message track 1
 * finishes, it enables the tap area and plays track 3 once. Tapping the button ends the phase and
 * drops the click handler.
 */
using UnityEngine;

public class SunshinePhase1 : FtuePhaseBase
{
	[SerializeField]
	private FtueSunshineManager m_sunshineMgr = null;

	[SerializeField]
	private SunshineAnimation m_sunShineController = null;

	[SerializeField]
	private BoxCollider m_collider = null;

	[SerializeField]
	private GameObject m_button = null;

	private bool m_isButtonEnable = false;

	[SerializeField]
	private float StartTime = 1f;
	protected override void Start()
	{
		// The handler is added here and removed in onTap, so the phase reacts to a single tap.
		UIEventListener.Get(m_button).onClick += onTap;
		m_collider.enabled = false;
		// Invoke looks up ShowMessage by name, so the method must keep that name. StartTime is in
		// seconds.
		Invoke("ShowMessage", StartTime);
	}

	protected override void Update()
	{
		if(!m_collider.enabled && m_sunshineMgr.GetMessageNpc.GetAnimation.ISAnimationFinish(1))
		{
			m_collider.enabled = true;
		}

		// m_isButtonEnable makes track 3 start only on the first frame that track 1 reports
		// finished.
		if(!m_isButtonEnable && m_sunshineMgr.GetMessageNpc.GetAnimation.ISAnimationFinish(1))
		{
			m_sunshineMgr.GetMessageNpc.GetAnimation.playForward(3, true);
			m_isButtonEnable = true;
		}

	}

	protected override void EndPhase()
	{
		base.EndPhase();

	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	public override void OnLeave()
	{
		base.OnLeave();
	}

	public override void OnResetDefault()
	{
		base.OnResetDefault();
	}

	public override void SetThisPhase()
	{
		base.SetThisPhase();
	}
	public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
	{
		// Stores the end callback in the inherited field without calling the base method.
		m_onEnd = a_onEnd;
	}
	void ShowMessage()
	{
		m_sunshineMgr.GetMessageNpc.SetMessage = I2.Loc.ScriptLocalization.Get("SUNSHINE_FTUE01");
		m_sunshineMgr.GetMessageNpc.SetCharacter = "npc1_Lucrezia";
		m_sunshineMgr.GetMessageNpc.ShowMessage();
	}

	void onTap(GameObject _obj)
	{
		Debug.Log("TAP");
		EndPhase();
		UIEventListener.Get(m_button).onClick -= onTap;
	}
}
