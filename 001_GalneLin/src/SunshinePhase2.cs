/*
 * Last sunshine tutorial step, which shows the NPC message the same way as the first step. A tap
 * closes the message, marks the sunshine tutorial done in the game manager and in the saved
 * tutorial data, and ends the phase. It then raises the sunshine controller's done callback.
 */
using UnityEngine;

public class SunshinePhase2 : FtuePhaseBase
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
		UIEventListener.Get(m_button).onClick += onTap;
		m_collider.enabled = false;
		Invoke("ShowMessage", StartTime);
	}
	
	protected override void Update()
	{
		// Both flags switch on once, on the first frame that message track 1 reports finished.
		// Track 3 is not restarted afterward.
		if(!m_collider.enabled && m_sunshineMgr.GetMessageNpc.GetAnimation.ISAnimationFinish(1))
		{
			m_collider.enabled = true;
		}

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
		m_onEnd = a_onEnd;
	}
	void ShowMessage()
	{
		m_sunshineMgr.GetMessageNpc.SetMessage = I2.Loc.ScriptLocalization.Get("SUNSHINE_FTUE01");
		m_sunshineMgr.GetMessageNpc.SetCharacter = "npc1_Lucrezia";
		m_sunshineMgr.GetMessageNpc.ShowMessage();
	}

	void finishSunshine()
	{
		m_sunshineMgr.GetMessageNpc.OnClose();
		// The flag is cleared both in the running game manager and in the stored tutorial data.
		GalneLin.GameManager.Instance.ISSunshineFTUE = false;
		GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetSunshineFtue = false;
		EndPhase();
	}

	void onTap(GameObject _obj)
	{
		Debug.Log("--------TAP----------");
		finishSunshine();
		// The callback is optional and runs only after the phase has ended.
		if(m_sunShineController.OnSunshineDone != null)
		{
			m_sunShineController.OnSunshineDone();
		}
		// Unsubscribing last keeps this handler from firing on later taps.
		UIEventListener.Get(m_button).onClick -= onTap;
	}
}
