// Stand-in for the NGUI UI package: UIPlayTween, which plays the tweens of a target object together
// (when Play is called, or when the object gets the message its trigger names) and, once they have
// all finished, runs onFinished and may turn the target off.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    /// <summary>The object whose tweens play; this object when not set.</summary>
    public GameObject tweenTarget;
    /// <summary>Only the target's tweens of this group play.</summary>
    public int tweenGroup = 0;
    public AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick;
    /// <summary>Also plays the tweens of the target's active children.</summary>
    public bool includeChildren = false;
    /// <summary>Each play starts the tweens from the beginning instead of from where they are.</summary>
    public bool resetOnPlay = false;
    /// <summary>Turns the target off when the tweens end in the direction it names.</summary>
    public AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private UITweener[] m_tweens = new UITweener[0];
    private int m_playing;
    private bool m_forward;

    private void OnClick()
    {
        if (enabled && trigger == AnimationOrTween.Trigger.OnClick) Play(true);
    }

    private void OnPress(bool isPressed)
    {
        if (!enabled) return;
        if (trigger == AnimationOrTween.Trigger.OnPress) Play(isPressed);
        else if (trigger == (isPressed ? AnimationOrTween.Trigger.OnPressTrue : AnimationOrTween.Trigger.OnPressFalse)) Play(true);
    }

    /// <summary>Turns the target on if it is off, then plays its tweens of the group towards their
    /// end (forward) or their start.</summary>
    public void Play(bool forward)
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        if (!target.activeSelf) target.SetActive(true);

        List<UITweener> tweens = new List<UITweener>();
        foreach (UITweener tween in includeChildren ? target.GetComponentsInChildren<UITweener>() : target.GetComponents<UITweener>())
            if (tween.tweenGroup == tweenGroup) tweens.Add(tween);

        m_tweens = tweens.ToArray();
        m_playing = m_tweens.Length;
        m_forward = forward;
        foreach (UITweener tween in m_tweens)
        {
            tween.Play(forward);
            if (resetOnPlay) tween.ResetToBeginning();
            EventDelegate.Add(tween.onFinished, OnTweenFinished, true);
        }
    }

    /// <summary>Each played tween calls this once when it ends; after the last one, onFinished runs
    /// and then, unless it played them again, the target is turned off if the direction matches.</summary>
    private void OnTweenFinished()
    {
        if (m_playing <= 0 || --m_playing > 0) return;
        EventDelegate.Execute(onFinished);

        if (disableWhenFinished == AnimationOrTween.DisableCondition.DoNotDisable) return;
        bool afterForward = disableWhenFinished == AnimationOrTween.DisableCondition.DisableAfterForward;
        if (afterForward != m_forward) return;
        foreach (UITweener tween in m_tweens)
            if (tween != null && tween.enabled) return;
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        target.SetActive(false);
    }
}
