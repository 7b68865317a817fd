using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of NGUI tweens played as one animation: all together, or one after the other in list
/// order (the reverse order when played backwards). It follows the tweens through their
/// onFinished and reports when the last one has ended.
/// </summary>
[Serializable]
public class TweenAnimation
{
    #region PROPERTIES
    public List<UITweener> m_tweener = new List<UITweener>();
    /// <summary>
    /// Plays every tween at once instead of one after the other.
    /// </summary>
    public bool m_IsPlayAll;

    [NonSerialized] private List<UITweener> m_queue = new List<UITweener>();
    [NonSerialized] private int m_queueIndex;
    [NonSerialized] private bool m_isForward = true;
    [NonSerialized] private bool m_isStart;
    [NonSerialized] private bool m_isFinished;

    /// <summary>
    /// True from PlayAnimation until the next Reset.
    /// </summary>
    public bool ISAnimationStart
    {
        get { return m_isStart; }
    }

    /// <summary>
    /// True once every tween of the last PlayAnimation has ended; false again on Reset or a new
    /// PlayAnimation.
    /// </summary>
    public bool ISAnimationFinished
    {
        get { return m_isFinished; }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Plays the tweens from where they are towards their end (a_isForward) or their start. An
    /// empty list is finished at once.
    /// </summary>
    public void PlayAnimation(bool a_isForward)
    {
        RemoveEvent();
        m_isForward = a_isForward;
        m_isStart = true;
        m_isFinished = false;
        m_queue = GetTweens();
        if (!m_IsPlayAll && !a_isForward)
        {
            m_queue.Reverse();
        }

        if (m_queue.Count == 0)
        {
            m_isFinished = true;
            return;
        }

        if (m_IsPlayAll)
        {
            foreach (UITweener tween in m_queue.ToArray())
            {
                PlayTween(tween);
            }
        }
        else
        {
            m_queueIndex = 0;
            PlayTween(m_queue[0]);
        }
    }

    /// <summary>
    /// Stops the tweens and puts each at the start of the given direction (its `from` value going
    /// forward), clearing the start and finish flags.
    /// </summary>
    public void Reset(bool a_isForward)
    {
        RemoveEvent();
        m_isStart = false;
        m_isFinished = false;
        m_queue.Clear();
        foreach (UITweener tween in GetTweens())
        {
            tween.Play(a_isForward);
            tween.ResetToBeginning();
            tween.enabled = false;
        }
    }

    /// <summary>
    /// Stops listening to the tweens; an animation still running then never reports its end.
    /// </summary>
    public void RemoveEvent()
    {
        foreach (UITweener tween in GetTweens())
        {
            EventDelegate.Remove(tween.onFinished, OnTweenFinished);
        }
    }
    #endregion

    #region PRIVATE_METHODS
    /// <summary>
    /// The tweens of the list once each, nulls left out.
    /// </summary>
    private List<UITweener> GetTweens()
    {
        List<UITweener> tweens = new List<UITweener>();
        foreach (UITweener tween in m_tweener)
        {
            if (tween != null && !tweens.Contains(tween))
            {
                tweens.Add(tween);
            }
        }
        return tweens;
    }

    private void PlayTween(UITweener a_tween)
    {
        // As NGUI's play does, the tweened object is shown first.
        a_tween.gameObject.SetActive(true);
        EventDelegate.Add(a_tween.onFinished, OnTweenFinished, true);
        a_tween.Play(m_isForward);
    }

    /// <summary>
    /// A played tween has ended: all together, the animation ends with the last one; one after
    /// the other, the next one starts.
    /// </summary>
    private void OnTweenFinished()
    {
        UITweener finished = UITweener.current;
        if (m_IsPlayAll)
        {
            m_queue.Remove(finished);
            if (m_queue.Count == 0)
            {
                m_isFinished = true;
            }
            return;
        }

        if (m_queueIndex >= m_queue.Count || m_queue[m_queueIndex] != finished)
        {
            return;
        }
        m_queueIndex++;
        if (m_queueIndex < m_queue.Count)
        {
            PlayTween(m_queue[m_queueIndex]);
        }
        else
        {
            m_isFinished = true;
        }
    }
    #endregion
}
