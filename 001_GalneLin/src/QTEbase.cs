using UnityEngine;

/// <summary>
/// Base of the quick-time challenges the QTEManager holds. It keeps the challenge's tuning, the
/// done callbacks and a timer on real time (the fight is slowed down or paused meanwhile). When the
/// timer runs out OnQTEDone is called while m_isTimerRunning is still true, which the challenges
/// read as a time-out; the base OnQTEDone then stops the timer and reports QTEResult.
/// </summary>
public abstract class QTEbase : MonoBehaviour
{
	#region INSPECTOR_VARS
	/// <summary>
	/// Which challenge this is; the QTEManager's list is ordered by this type.
	/// </summary>
	public eQTEType m_myType;

	/// <summary>
	/// Seconds of real time the challenge lasts.
	/// </summary>
	public float m_maxQTETime = 2.0f;

	public int m_maxValueOfQTE = 100;
	public int m_minValueOfQTE = 0;
	#endregion INSPECTOR_VARS

	#region MY_VARS
	protected QTEManager m_qteManager;
	protected int m_qteResult;
	protected bool m_isTimerRunning;

	protected MyDelegates.DelegateVoidSingleParam<int> m_callBackOnDone;
	protected MyDelegates.DelegateVoidSingleParam<eFinishingMoves> m_callBackOnFinMove;

	private float m_timeElapsed;
	private bool m_isPaused;
	#endregion MY_VARS

	#region DATA_ACCESSORS
	public eQTEType MyType
	{
		get { return m_myType; }
	}

	/// <summary>
	/// Key of the challenge's node in the QTE data file.
	/// </summary>
	public string Key { get; set; }

	public MyDelegates.DelegateVoidSingleParam<int> CallBackOnDone
	{
		get { return m_callBackOnDone; }
		set { m_callBackOnDone = value; }
	}

	public MyDelegates.DelegateVoidSingleParam<eFinishingMoves> CallBackOnFinMove
	{
		get { return m_callBackOnFinMove; }
		set { m_callBackOnFinMove = value; }
	}

	/// <summary>
	/// The score of the challenge, a damage percentage for the special moves.
	/// </summary>
	public virtual int QTEResult
	{
		get { return m_qteResult; }
	}
	#endregion DATA_ACCESSORS

	#region UNITY_METHODS
	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
		// Real time, so the slow motion of the specials does not stretch the challenge; a pause
		// holds it.
		if (m_isTimerRunning && !m_isPaused)
		{
			m_timeElapsed += Time.unscaledDeltaTime;
			if (m_timeElapsed >= m_maxQTETime)
			{
				OnQTEDone();
			}
		}
	}
	#endregion UNITY_METHODS

	#region QTE_METHODS
	public virtual void Init(QTEManager _qteManager)
	{
		m_qteManager = _qteManager;
	}

	public virtual void StartQTE()
	{
		m_timeElapsed = 0.0f;
		m_isPaused = false;
		m_isTimerRunning = true;
	}

	/// <summary>
	/// Stops the timer; the challenge reports its result through OnQTEDone.
	/// </summary>
	public virtual void StopQTE()
	{
		m_isTimerRunning = false;
	}

	public virtual void PauseQTE()
	{
		m_isPaused = true;
	}

	public virtual void ResumeQTE()
	{
		m_isPaused = false;
	}

	public virtual void ResetQTE()
	{
		m_isTimerRunning = false;
		m_isPaused = false;
		m_timeElapsed = 0.0f;
		m_qteResult = 0;
	}

	protected virtual void OnQTEDone()
	{
		m_isTimerRunning = false;
		if (null != m_callBackOnDone)
		{
			m_callBackOnDone(QTEResult);
		}
	}

	/// <summary>
	/// Shows the outcome on screen; the challenges that show one override this.
	/// </summary>
	protected virtual void ShowResult()
	{
	}
	#endregion QTE_METHODS
}
