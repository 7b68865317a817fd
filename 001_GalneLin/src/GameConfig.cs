using System.Globalization;

/// <summary>
/// The game's settings and launch record: whether this is the first launch, the version record,
/// the volumes, voice over, notifications, language, video recording and the first Facebook login.
/// Each value is saved through the save layer as soon as it is set. The constructor reads nothing:
/// the launch flag is read by CheckForFirstLaunch, the version record by ManageUpdates and the
/// player's settings by InitForPlayer.
/// </summary>
public class GameConfig : DataHandlerBase
{
    #region keys
    private const string KEY_GAME_LAUNCHED = "GC_GameLaunched";
    private const string KEY_INTERNAL_VERSION = "GC_InternalVersion";
    private const string KEY_PREVIOUS_INTERNAL_VERSION = "GC_PreviousInternalVersion";
    private const string KEY_VERSION_NO = "GC_VersionNo";
    private const string KEY_SFX = "GC_Sfx";
    private const string KEY_MUSIC = "GC_Music";
    private const string KEY_VOICE_OVER = "GC_VoiceOver";
    private const string KEY_LANGUAGE = "GC_Language";
    private const string KEY_KAMCORD_ENABLED = "GC_IsKamcordEnabled";
    private const string KEY_FIRST_TIME_FB_LOGIN = "GC_FirstTimeFBLogIn";
    #endregion

    #region class_members
    private bool m_isGameFirstLaunch = false;

    private int m_internalVersion = 0;
    private int m_previousInternalVersion = 0;
    private string m_versionNo = string.Empty;

    private float m_sfx = 1f;
    private float m_music = 1f;
    private bool m_voiceOver = true;
    private NotificationSettings m_notification;
    private eLanguages m_language = eLanguages.English;
    private bool m_isKamcordEnabled = true;
    private bool m_firstTimeFBLogIn = false;
    #endregion

    #region class_properties
    public bool IsGameFirstLaunch { get { return m_isGameFirstLaunch; } }

    public int InternalVersion
    {
        get { return m_internalVersion; }
        set { m_internalVersion = value; DataUtility.SetInt(KEY_INTERNAL_VERSION, value); }
    }

    public int PreviousInternalVersion
    {
        get { return m_previousInternalVersion; }
        set { m_previousInternalVersion = value; DataUtility.SetInt(KEY_PREVIOUS_INTERNAL_VERSION, value); }
    }

    public string VersionNo
    {
        get { return m_versionNo; }
        set { m_versionNo = value; DataUtility.SetString(KEY_VERSION_NO, value); }
    }

    /// <summary>
    /// Sound effects volume, 0 to 1.
    /// </summary>
    public float Sfx
    {
        get { return m_sfx; }
        set { m_sfx = value; DataUtility.SetString(KEY_SFX, value.ToString(CultureInfo.InvariantCulture)); }
    }

    /// <summary>
    /// Music volume, 0 to 1.
    /// </summary>
    public float Music
    {
        get { return m_music; }
        set { m_music = value; DataUtility.SetString(KEY_MUSIC, value.ToString(CultureInfo.InvariantCulture)); }
    }

    public bool VoiceOver
    {
        get { return m_voiceOver; }
        set { m_voiceOver = value; DataUtility.SetBool(KEY_VOICE_OVER, value); }
    }

    public NotificationSettings Notification { get { return m_notification; } }

    /// <summary>
    /// Setting the language also switches the localisation to it.
    /// </summary>
    public eLanguages Language
    {
        get { return m_language; }
        set
        {
            m_language = value;
            DataUtility.SetString(KEY_LANGUAGE, value.ToString());
            ApplyLanguage();
        }
    }

    public bool IsKamcordEnabled
    {
        get { return m_isKamcordEnabled; }
        set { m_isKamcordEnabled = value; DataUtility.SetBool(KEY_KAMCORD_ENABLED, value); }
    }

    /// <summary>
    /// True once the player has logged in to Facebook (the first login is rewarded).
    /// </summary>
    public bool FirstTimeFBLogIn
    {
        get { return m_firstTimeFBLogIn; }
        set { m_firstTimeFBLogIn = value; DataUtility.SetBool(KEY_FIRST_TIME_FB_LOGIN, value); }
    }
    #endregion

    public GameConfig()
    {
        m_notification = new NotificationSettings();
    }

    #region PUBLIC_METHODS
    /// <summary>
    /// The first launch is the one that finds no launch recorded; the launch is recorded at once.
    /// </summary>
    public void CheckForFirstLaunch()
    {
        m_isGameFirstLaunch = !DataUtility.GetBool(KEY_GAME_LAUNCHED, false);
        DataUtility.SetBool(KEY_GAME_LAUNCHED, true);
    }

    /// <summary>
    /// Reads the version record left by the last launch (all 0 on a first launch), so that the
    /// launch can compare it with this build's and update it.
    /// </summary>
    public void ManageUpdates()
    {
        m_internalVersion = DataUtility.GetInt(KEY_INTERNAL_VERSION, 0);
        m_previousInternalVersion = DataUtility.GetInt(KEY_PREVIOUS_INTERNAL_VERSION, 0);
        m_versionNo = DataUtility.GetString(KEY_VERSION_NO, string.Empty);
    }

    /// <summary>
    /// Reads the player's settings (defaults where none is saved) and puts the localisation in the
    /// player's language.
    /// </summary>
    public void InitForPlayer()
    {
        m_sfx = Utility.ParseStrToFloat(DataUtility.GetString(KEY_SFX, "1"));
        m_music = Utility.ParseStrToFloat(DataUtility.GetString(KEY_MUSIC, "1"));
        m_voiceOver = DataUtility.GetBool(KEY_VOICE_OVER, true);
        m_notification.Load();
        m_language = Utility.ParseEnum<eLanguages>(eLanguages.English, DataUtility.GetString(KEY_LANGUAGE, eLanguages.English.ToString()));
        m_isKamcordEnabled = DataUtility.GetBool(KEY_KAMCORD_ENABLED, true);
        m_firstTimeFBLogIn = DataUtility.GetBool(KEY_FIRST_TIME_FB_LOGIN, false);

        ApplyLanguage();
    }
    #endregion

    private void ApplyLanguage()
    {
        I2.Loc.LocalizationManager.CurrentLanguage = m_language.ToString();
    }

    /// <summary>
    /// Which notifications the player wants: automatic Facebook posts, upgrade ready, energy
    /// refilled. Each is on until turned off, and saved as soon as it is set.
    /// </summary>
    public class NotificationSettings : DataHandlerBase
    {
        private const string KEY_AUTO_POST = "GC_NotificationAutoPost";
        private const string KEY_UPGRADE = "GC_NotificationUpgrade";
        private const string KEY_ENERGY = "GC_NotificationEnergy";

        private bool m_autoPost = true;
        private bool m_upgrade = true;
        private bool m_energy = true;

        public bool AutoPost
        {
            get { return m_autoPost; }
            set { m_autoPost = value; DataUtility.SetBool(KEY_AUTO_POST, value); }
        }

        public bool Upgrade
        {
            get { return m_upgrade; }
            set { m_upgrade = value; DataUtility.SetBool(KEY_UPGRADE, value); }
        }

        public bool Energy
        {
            get { return m_energy; }
            set { m_energy = value; DataUtility.SetBool(KEY_ENERGY, value); }
        }

        internal void Load()
        {
            m_autoPost = DataUtility.GetBool(KEY_AUTO_POST, true);
            m_upgrade = DataUtility.GetBool(KEY_UPGRADE, true);
            m_energy = DataUtility.GetBool(KEY_ENERGY, true);
        }
    }
}
