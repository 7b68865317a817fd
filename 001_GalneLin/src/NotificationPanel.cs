/*
 * Shows short on-screen notifications one at a time. NotificationPanel instantiates a Notification
 * for each request, queues it, and starts the head of the queue on the next Update, while m_IsPlay
 * keeps a second one from starting. Each Notification slides in, holds for m_MaxTime seconds (a
 * click cuts the hold short) and slides back out. It then reports to the panel, which removes and
 * destroys it and tries the next one half a second later.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityExtension;

public class Notification : MonoBehaviour
{
    [SerializeField]
    TweenPosition m_TweenPos;

    [SerializeField]
    UILabel m_LabelText;

    [SerializeField]
    UISprite m_spriteIcon;

    [Modular("AudioObject", false)]
    public AudioObject m_audioObject;

    /// <summary>
    /// Hold timer; it counts only while m_IsTimerStart is true, which is between the slide-in
    /// finishing and the slide-out starting.
    /// </summary>
    float m_timer;
    [SerializeField]
    float m_MaxTime = .5f;
    bool m_IsTimerStart;
    EventDelegate m_Finish;

    public Action<Notification> OnFinishTransation;

    public TweenPosition TweenPos
    {
        get { return m_TweenPos; }
    }

    public string SetLabelText
    {
        set
        {
            m_LabelText.text = value;
        }
    }

    public string SetSpriteIcon
    {
        set
        {
            m_spriteIcon.spriteName = value;
            m_spriteIcon.MakePixelPerfect();
        }
    }

    void Start()
    {
        if (m_audioObject != null)
        {
            m_audioObject.Play();
        }
        UIEventListener.Get(gameObject).onClick = OnCloseNotification;
    }

    void Update()
    {
        if (m_IsTimerStart)
        {
            m_timer += Time.deltaTime;
            // Once the hold exceeds m_MaxTime, the tween plays in reverse to slide out and the
            // timer restarts from zero.
            if (m_timer > m_MaxTime)
            {
                m_TweenPos.PlayReverse();
                m_timer = 0;
            }
        }
    }

    public void SetTweenPosFromTo(Vector3 from, Vector3 to)
    {
        m_IsTimerStart = false;
        m_timer = 0;
        m_TweenPos.from = from;
        m_TweenPos.to = to;
        // The tween is rewound and given a finish handler; the same handler fires on both the
        // forward and the reverse finish.
        m_TweenPos.ResetToBeginning();
        m_Finish = new EventDelegate(OnFinish);
        m_TweenPos.onFinished.Add(m_Finish);
    }

    void OnFinish()
    {
        // Toggling tells the two finishes apart: after the slide-in the flag becomes true and the
        // hold starts, and after the slide-out it becomes false and the panel is told.
        m_IsTimerStart = !m_IsTimerStart;
        if (!m_IsTimerStart&&OnFinishTransation!=null)
        {
            OnFinishTransation(this);
        }
    }

    void OnCloseNotification(GameObject _obj)
    {
        if (m_IsTimerStart)
        {
            // Jumps the timer to the limit, so the next Update, after adding the frame time, ends
            // the hold.
            m_timer = m_MaxTime;
        }
    }



}
public class NotificationPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the panel that woke last is the one returned.
    /// </summary>
    public static NotificationPanel m_Instance;

    [SerializeField]
    GameObject m_Notification;

    [SerializeField]
    GameObject m_Grid;
    bool m_IsPlay = false;
    bool m_IsPool = false;

    List<Notification> m_NotificationPanel = new List<Notification>();

    /// <summary>
    /// Start position for each slide-in; every notification tweens from here to (0, 0, 1).
    /// </summary>
    Vector3 from = new Vector3(0, 135, 1);


    public static NotificationPanel GetNotification
    {
        get { return m_Instance; }
    }

    void Awake()
    {
        m_Instance = this;
        m_IsPlay = false;
    }

    void Start()
    {

    }

    void OnEnable()
    {

    }

    void OnDestroy()
    {
        m_IsPlay = false;
        Utility.DeleteChildObject(m_Grid.transform);
        for(int i=0;i<m_NotificationPanel.Count;i++)
        {
            m_NotificationPanel[i].OnFinishTransation -= OnFinished;
            m_NotificationPanel[i] = null;
        }
        ClearAllNotification();
    }

    public void ClearAllNotification()
    {
        m_NotificationPanel.Clear();
    }


    void Update()
    {
        // Deferring the start to Update means that several additions in one frame lead to a single
        // start attempt.
        if (m_IsPool)
        {
            PlayNotification();
            m_IsPool = false;
        }
    }

    public void AddNotificationToPanel(string _text, string _icon)
    {

        GameObject myObj = (GameObject)Instantiate(m_Notification);
        // Kept inactive until it reaches the head of the queue.
        myObj.SetActive(false);
        Notification myNotification = myObj.GetComponent<Notification>();
        myNotification.SetLabelText = _text;
        myNotification.SetSpriteIcon = _icon;
        myNotification.OnFinishTransation += OnFinished;

        m_NotificationPanel.Add(myNotification);

        Vector3 to = new Vector3(0, 0, 1);
        Utility.AddChildObject(m_Grid.gameObject, myNotification.gameObject);
        myNotification.SetTweenPosFromTo(from, to);
        m_IsPool = true;
    }

    void PlayNotification()
    {
        if (m_NotificationPanel != null && m_NotificationPanel.Count > 0)
        {
            m_IsPool = false;
            if (!m_IsPlay)
            {
                // Oldest first: OnFinished removes index 0, so the next notification moves up.
                Notification myNotification = m_NotificationPanel[0];
                myNotification.gameObject.SetActive(true);
                myNotification.TweenPos.PlayForward();

                m_IsPlay = true;
            }
        }
    }

    void OnFinished(Notification _noti)
    {
        m_IsPlay = false;
        m_NotificationPanel.Remove(_noti);
        Destroy(_noti.gameObject);
        _noti.OnFinishTransation -= OnFinished;
        // The half-second gap separates consecutive notifications; the call is made by name, so
        // the method must stay named PlayNotification.
        Invoke("PlayNotification", .5f);
    }

    void PlayAudio()
    {
        MasterAudio.PlaySound("notifications");
    }
}
