using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a timed sequence of tweens: each entry of TweenAnimList starts at its own time after
/// PlayAnimation (showing its object, firing its event and playing its tween from the start).
/// CallBackOnDone runs once TotalTimeInSeconds has passed, every entry has started and their
/// tweens have ended.
/// </summary>
public class AnimationsCustom : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    private List<Anim> m_tweenAnimList = new List<Anim>();
    [SerializeField]
    private float m_totalTimeInSeconds;

    private MyDelegates.DelegateVoid m_callBackOnDone;
    private bool m_isPlaying;
    private float m_playTime;
    private List<Anim> m_startedAnims = new List<Anim>();

    public List<Anim> TweenAnimList
    {
        get { return m_tweenAnimList; }
        set { m_tweenAnimList = value; }
    }

    public float TotalTimeInSeconds
    {
        get { return m_totalTimeInSeconds; }
        set { m_totalTimeInSeconds = value; }
    }

    /// <summary>
    /// Runs when a played sequence is over; kept for later plays until changed.
    /// </summary>
    public MyDelegates.DelegateVoid CallBackOnDone
    {
        get { return m_callBackOnDone; }
        set { m_callBackOnDone = value; }
    }
    #endregion

    #region UNITY_METHODS
    private void Update()
    {
        if (!m_isPlaying)
        {
            return;
        }
        m_playTime += Time.unscaledDeltaTime;

        bool isAllStarted = true;
        if (m_tweenAnimList != null)
        {
            foreach (Anim anim in m_tweenAnimList.ToArray())
            {
                if (anim == null || m_startedAnims.Contains(anim))
                {
                    continue;
                }
                if (m_playTime >= anim.AnimStartTime)
                {
                    StartAnim(anim);
                }
                else
                {
                    isAllStarted = false;
                }
            }
        }

        if (isAllStarted && m_playTime >= m_totalTimeInSeconds && !IsAnyTweenRunning())
        {
            m_isPlaying = false;
            if (m_callBackOnDone != null)
            {
                m_callBackOnDone();
            }
        }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Starts the sequence from its beginning.
    /// </summary>
    public void PlayAnimation()
    {
        m_startedAnims.Clear();
        m_playTime = 0f;
        m_isPlaying = true;
    }

    /// <summary>
    /// Stops the sequence and every tween of it, where they are.
    /// </summary>
    public void Reset()
    {
        m_isPlaying = false;
        m_playTime = 0f;
        m_startedAnims.Clear();
        foreach (UITweener tween in GetTweens())
        {
            tween.enabled = false;
        }
    }

    /// <summary>
    /// Gives every animated object the look it has when its tween begins (the tween's start
    /// value), ready for the sequence to play.
    /// </summary>
    public void SetAnimationVisibility()
    {
        foreach (UITweener tween in GetTweens())
        {
            tween.Play(true);
            tween.ResetToBeginning();
            tween.enabled = false;
        }
    }

    /// <summary>
    /// Removes the box collider of this object, so it no longer takes touches.
    /// </summary>
    public void RemoveBoxCollider()
    {
        BoxCollider collider = GetComponent<BoxCollider>();
        if (collider != null)
        {
            Destroy(collider);
        }
    }
    #endregion

    #region PRIVATE_METHODS
    private void StartAnim(Anim a_anim)
    {
        m_startedAnims.Add(a_anim);
        if (a_anim.AnimGO != null && !a_anim.AnimGO.activeSelf)
        {
            a_anim.AnimGO.SetActive(true);
        }
        if (a_anim.EventToFire != null)
        {
            a_anim.EventToFire.Execute();
        }
        UITweener tween = a_anim.Tweener;
        if (tween != null)
        {
            tween.Play(true);
            tween.ResetToBeginning();
        }
    }

    /// <summary>
    /// Whether a started tween that ends by itself (style Once) is still playing.
    /// </summary>
    private bool IsAnyTweenRunning()
    {
        foreach (Anim anim in m_startedAnims)
        {
            UITweener tween = anim.Tweener;
            if (tween != null && tween.enabled && tween.style == UITweener.Style.Once)
            {
                return true;
            }
        }
        return false;
    }

    private List<UITweener> GetTweens()
    {
        List<UITweener> tweens = new List<UITweener>();
        if (m_tweenAnimList != null)
        {
            foreach (Anim anim in m_tweenAnimList)
            {
                UITweener tween = anim != null ? anim.Tweener : null;
                if (tween != null)
                {
                    tweens.Add(tween);
                }
            }
        }
        return tweens;
    }
    #endregion
}
