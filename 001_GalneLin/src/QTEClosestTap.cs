/*
 * Turns a press into a score based on where a tweened thumb sits on a slider. Start hooks the
 * button collider's press to OnQTEStop, and Update recomputes m_qteResult every frame from the
 * thumb's y position. The first press stops the timer, freezes the tween and disables the button
 * in ShowResult, then OnQTEDone runs 0.1 seconds later through Invoke. ResetQTE puts the thumb
 * back at the tween's start and re-enables the button.
 */
using UnityEngine;

public class QTEClosestTap : QTEbase
{
	public			UISprite		m_sliderBG;
	public			GameObject		m_thumb;

	public			AnimationsCustom m_resultTween;
	public			UIPlayTween		m_playFinalAnim;
	public			TweenPosition	m_tweenPos;
	public 			bool			m_isQTEInProgress;
	public			BoxCollider		m_buttonCollider;
	
	protected override void Start()
	{
		if(null != m_thumb)
		{
			m_tweenPos = m_thumb.GetComponent<TweenPosition>();
		}

		if(null != m_buttonCollider)
		{
			UIEventListener.Get(m_buttonCollider.gameObject).onPress += OnQTEStop;
		}

		base.Start();
	}
	
	protected override void Update()
	{
		CalculateResult();
		
		base.Update();
	}
	
	public override void StartQTE()
	{
		m_isQTEInProgress = true;
		
		m_tweenPos.enabled = true;
		
		base.StartQTE();
	}

	public override void StopQTE ()
	{
		Debug.Log("DONOT REMOVE THIS");
		// Once the timer flag is cleared, further presses do nothing.
		if(!m_isTimerRunning)	return;

		m_isTimerRunning = false;

		ShowResult();
		
		base.StopQTE();
	}

	public override void PauseQTE ()
	{
		base.PauseQTE ();
		
		m_tweenPos.enabled = false;
	}

	public override void ResumeQTE ()
	{
		base.ResumeQTE ();
		
		m_tweenPos.enabled = true;
	}

	protected override void OnQTEDone ()
	{
		// If the timer flag is still set here, the press path was not taken, so the result falls
		// back to the minimum.
		if(m_isTimerRunning == true)
		{
			m_qteResult = m_minValueOfQTE;
		}else{
		
			CalculateResult();
		}
		base.OnQTEDone ();

	}

	protected override void ShowResult ()
	{
		m_isQTEInProgress = false;
		
		if(null != m_buttonCollider && m_buttonCollider.gameObject.activeInHierarchy)
		{
			m_buttonCollider.enabled = false;
		}

		if(m_tweenPos != null)
		{
			m_tweenPos.enabled = false;
		}

		Invoke("OnQTEDone",0.1f);
		
		base.ShowResult ();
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
		if(m_tweenPos != null)
		{
			m_tweenPos.enabled = false;
		}

		if(null != m_thumb && null != m_tweenPos)
		{
			m_thumb.transform.localPosition = m_tweenPos.from;
		}
		
		if(null != m_playFinalAnim)
		{
			m_playFinalAnim.resetOnPlay = true;
		}
		
		if(null != m_buttonCollider)
		{
			m_buttonCollider.enabled = true;
		}

		base.ResetQTE ();
	}
	
	public void ResultDisplayed()
	{
		OnQTEDone();
	}
	
	private void CalculateResult ()
	{
		m_qteResult = (int)(GetPercentageFromSlider() * 100) + m_minValueOfQTE;
	}
	
	private float GetPercentageFromSlider()
	{
		// Gives the fraction of the tween's target y still left. With to.y 200 and the thumb at y
		// -50 it gives (200 - 50) / 200 = 0.75, and CalculateResult adds 75 to m_minValueOfQTE.
		// Because the absolute y is used, the sign of the position is ignored.
		float dist = (m_tweenPos.to.y - Mathf.Abs(m_thumb.transform.localPosition.y))/m_tweenPos.to.y;
		
		return dist;
	}

	public void OnQTEStop(GameObject _button, bool _isPressed)
	{
		StopQTE();
	}
}
