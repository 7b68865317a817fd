/*
 * Fills a meter as the player swipes right, subscribing to player one's swipe callback while the
 * QTE runs. Each right swipe advances a timer along m_fillCurve, sets the fill from it and nudges
 * a position tween forward. Update turns the fill into m_qteResult and slides a swipe effect
 * toward the matching x. Once the fill reaches 1, the next right swipe ends the QTE. Pausing
 * clears m_isQTEStarted, so swipes and per-frame updates are ignored.
 */
using UnityEngine;

public class QTESingleSwipe : QTEbase 
{
	public		AnimationCurve		m_fillCurve;
	public 		GameObject			m_swipeObject;
	public		UISprite			m_fillSprite;
	private 	TweenPosition		m_tweenPos;
	private 	float				m_curveTimer;
	private		float				m_curveTimerInc = 0.02f;
	private 	float				m_posInc = 0.4f;
	private		bool				m_isQTEStarted;
	public 		GameObject			m_swipeEffect;

	/// <summary>
	/// Bounds for the swipe effect's local x: a fill of 0 maps to -152 and a fill of 1 to 93.
	/// </summary>
	private		float				m_minVal = -152f;
	private		float 				m_maxVal = 93f;
	private		Vector3				m_curVal;
	
	public override void Init (QTEManager _qteManager)
	{
		base.Init (_qteManager);
	}

	protected override void Start()
	{
		if(null != m_swipeObject)
		{
			m_tweenPos = m_swipeObject.GetComponent<TweenPosition>();
		}
		// m_swipeEffect must be assigned. Its starting position supplies the y and z that
		// TranslateSwipeEffect keeps.
		m_curVal = m_swipeEffect.transform.localPosition;
		base.Start();
	}

	protected override void Update ()
	{
		if(m_isQTEStarted)
		{
			CalculateResult();
			TranslateSwipeEffect();
		}

		base.Update ();
	}

	public override void StartQTE()
	{
		if(null != m_qteManager)
		{
			((RalletecInputControllerPlayer1)m_qteManager.LevelMgr.m_levelController.P1Controller.MyInputController).CallBackSwipe += OnSwipe;
		}
		
		m_isQTEStarted = true;
		base.StartQTE();
	}

	public override void StopQTE ()
	{
		base.StopQTE();
	}

	public override void PauseQTE ()
	{
		m_isQTEStarted = false;
		base.PauseQTE ();
	}

	public override void ResumeQTE ()
	{
		m_isQTEStarted = true;
		base.ResumeQTE ();
	}

	protected override void OnQTEDone ()
	{
		((RalletecInputControllerPlayer1)m_qteManager.LevelMgr.m_levelController.P1Controller.MyInputController).CallBackSwipe -= OnSwipe;
		
		m_isQTEStarted = false;
		
		CalculateResult();
		
		base.OnQTEDone ();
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
		m_fillSprite.fillAmount = 0f;
		m_curveTimer = 0;
		if(m_tweenPos != null)
		{
			// The tween target x restarts at 2 and grows by m_posInc on each Increment.
			m_tweenPos.to.x = 2.0f;
		}

		if(null != m_swipeEffect)
		{
			m_swipeEffect.transform.localPosition = new Vector3(m_minVal,m_swipeEffect.transform.localPosition.y,m_swipeEffect.transform.localPosition.z);
		}
		
		base.ResetQTE();
	}

	public void OnSwipe(DragGesture _gesture)
	{
		// Left, up and down swipes are ignored.
		if(m_isQTEStarted == false)	return;

		if(_gesture.Direction == FingerGestures.SwipeDirection.Right)
		{
			if(m_fillSprite.fillAmount < 1.0f)
			{
				Increment();
			}else
			{
				m_isTimerRunning = false;
				OnQTEDone();
			}
		}
	}
	
	private void Increment()
	{
		// The curve is sampled before the timer moves, so the first swipe reads the curve at 0 and
		// the third at 0.04.
		float value = m_fillCurve.Evaluate(m_curveTimer);
		
		m_curveTimer += m_curveTimerInc;
		
		if(m_fillSprite.fillAmount < 1.0f)
		{
			m_fillSprite.fillAmount = value;
		}

		m_tweenPos.to.x += m_posInc;
		
		m_tweenPos.PlayForward();
	}

	private void Decrement()
	{
		float value = m_fillCurve.Evaluate(m_curveTimer);
		
		m_curveTimer -= m_curveTimerInc;
		
		if(m_fillSprite.fillAmount > 0.0f)
		{
			m_fillSprite.fillAmount = value;
		}

		m_tweenPos.to.x -= m_posInc;
	}

	private void CalculateResult()
	{
		// Example: fill 0.5 with max 100 and min 20 gives 20 plus 40, 60.
		m_qteResult = (int)(m_minValueOfQTE + m_fillSprite.fillAmount * (m_maxValueOfQTE - m_minValueOfQTE));
	}
	private void TranslateSwipeEffect()
	{
		// With a fill of 0.5 the target x is -152 + 245 * 0.5 = -29.5. The Lerp factor of ten
		// times the frame time eases the effect toward it over several frames.
		m_curVal.x = m_minVal + (m_maxVal - m_minVal) * (m_fillSprite.fillAmount);
		m_swipeEffect.transform.localPosition = Vector3.Lerp(m_swipeEffect.transform.localPosition,m_curVal, Time.deltaTime * 10.0f);
	}
}
