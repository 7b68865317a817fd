/*
 * Runs the RIP sequence of directional swipes and reports a finishing move instead of a score.
 * Init and ResetQTE fill a stack with three distinct random prompts from m_swipeArray, and the top
 * one is shown. Each matching swipe from player one's input pops the top prompt and shows the
 * next. The QTE ends when the stack empties or OnSwipeTimerOver fires, and OnQTEDone maps the
 * number of prompts left to a move. While the RIP tutorial flag is set, base.StartQTE is not
 * called, timer events are ignored and prompt durations are raised to 7.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GalneLin;

public class QTESwipe : QTEbase
{
	public enum SwipeDirection
	{
		NONE = -1,
		LEFT = 0,
		RIGHT,
		UP,
		DOWN
	}
	
	public 		UITweener[]					m_swipeArray;
	/// <summary>
	/// The top of the stack is the prompt currently on screen.
	/// </summary>
	private 	Stack<UITweener> 			m_activeSwipes; //contains the swipes currently active...only one at a time
	public 		float						m_firstSwipeDuration	  = 1.0f;
	public 		float						m_restSwipeDuration	  	  = 0.5f;
	private		int							m_maxActiveSwipes 		  = 3;
	private		UITweener					m_currActiveSwipe;
	private 	RalletecInputControllerPlayer1 m_inputController;

	public override void Init (QTEManager _qteManager)
	{
		m_activeSwipes = new 	Stack<UITweener> ();
	
		PopulateActiveSwipeList();

		base.Init (_qteManager);
	}

	protected override void Start()
	{
		
		base.Start();
	}

	/// <summary>
	/// Left empty and does not call base.Update, so the base per-frame logic does not run for this
	/// QTE.
	/// </summary>
	protected override void Update ()
	{

	}
	
	public override void StartQTE()
	{
		m_currActiveSwipe = m_activeSwipes.Peek();
		if(null != m_qteManager)
		{
			((RalletecInputControllerPlayer1)m_qteManager.LevelMgr.m_levelController.P1Controller.MyInputController).CallBackSwipe += OnSwipeDone;
		}
		
		m_currActiveSwipe.gameObject.SetActive(true);
		
		// Total time for one first-length and two rest-length prompts: 1.0 + 2 * 0.5 = 2.0 with
		// the default values.
		m_maxQTETime = m_firstSwipeDuration + 2*(m_restSwipeDuration);
		
		if(		GameManager.Instance.ISRipOffFTUE == false)
		{
			base.StartQTE();
		}
	}

	public override void StopQTE ()
	{
		base.StopQTE();
	}

	public override void PauseQTE ()
	{
		TweenScale tweener = m_currActiveSwipe.GetComponent<TweenScale>();
		if(null != tweener)
		{
			tweener.enabled = false;
		}
		base.PauseQTE ();
	}

	public override void ResumeQTE ()
	{
		TweenScale scale = m_currActiveSwipe.GetComponent<TweenScale>();
		if(null != scale)
		{
			scale.enabled = true;
		}
		base.ResumeQTE ();
	}

	protected override void OnQTEDone ()
	{
		// Returns before anything else when no finishing-move listener is registered.
		if(null == m_callBackOnFinMove)	return;

		eFinishingMoves move = eFinishingMoves.NONE;
		// Three or two prompts left give KNOCKDOWN1, one gives KNOCKDOWN2 and none gives RIP.
		if(m_activeSwipes.Count >= m_maxActiveSwipes)
		{
			move = eFinishingMoves.KNOCKDOWN1;
		}
		else if(m_activeSwipes.Count == m_maxActiveSwipes - 1)
		{
			move = eFinishingMoves.KNOCKDOWN1;
		}
		else if(m_activeSwipes.Count == m_maxActiveSwipes - 2)
		{
			move = eFinishingMoves.KNOCKDOWN2;
		}
		else if(m_activeSwipes.Count == 0)
		{
			move = eFinishingMoves.RIP;
		}
		
		m_callBackOnFinMove(move);
		
		((RalletecInputControllerPlayer1)m_qteManager.LevelMgr.m_levelController.P1Controller.MyInputController).CallBackSwipe -= OnSwipeDone;

		base.OnQTEDone ();
	}

	public override void ResetQTE ()
	{
		if(null != m_activeSwipes)
		{
			m_activeSwipes.Clear();
		}
		
		PopulateActiveSwipeList();
		
		base.ResetQTE();
	}

	public override int QTEResult 
	{
		get 
		{
			return base.QTEResult;
		}
	}

	/// <summary>
	/// Raises the timer over event.
	/// </summary>
	public void OnSwipeTimerOver()
	{
		if(m_isTimerRunning == false || GameManager.Instance.ISRipOffFTUE == true)
			return;
		
		m_currActiveSwipe.gameObject.SetActive(false);
		
		OnQTEDone ();
	}

	/// <summary>
	/// Populates the active swipe list.
	/// </summary>
	private void PopulateActiveSwipeList()
	{
		if(null == m_activeSwipes)	return;
		
		// Draws until three distinct entries are stacked, so m_swipeArray needs at least three
		// distinct tweeners or the loop does not end.
		while(m_activeSwipes.Count < m_maxActiveSwipes)
		{
			UITweener uit = m_swipeArray[Random.Range(0,m_swipeArray.Length)];
			TweenFill tf = uit.gameObject.GetComponent<TweenFill>();
			if(!m_activeSwipes.Contains(uit))
			{
				m_activeSwipes.Push(uit);
				// A count of one means the entry just pushed is at the bottom of the stack, so it
				// is the last prompt shown.
				if(m_activeSwipes.Count == 1)
				{
					m_activeSwipes.Peek().duration = m_firstSwipeDuration;
					tf.m_duration = m_firstSwipeDuration;
					if( GameManager.Instance.ISRipOffFTUE == true )
					{
						m_activeSwipes.Peek().duration = 7;
						tf.m_duration = 7;
					}
				}
				else
				{
					m_activeSwipes.Peek().duration = m_restSwipeDuration;
					tf.m_duration = m_restSwipeDuration;
					if( GameManager.Instance.ISRipOffFTUE == true )
					{
						m_activeSwipes.Peek().duration = 7;
						tf.m_duration = 7;
					}
				}
			}
			
		}
	}

	/// <summary>
	/// Raises the swipe done event.
	/// </summary>
	/// <param name="_gesture">_gesture.</param>
	public void OnSwipeDone(DragGesture _gesture)
	{
		// A prompt matches when its GameObject name, trimmed, equals the name of the gesture's
		// direction enum value.
		if(m_currActiveSwipe.name.Trim() == _gesture.Direction.ToString())
		{
			if(m_activeSwipes.Count != 0)
			{
				TweenPosition tpos = m_currActiveSwipe.gameObject.GetComponent<TweenPosition>();
				UISprite uis = m_currActiveSwipe.gameObject.GetComponent<UISprite>();
				if(null != uis)
				{
					uis.fillAmount = 1.0f;
				}
				if(null != tpos)
				{
					// Sends the prompt off screen along the axis it already moves on. With to.x at
					// -50 on a 1280-wide screen, the new x is 1230.
					if (tpos.to.x!=0)
						tpos.to = new Vector3(Screen.width + tpos.to.x,0,0);
					else
						tpos.to = new Vector3(0,Screen.height + tpos.to.y,0);
					
					tpos.duration = 1.0f;
					
				}
				
				m_currActiveSwipe.gameObject.SetActive(false);
				m_activeSwipes.Pop();
				if(m_activeSwipes.Count > 0)
				{
					m_currActiveSwipe = m_activeSwipes.Peek();
					m_currActiveSwipe.gameObject.SetActive(true);
				}
				else
				{
					m_currActiveSwipe.gameObject.SetActive(false);
					OnQTEDone();
				}
			}
			else
			{
				m_currActiveSwipe.gameObject.SetActive(false);
				OnQTEDone();
			}
		}
	}
}
