#region Using Directives

using Custom.UFE;

#endregion Using Directives

#region Public Classes
/// <summary>
/// This class helps some data like bar type player health bar or bot health bar etc.
/// </summary>
[System.Serializable]
public class HUDBar
{
    #region Private Variables

    private eHudBar m_healthBarType;

    private UIProgressBar m_progressBar;

    private float m_totalHealth;

    private float m_curHealth;
    #endregion Private Variables

    #region Constructors
    /// <summary>
    /// Constructor: sets the bar type and the bar reference 
    /// </summary>
    /// <param name="a_barType"></param>
    /// <param name="a_progressBar"></param>
    public HUDBar(eHudBar a_barType, UIProgressBar a_progressBar)
    {
        m_healthBarType = a_barType;
        m_progressBar = a_progressBar;
    }

    /// <summary>
    /// The empty finalizer only delays collection of this object by one extra GC pass.
    /// </summary>
    ~HUDBar()
    {
    }
    #endregion Constructors

    #region Properties
    /// <summary>
    /// This indicates whether the bar is for the player_1 or player_2
    /// </summary>
    public eHudBar HealthBarType
    {
        get { return m_healthBarType; }
        set { m_healthBarType = value; }
    }
    /// <summary>
    /// Progress bar reference
    /// </summary>
    public UIProgressBar HealthBar
    {
        get { return m_progressBar; }
        set { m_progressBar = value; }
    }
    /// <summary>
    /// This indicates the total health of the selected zombie
    /// </summary>
    public float TotalHealth
    {
        get { return m_totalHealth; }
        set { m_totalHealth = value; }
    }
    /// <summary>
    /// Keeps track of the current health
    /// </summary>
    public float CurrentHealth
    {
        get { return m_curHealth; }
        set { m_curHealth = value; }
    }

    /// <summary>
    /// Gets or sets the Hud Might Bar value 
    /// </summary>
    public float HudProgressBarValue
    {
        // Reads and writes the progress bar directly; TotalHealth and CurrentHealth are not used
        // to compute it here.
        get { return m_progressBar.value; }
        set { m_progressBar.value = value; }
    }
    #endregion Properties
}
#endregion Public Classes
