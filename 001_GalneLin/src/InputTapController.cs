using UnityEngine;

/// <summary>
/// Watches the screen for a double tap: two touches that begin within m_doubleTapTime seconds.
/// </summary>
public class InputTapController : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    private float m_doubleTapTime = 0.3f;

    private float m_lastTapTime = float.NegativeInfinity;
    private bool m_isDoubleTap;

    /// <summary>
    /// True from the frame a double tap is seen until this controller's next update.
    /// </summary>
    public bool IsDoubleTap
    {
        get { return m_isDoubleTap; }
    }
    #endregion

    #region UNITY_METHODS
    private void Update()
    {
        m_isDoubleTap = false;
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase != TouchPhase.Began)
            {
                continue;
            }
            if (Time.unscaledTime - m_lastTapTime <= m_doubleTapTime)
            {
                m_isDoubleTap = true;
                m_lastTapTime = float.NegativeInfinity;
            }
            else
            {
                m_lastTapTime = Time.unscaledTime;
            }
        }
    }
    #endregion
}
