using UnityEngine;

/// <summary>
/// Plays one tween animation a set time after it is initialised, e.g. a screen's entry animation
/// each time the screen opens.
/// </summary>
public class PlayAnimation : MonoBehaviour
{
    #region PROPERTIES
    public TweenAnimation m_Animation = new TweenAnimation();
    /// <summary>
    /// Seconds from OnInitialised to the start of the animation.
    /// </summary>
    public float m_PlayStartTime;

    private bool m_isNotFirstTime;

    /// <summary>
    /// True once OnInitialised has run.
    /// </summary>
    public bool IsNotFirstTime
    {
        get { return m_isNotFirstTime; }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Puts the animation back at its start and plays it after m_PlayStartTime.
    /// </summary>
    public void OnInitialised()
    {
        m_isNotFirstTime = true;
        m_Animation.Reset(true);
        CancelInvoke("Play");
        Invoke("Play", m_PlayStartTime);
    }
    #endregion

    #region PRIVATE_METHODS
    private void Play()
    {
        m_Animation.PlayAnimation(true);
    }
    #endregion
}
