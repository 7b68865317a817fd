using UnityEngine;

/// <summary>
/// Empties a sprite's fill from full to nothing over m_duration seconds of real time, like an NGUI
/// tween: it plays while enabled, and Stop/Play pause and resume it.
/// </summary>
public class TweenFill : MonoBehaviour
{
    #region PROPERTIES
    public float m_duration = 1f;
    [SerializeField]
    private UISprite m_sprite;

    private float m_elapsed;
    private bool m_isPlaying;
    #endregion

    #region UNITY_METHODS
    private void Awake()
    {
        if (m_sprite == null)
        {
            m_sprite = GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// Shown again, it starts over from full.
    /// </summary>
    private void OnEnable()
    {
        Reset();
        Play();
    }

    private void Update()
    {
        if (!m_isPlaying)
        {
            return;
        }
        m_elapsed += Time.unscaledDeltaTime;
        float fill = m_duration > 0f ? 1f - m_elapsed / m_duration : 0f;
        if (fill <= 0f)
        {
            fill = 0f;
            m_isPlaying = false;
        }
        if (m_sprite != null)
        {
            m_sprite.fillAmount = fill;
        }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Plays on from where the fill is.
    /// </summary>
    public void Play()
    {
        m_isPlaying = true;
    }

    /// <summary>
    /// Pauses the fill where it is.
    /// </summary>
    public void Stop()
    {
        m_isPlaying = false;
    }

    /// <summary>
    /// Stops and fills the sprite again.
    /// </summary>
    public void Reset()
    {
        m_isPlaying = false;
        m_elapsed = 0f;
        if (m_sprite != null)
        {
            m_sprite.fillAmount = 1f;
        }
    }
    #endregion
}
