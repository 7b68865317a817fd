using UnityEngine;

/// <summary>
/// A stat bar of the lab and prefight screens: over a track for the bar's maximum it shows how far
/// upgrades can take the stat, the current value and a preview of the next upgrade, with the value
/// as text; a timer bar shows the delivery of an upgrade under way. A click on the bar runs the
/// handler given with the values.
/// </summary>
public class UpgradeBarStructure : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    private UISprite m_maxBar;
    [SerializeField]
    private UISprite m_maxAchievableBar;
    [SerializeField]
    private UISprite m_currentBar;
    [SerializeField]
    private UISprite m_nextBar;
    [SerializeField]
    private UILabel m_labValue;
    [SerializeField]
    private GameObject m_timerBarRoot;
    [SerializeField]
    private UISprite m_timerBar;
    [SerializeField]
    private UILabel m_labTimer;

    private float m_currentValue;

    /// <summary>
    /// The current value last given to the bar.
    /// </summary>
    public float GetCurrentProgressBarValue
    {
        get { return m_currentValue; }
    }

    public bool SetActive
    {
        set { gameObject.SetActive(value); }
    }

    public bool SetTimerBarActive
    {
        set
        {
            if (m_timerBarRoot != null)
            {
                m_timerBarRoot.SetActive(value);
            }
        }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Fills the bar: each value is shown as its share of a_maxBarValue. A next value of zero
    /// shows no preview; the timer bar shows only for a progress above zero. onClicked (or null
    /// for none) becomes the bar's click handler.
    /// </summary>
    public void SetProgressBar(float a_maxBarValue, float a_currentValue, float a_maxAchievableValue, float a_nextValue = 0f, float a_timerProgress = 0f, UIEventListener.VoidDelegate onClicked = null)
    {
        m_currentValue = a_currentValue;
        m_maxAchievableBar.fillAmount = a_maxAchievableValue / a_maxBarValue;
        m_currentBar.fillAmount = a_currentValue / a_maxBarValue;
        if (m_nextBar != null)
        {
            m_nextBar.fillAmount = a_nextValue > 0f ? a_nextValue / a_maxBarValue : 0f;
        }
        if (m_labValue != null)
        {
            m_labValue.text = ((int)a_currentValue).ToString();
        }
        SetTimerBarActive = a_timerProgress > 0f;
        if (m_timerBar != null)
        {
            m_timerBar.fillAmount = a_timerProgress;
        }
        UIEventListener.Get(gameObject).onClick = onClicked;
    }

    /// <summary>
    /// Colours of the bar: track, reachable part, current part and the value text.
    /// </summary>
    public void SetProgressBarColorTheme(Color a_maxBarColor, Color a_maxAchievableColor, Color a_currentColor, Color a_valueColor)
    {
        m_maxBar.color = a_maxBarColor;
        m_maxAchievableBar.color = a_maxAchievableColor;
        m_currentBar.color = a_currentColor;
        if (m_labValue != null)
        {
            m_labValue.color = a_valueColor;
        }
    }

    /// <summary>
    /// Moves the timer bar to the share of a_totalTime already passed and gives the time left as
    /// HH:MM:SS (one second added, so it never reads 00:00:00 while time remains), also shown on
    /// the timer label.
    /// </summary>
    public string UpdateAndGetTimer(float a_totalTime, float a_timeRemaining)
    {
        if (m_timerBar != null)
        {
            m_timerBar.fillAmount = a_totalTime > 0f ? 1f - a_timeRemaining / a_totalTime : 1f;
        }
        long seconds = (long)(a_timeRemaining + 1f);
        string timer = string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        if (m_labTimer != null)
        {
            m_labTimer.text = timer;
        }
        return timer;
    }
    #endregion
}
