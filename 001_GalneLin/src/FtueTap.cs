/*
 * Shows a single-finger or two-finger tap hint for a requested gesture state and reports when it
 * finishes. SetState resets the hint, picks the object and the animation track, and starts
 * playback. Update then polls that track until it ends. AnimationFinish then marks the hint
 * finished and stops the polling by clearing the direction.
 */
using UnityEngine;

public class FtueTap : MonoBehaviour 
{
	
	#region inspector variable


	[SerializeField]
	private GameObject m_singleTapObj = null;

	[SerializeField]
	private GameObject m_doubleTapObj = null;

	[SerializeField]
	private PlayAnimationSet m_Animation = null;

	#endregion

	#region private and protected variables

	private SWIP_ARROW_DIRCTION m_currentDirection = SWIP_ARROW_DIRCTION.NONE;
	private SWIP_ARROW_DIRCTION m_preDirection = SWIP_ARROW_DIRCTION.NONE;

	private bool m_IsFinish = false;

	int currentPlayIndex;

	#endregion

	#region public variables
	

	public bool IsFinish
	{
		get
		{
			return m_IsFinish;
		}
	}
	#endregion

	// Use this for initialization
	void Start () 
	{
		m_Animation.OnReset();
		// AnimationFinish sets IsFinish to true, but OnReset then clears it because the previous
		// direction is still NONE, so a fresh hint starts unfinished.
		AnimationFinish();
		OnReset();
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(m_currentDirection)
		{
			case SWIP_ARROW_DIRCTION.TAP:
			case SWIP_ARROW_DIRCTION.TAP_2FINGER:
			case SWIP_ARROW_DIRCTION.DOWN_LEFT:
			{
				// Polling stops after the first finish, because AnimationFinish sets the direction
				// back to NONE.
				if(m_Animation.ISAnimationFinish(currentPlayIndex))
				{
					AnimationFinish();
				}
			}
				break;

			default:
				break;
		}
	}



	#region private and protected methods

	public void OnReset()
	{
		m_singleTapObj.SetActive(false);
		m_doubleTapObj.SetActive(false);
		m_Animation.ISPlayStart = true;
		currentPlayIndex = 0;
		m_singleTapObj.transform.eulerAngles = Vector3.zero;
		m_doubleTapObj.transform.eulerAngles = Vector3.zero;
		// Repeating the same non-NONE state leaves IsFinish unchanged, so a hint that already
		// finished stays finished.
		if(m_preDirection == SWIP_ARROW_DIRCTION.NONE || m_preDirection != m_currentDirection)
		{
			m_IsFinish = false;
		}

	}

	void AnimationFinish()
	{
		m_Animation.PlayAnimation(2);
		m_currentDirection = SWIP_ARROW_DIRCTION.NONE;
		m_IsFinish = true;
	}

	void Play()
	{
		gameObject.SetActive(true);
		m_Animation.OnResetAnimationIndex(2);
		m_Animation.playForward(currentPlayIndex, true);
	}
	#endregion
		
	#region public methods


	public void SetState(SWIP_ARROW_DIRCTION _state)
	{
		m_currentDirection =  _state;
		// The reset runs before m_preDirection is updated, so its check compares the new state
		// with the previous one.
		OnReset();
		m_preDirection = _state;
		switch(_state)
		{
			case SWIP_ARROW_DIRCTION.TAP:
			{
				m_singleTapObj.SetActive(true);
				m_singleTapObj.transform.localPosition = new Vector3(0f, 0f, 0f);
				currentPlayIndex = 0;
				Play();
			}
			break;

			case SWIP_ARROW_DIRCTION.TAP_2FINGER:
			{
				m_doubleTapObj.SetActive(true);
				m_doubleTapObj.transform.localPosition = new Vector3(0f, 0f, 0f);
				currentPlayIndex = 1;
				Play();
			}
			break;
			case SWIP_ARROW_DIRCTION.DOWN_LEFT:
			{
				m_singleTapObj.SetActive(true);
				m_singleTapObj.transform.localPosition = new Vector3(0f, 0f, 0f);
				currentPlayIndex = 0;
				m_Animation.OnResetAnimationIndex(currentPlayIndex);
				// Play is started through Invoke by method name after one second, so renaming Play
				// breaks this call.
				Invoke("Play", 1f);
			}
			break;

			default:
			break;

		}
	}
	#endregion
}
