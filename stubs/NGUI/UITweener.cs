// Stand-in for the NGUI UI package: UITweener, the base of the tweens. While enabled, a tween moves
// its factor from 0 to 1 (or back) over duration seconds after its delay, one step a frame, and
// applies the eased value; a Once tween that reaches its end turns itself off and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }

    /// <summary>The tween whose onFinished is running, else null.</summary>
    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    /// <summary>Whether the tween runs on real time rather than scaled game time.</summary>
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public int tweenGroup = 0;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float m_factor;
    private bool m_forward = true;
    private bool m_started;
    private float m_delayLeft;

    public AnimationOrTween.Direction direction
    {
        get { return m_forward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse; }
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    /// <summary>Plays on from where the tween is, towards its end or its start.</summary>
    public void Play(bool forward)
    {
        m_forward = forward;
        enabled = true;
    }

    /// <summary>Goes back to the start of the current direction (waiting for the delay again) and
    /// applies that value.</summary>
    public void ResetToBeginning()
    {
        m_started = false;
        m_factor = m_forward ? 0f : 1f;
        Sample(m_factor, false);
    }

    private void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!m_started)
        {
            m_started = true;
            m_delayLeft = delay;
        }
        if (m_delayLeft > 0f)
        {
            m_delayLeft -= delta;
            if (m_delayLeft > 0f) return;
            delta = -m_delayLeft;
            m_delayLeft = 0f;
        }

        float step = duration > 0f ? delta / duration : 1f;
        m_factor += m_forward ? step : -step;

        if (style == Style.Loop)
        {
            m_factor -= Mathf.Floor(m_factor);
        }
        else if (style == Style.PingPong && (m_factor > 1f || m_factor < 0f))
        {
            m_factor = m_factor > 1f ? 2f - m_factor : -m_factor;
            m_forward = !m_forward;
        }
        else if (style == Style.Once && (m_forward ? m_factor >= 1f : m_factor <= 0f))
        {
            Finish();
            return;
        }
        Sample(m_factor, false);
    }

    private void Finish()
    {
        m_factor = Mathf.Clamp01(m_factor);
        Sample(m_factor, true);
        enabled = false;
        UITweener before = current;
        current = this;
        EventDelegate.Execute(onFinished);
        current = before;
    }

    /// <summary>Applies the value at the factor, eased by the method.</summary>
    private void Sample(float factor, bool isFinished)
    {
        OnUpdate(Ease(Mathf.Clamp01(factor)), isFinished);
    }

    private float Ease(float f)
    {
        switch (method)
        {
            case Method.EaseIn: return 1f - Mathf.Cos(f * Mathf.PI * 0.5f);
            case Method.EaseOut: return Mathf.Sin(f * Mathf.PI * 0.5f);
            case Method.EaseInOut: return (1f - Mathf.Cos(f * Mathf.PI)) * 0.5f;
            case Method.BounceIn: return 1f - Bounce(1f - f);
            case Method.BounceOut: return Bounce(f);
            default: return f;
        }
    }

    /// <summary>A fall that bounces three times, smaller each time, and settles at 1.</summary>
    private static float Bounce(float f)
    {
        const float k = 7.5625f;
        if (f < 1f / 2.75f) return k * f * f;
        if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return k * f * f + 0.75f; }
        if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return k * f * f + 0.9375f; }
        f -= 2.625f / 2.75f;
        return k * f * f + 0.984375f;
    }

    /// <summary>Applies the eased value (0 at from, 1 at to) to what the tween moves.</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);
}
