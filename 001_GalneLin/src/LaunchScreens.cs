/*
 * Serializable state machine for one launch screen. A forward tween brings it in (COMING), and it
 * then stays ONSCREEN for a set time or plays a video. The reversed tween takes it out (LEAVING),
 * after which the owner's Move callback fires. Tween completion drives each transition through
 * OnAnimationEnd, which RegisterEvent subscribes, so RegisterEvent must run before InitComingState
 * for the screen to advance.
 */
using UnityEngine;
using System;

[Serializable]
public class LaunchScreens
{
    [SerializeField] private int m_screenID;               //MenuID
    [SerializeField] private GameObject m_baseGameObject;  // LaunchScreens BaseGameObject
    [SerializeField] private UIPlayTween m_tweenAnim;      //LaunchScreens ComeForward Tween
    [SerializeField] private bool m_isVideo;               //isVideoBased  
    [SerializeField] private string m_videoName;           //VideoItem Name
    [SerializeField] private float m_timeInSec;            //Duration after which should come Forward
    [SerializeField] private bool m_isSkipable;            //ScreenSkip option

    /// <summary>
    /// Set when the screen reaches ONSCREEN; the display timer counts from here.
    /// </summary>
    [NonSerialized] private DateTime m_startTime;          //Capture current time
    [NonSerialized] private pelroTixAnimStates m_currentAnimState;
    [NonSerialized] public MyDelegates.DelegateVoid Move;             //Move Delegate to scene

    public int ScreenID { get { return m_screenID; } }
    public bool Video { get { return m_isVideo; } }
    public bool IsSkippable { get { return m_isSkipable; } }
    public UIPlayTween TweenAnim { get { return m_tweenAnim; } }
    

    ~LaunchScreens()
    {

    }

    /// <summary>
    /// Initialize Coming State
    /// </summary>
    public void InitComingState()
    {
        SetActive(true);

        // DisableAfterReverse makes the later reverse play disable the tweened objects once it
        // finishes.
        m_tweenAnim.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterReverse;
        m_tweenAnim.Play(true);
       m_currentAnimState = pelroTixAnimStates.COMING;
    }

    /// <summary>
    /// Initialize to Leaving State
    /// </summary>
    public void InitLeavingState()
    {
        EventDelegate.Add(m_tweenAnim.onFinished, OnAnimationEnd);
        // The state is set to LEAVING before the reverse play, so the finish callback takes the
        // leaving branch.
        m_currentAnimState = pelroTixAnimStates.LEAVING;
        m_tweenAnim.enabled = true;
        m_tweenAnim.Play(false);
    }

    /// <summary>
    /// Set Enable-Disable
    /// </summary>
    /// <param name="a_isToShow"></param>
    public void SetActive(bool a_isToShow)
    {
        m_baseGameObject.SetActive(a_isToShow);
    }


    /// <summary>
    /// Polled every frame by the controller, and acts only while ONSCREEN. A timed screen leaves
    /// once m_timeInSec has passed since m_startTime; a video screen leaves on the first ONSCREEN
    /// frame after PlayVideo returns. Entering LEAVING stops further calls here from acting.
    /// </summary>
    public void Update()
    {
        if(m_currentAnimState == pelroTixAnimStates.ONSCREEN)
        {
            if(!m_isVideo)
            {
                // Uses wall-clock DateTime, so the timer ignores Time.timeScale.
                double timeInSec = (DateTime.Now - m_startTime).TotalSeconds;
                double remainTime = m_timeInSec - timeInSec;
                if (remainTime <= 0)
                {
                    InitLeavingState();
                }
            }
            else
            {
                //Video Completed, switch to leaving state
                InitLeavingState();
            }
        }
    }

    /// <summary>
    /// Animation End Callback
    /// </summary>
    public void OnAnimationEnd()
    {
        if(m_currentAnimState == pelroTixAnimStates.COMING)
        {
            m_startTime = DateTime.Now;
            m_currentAnimState = pelroTixAnimStates.ONSCREEN;
            if(m_isVideo)
                PlayVideo();
        }
        else if(m_currentAnimState == pelroTixAnimStates.LEAVING)
        {    
            // Move advances the controller to the next screen before this screen's root is hidden.
            if(Move != null)
                Move();
            m_baseGameObject.SetActive(false);
        }
    }

    //Play Video
    public void PlayVideo()
    {       
        // Non-skippable videos use the default control mode; skippable ones pass Hidden.
        if(!m_isSkipable)
        {
            Utility.OnVideoPreview(m_videoName);
        }
        else
        {
            Utility.OnVideoPreview(m_videoName,FullScreenMovieControlMode.Hidden);
        }
    }

    /// <summary>
    /// Stores the advance callback and subscribes OnAnimationEnd to the tween's onFinished.
    /// UnRegisterEvent removes only the subscription and leaves Move set.
    /// </summary>
    public void RegisterEvent(MyDelegates.DelegateVoid a_callbackMethod)
    {
        Move = a_callbackMethod;
        EventDelegate.Add(m_tweenAnim.onFinished, OnAnimationEnd);
    }

    public void UnRegisterEvent()
    {
        EventDelegate.Remove(m_tweenAnim.onFinished, OnAnimationEnd);
    }
}
