using System;
using UnityEngine;

/// <summary>
/// A numbered set of tween animations on one UI element. Setting ISPlayStart starts the set's own
/// clock, and each animation marked to play with the set starts at its start time; any animation
/// can also be played forward or backward by its index. ISAnimationFinish tells whether one
/// animation has played to its end, ISFinish whether all those of the set have.
/// </summary>
public class PlayAnimationSet : MonoBehaviour
{
    /// <summary>
    /// One animation of the set.
    /// </summary>
    [Serializable]
    public class AnimationSlot
    {
        public TweenAnimation m_Animation = new TweenAnimation();
        /// <summary>
        /// Seconds after ISPlayStart at which this animation starts.
        /// </summary>
        public float m_PlayStartTime;
        /// <summary>
        /// Plays when the set starts; otherwise only when asked for by index.
        /// </summary>
        public bool m_IsPlayWithSet = true;
    }

    #region PROPERTIES
    [SerializeField]
    private AnimationSlot[] m_animations = new AnimationSlot[0];

    private bool m_isPlayStart;
    private float m_playTime;

    /// <summary>
    /// Setting true starts the set's clock from zero (if it is not running yet); it stays true
    /// until OnReset or until set to false, which stops the clock.
    /// </summary>
    public bool ISPlayStart
    {
        get { return m_isPlayStart; }
        set
        {
            if (value && !m_isPlayStart)
            {
                m_playTime = 0f;
            }
            m_isPlayStart = value;
        }
    }

    /// <summary>
    /// True once the set has started and every animation that plays with it has ended.
    /// </summary>
    public bool ISFinish
    {
        get
        {
            if (!m_isPlayStart)
            {
                return false;
            }
            for (int i = 0; i < m_animations.Length; i++)
            {
                if (m_animations[i].m_IsPlayWithSet && !m_animations[i].m_Animation.ISAnimationFinished)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Number of animations in the set.
    /// </summary>
    public int GetTweenLenght
    {
        get { return m_animations.Length; }
    }
    #endregion

    #region UNITY_METHODS
    private void Update()
    {
        if (!m_isPlayStart)
        {
            return;
        }
        m_playTime += Time.unscaledDeltaTime;
        for (int i = 0; i < m_animations.Length; i++)
        {
            AnimationSlot slot = m_animations[i];
            if (slot.m_IsPlayWithSet && !slot.m_Animation.ISAnimationStart && m_playTime >= slot.m_PlayStartTime)
            {
                playForward(i, true);
            }
        }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Stops the set and puts every animation back at its start.
    /// </summary>
    public void OnReset()
    {
        m_isPlayStart = false;
        m_playTime = 0f;
        for (int i = 0; i < m_animations.Length; i++)
        {
            OnResetAnimationIndex(i);
        }
    }

    /// <summary>
    /// Stops one animation and puts it back at its start, as if it had never played.
    /// </summary>
    public void OnResetAnimationIndex(int a_index)
    {
        m_animations[a_index].m_Animation.Reset(true);
    }

    /// <summary>
    /// Plays one animation from its start.
    /// </summary>
    public void PlayAnimation(int a_index)
    {
        playForward(a_index, true);
    }

    /// <summary>
    /// Plays one animation towards its end, from its start when a_isReset, else from where it is.
    /// </summary>
    public void playForward(int a_index, bool a_isReset)
    {
        TweenAnimation animation = m_animations[a_index].m_Animation;
        if (a_isReset)
        {
            animation.Reset(true);
        }
        animation.PlayAnimation(true);
    }

    /// <summary>
    /// Plays one animation back towards its start from where it is.
    /// </summary>
    public void playReverse(int a_index)
    {
        m_animations[a_index].m_Animation.PlayAnimation(false);
    }

    /// <summary>
    /// True when the animation has played to its end (in the direction it was last played).
    /// </summary>
    public bool ISAnimationFinish(int a_index)
    {
        return m_animations[a_index].m_Animation.ISAnimationFinished;
    }
    #endregion
}
