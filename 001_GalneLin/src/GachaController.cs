/*
 * Gacha screen controller. On every enable it posts two notifications with the first class icon to
 * the notification panel cached in Start. It plays m_tweenAnim forward on enter and backward on
 * leave, and deactivates itself when the leave tween ends.
 */
using UnityEngine;

public class GachaController : GalneLin.UIControllerBase
{
    [SerializeField]
    UIPlayTween m_tweenAnim;
    NotificationPanel m_NotificationP;
    void Start()
    {
        m_NotificationP = NotificationPanel.GetNotification;
    }

    private void OnEnable()
    {
        // Unity runs OnEnable before Start on the first activation, so that first enable finds no
        // panel and posts nothing.
        if (m_NotificationP != null)
        {
            for (int i = 0; i < 2; i++)
            {
                m_NotificationP.AddNotificationToPanel("Call By Gacha System", StringIdentifier.SPRITE_CLASS_ICON[0]);
            }
        }
    }
    private void OnDisable()
    {

    }

    private void Update()
    {

    }

    private void OnDestroy()
    {

    }

    public override void OnEnterAnimationStart()
    {
        // The handler is added before playing forward and removed when it fires.
        EventDelegate.Add(m_tweenAnim.onFinished, OnEnterAnimationEnd);
        m_tweenAnim.Play(true);
    }

    public override void OnEnterAnimationEnd()
    {
        EventDelegate.Remove(m_tweenAnim.onFinished, OnEnterAnimationEnd);
    }
    public override void OnLeaveAnimationStart()
    {
        EventDelegate.Add(m_tweenAnim.onFinished, OnLeaveAnimationEnd);
        m_tweenAnim.Play(false);
    }

    public override void OnLeaveAnimationEnd()
    {
        EventDelegate.Remove(m_tweenAnim.onFinished, OnLeaveAnimationEnd);
        gameObject.SetActive(false);
    }


}
