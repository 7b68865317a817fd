using UnityEngine;

/// <summary>
/// Double-tap block challenge: the result is the share of the opponent's special that lands,
/// m_minDamage for a double tap before time runs out and the full 100 for a timeout.
/// </summary>
public class QTEDoubleTap : QTEbase 
{
	public 							UISprite 		m_tapImage;
	public							UILabel			m_label;
	public							bool			m_isQTEStarted;
	public							TweenFill		m_tapImage1;
	public							TweenFill		m_tapImage2;
	
	public							int				m_minDamage;
	
	protected override void Start()
	{
		base.Start ();
	}

	protected override void Update()
	{
		base.Update();
	}
	
	public override void StartQTE()
	{
		m_isQTEStarted = true;
		
		if(null != m_qteManager)
		{
			((RalletecInputControllerPlayer1)m_qteManager.LevelMgr.m_levelController.P1Controller.MyInputController).CallBackDoupletap += OnDoupleTap;
		}
		
		// Both fill images run for the whole challenge time so they empty together as it ends.
		m_tapImage1.m_duration = (m_maxQTETime);
		m_tapImage2.m_duration = m_tapImage1.m_duration;
		
		m_tapImage1.Play();
		m_tapImage2.Play();
		
		base.StartQTE();
	}

	public override void StopQTE ()
	{
		m_isQTEStarted = false;
		base.StopQTE();
	}

	public override void PauseQTE ()
	{
		base.PauseQTE ();
		
		m_tapImage1.Stop();
		m_tapImage2.Stop();
	}

	public override void ResumeQTE ()
	{
		base.ResumeQTE ();
		m_tapImage1.Play();
		m_tapImage2.Play();
	}

	protected override void OnQTEDone()
	{
		if(null != m_qteManager)
		{
			((RalletecInputControllerPlayer1)m_qteManager.LevelMgr.m_levelController.P1Controller.MyInputController).CallBackDoupletap -= OnDoupleTap;
		}
		
		// Still started means the time ran out before a tap; the result is only set when someone
		// listens.
		if(m_isQTEStarted)
		{
			if(m_callBackOnDone != null)
			{
				m_qteResult = 100;
			}
		}
		else
		{
			if(m_callBackOnDone != null)
			{
				m_qteResult = m_minDamage;
			}
		}

		m_isQTEStarted = false;
		
		base.OnQTEDone();
	}
	
	public override int QTEResult
	{
		get
		{
			return base.QTEResult;
		}
	}
	
	public override void ResetQTE ()
	{
		m_isQTEStarted = false;
		
		m_tapImage1.Reset();
		m_tapImage2.Reset();
		
		base.ResetQTE ();
	}
	
	public void OnDoupleTap(LongPressGesture _gesture)
	{
		m_qteManager.LevelMgr.m_levelController.P1Controller.MyControlScript.InGameEvtMgr.MonitorMySpecialBlocked();
		// Clearing the flag before OnQTEDone selects the m_minDamage branch.
		m_isQTEStarted = false;
		OnQTEDone();
	}
}
