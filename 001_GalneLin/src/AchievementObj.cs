/*
 * Drives one achievement row in the main-menu list. init fills the title, description, reward and
 * progress widgets from the assigned AchievementBase, then showAchiveMement switches widgets on
 * and off for the current state. SetAchivmentBase and CurrentState must be set before init, since
 * both are read there. In the Active state a claim button is shown. Clicking it adds the reward
 * coins to the player profile, marks the reward claimed, switches the row to Complete, refreshes
 * the controller's top bar and sends two analytics events. SetCurrency picks the coin icon by the
 * same gold-else-silver rule used for the reward label.
 */
using UnityEngine;
using I2.Loc;

public class AchievementObj : AnimationType
{
    #region Inspector Variables

    /// <summary>
    /// Sprite whose Reset, SpriteActive and SetActiveSprite calls are driven by init and by the
    /// state switch.
    /// </summary>
    [SerializeField]
    private ButtonSprite m_sprite;

    [SerializeField]
    private UIButton m_button;

    [SerializeField]
    private UILabel m_ButtontitleLabel;

    [SerializeField]
    private UILabel m_ButtonValueLabel;

    [SerializeField]
    private UILabel m_titleLabel;

    [SerializeField]
    private UILabel m_discriptionLabel;

    [SerializeField]
    private GameObject m_completeObj;

    [SerializeField]
    private UIProgressBar m_ProgressBar;

    [SerializeField]
    private UILabel m_ProgressLabel;

    [SerializeField]
    private UISprite m_currencyIcon;

    #endregion Inspector Variables

    #region Public Variables

    /// <summary>
    /// Uniform x/y scale applied to the currency icon after MakePixelPerfect resizes it to its
    /// sprite's native size; the default of 0.5 halves it.
    /// </summary>
    public float m_currencyIconScale = 0.5f;

    #endregion Public Variables

    #region Private Variables

    /// <summary>
    /// Kept so that OnDestroy can remove the same delegate instance that Start added to the
    /// button's onClick list.
    /// </summary>
    private EventDelegate m_AchivButton;
    AchievementBase m_AchievementBase;
    /// <summary>
    /// Only assigned in init when a non-null controller is passed; ButtonOnClick calls UpdateTopBar
    /// on it.
    /// </summary>
    MainMenuUIController m_uiController;
    #endregion Private Variables

    #region Properties

    /// <summary>
    /// Starts as Normal, is changed by callers through CurrentState and by ButtonOnClick, and only
    /// takes visible effect when showAchiveMement runs.
    /// </summary>
    AcievementStateNum m_state = AcievementStateNum.Normal;
    public AcievementStateNum CurrentState
    {
        get { return m_state; }
        set { m_state = value; }
    }

    public AchievementBase SetAchivmentBase
    {
        get { return m_AchievementBase; }
        set { m_AchievementBase = value; }
    }

    #endregion Properties

    #region Constants

    public enum AcievementStateNum
    {
        Active = 0,
        Normal = 1,
        Complete = 2,
        InProgress = 3
    }

    #endregion Constants

    #region MonoBehaviour Functions

    public override void Awake()
    {
    }

    void Start()
    {
        // The click listener is wired only when a button has been assigned in the Inspector.
        if (null != m_button)
        {
            m_AchivButton = new EventDelegate(ButtonOnClick);
            m_button.onClick.Add( m_AchivButton);
        }
    }

    void OnDestroy()
    {
        m_button.onClick.Remove(m_AchivButton);
    }

    void Update()
    {
    }

    #endregion MonoBehaviour Functions

    float diff = -125;

    #region Public Functions

    public void UpdateAchivement()
    {
        if (null != m_AchievementBase)
        {
            // Name and Desc are used as localization terms, so the labels show translated text.
            m_titleLabel.text = ScriptLocalization.Get(m_AchievementBase.Name);
            m_discriptionLabel.text = ScriptLocalization.Get(m_AchievementBase.Desc);

            // The reward label shows gold whenever the reward has any gold, otherwise silver; a
            // reward of 10 gold and 50 silver shows only 10.
            if (m_AchievementBase.Rewards.GoldCoins > 0)
            {
                m_ButtonValueLabel.text = m_AchievementBase.Rewards.GoldCoins.ToString();
            }
            else
            {
                m_ButtonValueLabel.text = m_AchievementBase.Rewards.SilverCoins.ToString();
            }

            // The label reads collected/target, for example 3/5.
            m_ProgressLabel.text = m_AchievementBase.ItemsCollected + "/" + m_AchievementBase.ItemsToCollect;
            // A target of zero or less hides the bar and its label; nothing here shows them again
            // if a later target is positive.
            if (m_AchievementBase.ItemsToCollect <= 0)
            {
                m_ProgressBar.gameObject.SetActive(false);
                m_ProgressLabel.gameObject.SetActive(false);
            }
            if (m_AchievementBase.ItemsCollected > 0)
            {
                // Casting both to float avoids integer division, so 3 of 5 gives 0.6 rather than
                // 0.
                m_ProgressBar.value = (float)m_AchievementBase.ItemsCollected / (float)m_AchievementBase.ItemsToCollect;
            }
            else
            {
                // Zero or negative progress pins the bar at 0.
                m_ProgressBar.value = 0;
            }
        }
    }

    /// <summary>
    /// Refreshes the labels first, then resets the sprite and applies the state's visuals; a null
    /// controller keeps any controller set earlier.
    /// </summary>
    public void init(MainMenuUIController _uiController)
    {
        UpdateAchivement();
        m_sprite.Reset();
        if (null != _uiController)
        {
            m_uiController = _uiController;
        }
        showAchiveMement();
    }

    private void showAchiveMement()
    {
        // Normal and InProgress set identical visuals apart from the object name; a state not
        // listed here changes nothing.
        switch (m_state)
        {
            case AcievementStateNum.Normal:
                {
                    m_sprite.SpriteActive(true);
                    m_button.gameObject.SetActive(false);
                    m_ButtonValueLabel.enabled = true;
                    m_completeObj.SetActive(false);
                    // Toggles the parent that groups the progress bar and its label, so both show
                    // or hide together.
                    this.m_ProgressBar.gameObject.transform.parent.gameObject.SetActive(true);
                    // Renames the GameObject to a per-state letter: A for Active, B for
                    // InProgress, C for Normal, D for Complete.
                    this.name = string.Format("C");
                    m_ButtonValueLabel.alignment = NGUIText.Alignment.Left;
                    SetCurrency();
                    break;
                }
            case AcievementStateNum.InProgress:
                {
                    m_sprite.SpriteActive(true);
                    m_button.gameObject.SetActive(false);
                    m_ButtonValueLabel.enabled = true;
                    m_completeObj.SetActive(false);
                    this.m_ProgressBar.gameObject.transform.parent.gameObject.SetActive(true);
                    this.name = string.Format("B");
                    m_ButtonValueLabel.alignment = NGUIText.Alignment.Left;
                    SetCurrency();
                    break;
                }
            // The only state with the claim button visible; the progress group is hidden and the
            // reward value is centred.
            case AcievementStateNum.Active:
                {
                    m_sprite.SetActiveSprite();
                    m_completeObj.SetActive(false);
                    m_button.gameObject.SetActive(true);
                    m_ButtonValueLabel.enabled = true;
                    this.m_ProgressBar.gameObject.transform.parent.gameObject.SetActive(false);
                    this.name = string.Format("A");
                    m_ButtonValueLabel.alignment = NGUIText.Alignment.Center;
                    SetCurrency();
                    break;
                }
            // Completed rows hide every reward widget, including the currency icon that the other
            // states show through SetCurrency.
            case AcievementStateNum.Complete:
                {
                    m_sprite.SpriteActive(false);
                    m_button.gameObject.SetActive(false);
                    m_ButtonValueLabel.enabled = false;
                    m_completeObj.SetActive(true);
                    this.m_ProgressBar.gameObject.transform.parent.gameObject.SetActive(false);
                    this.name = string.Format("D");
                    m_currencyIcon.gameObject.SetActive(false);
                    break;
                }
        }
    }


    #endregion Public Functions

    #region Private Functions
    private void ButtonOnClick()
    {
        // Reads the profile's Currency and adds the gold reward, then reads it again before adding
        // silver.
        var Current = GalneLin.GameManager.Instance.PlayerProfile.Currency;
        Current.GoldCoins += m_AchievementBase.Rewards.GoldCoins;

        Current = GalneLin.GameManager.Instance.PlayerProfile.Currency;
        Current.SilverCoins     += m_AchievementBase.Rewards.SilverCoins;

        // The flag and state change before the redraw, so showAchiveMement renders the Complete
        // layout and hides the button.
        m_AchievementBase.IsRewardClaimed = true;
        CurrentState = AcievementStateNum.Complete;
        showAchiveMement();
        m_uiController.UpdateTopBar();
        // Sends one event per currency type, each passed the whole Rewards object.
        AnalyticsEventHandler.AchievementRewardClaim(GalneLin.eCurrencyType.CURRENCY_SILVER_COINS, m_AchievementBase.Rewards);
        AnalyticsEventHandler.AchievementRewardClaim(GalneLin.eCurrencyType.CURRENCY_GOLD_COINS, m_AchievementBase.Rewards);
    }

    private void SetCurrency()
    {
        // The icon is shown even when no achievement is set, but its sprite and scale are only
        // updated when one is.
        m_currencyIcon.gameObject.SetActive(true);
        if (null != m_AchievementBase)
        {
            // Uses the same gold-over-silver rule as the value label, so the icon and the amount
            // agree.
            if (m_AchievementBase.Rewards.GoldCoins > 0)
            {
                m_currencyIcon.spriteName = "cash_topbar_icon";
            }
            else
            {
                m_currencyIcon.spriteName = "coin_topbar_icon";
            }
            m_currencyIcon.MakePixelPerfect();
            m_currencyIcon.transform.localScale = new Vector3(m_currencyIconScale, m_currencyIconScale, 1);
        }
    }

    #endregion Private Functions
}
