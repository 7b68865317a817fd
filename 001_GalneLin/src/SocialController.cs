/*
 * Controller for the social panel that only handles its transitions. Entering plays m_tweenAnim
 * forward and leaving plays it backward; each hooks the tween's finished event once and removes
 * the handler when it fires. The object is deactivated only after the leave tween ends, so the
 * panel stays visible while it animates out.
 */
using UnityEngine;
using GalneLin;

public class SocialController : UIControllerBase
{
    [SerializeField]
    private UIPlayTween m_tweenAnim;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnDestroy()
    {
    }

    public override void OnEnterAnimationStart()
    {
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
