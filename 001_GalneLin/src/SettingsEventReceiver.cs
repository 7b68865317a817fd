/*
 * Binds the settings widgets to the game config and to audio. Awake and OnEnable load sliders and
 * toggles from CurrentGameConfig, and each handler writes its change straight back, applying
 * volume and voice-over changes to MasterAudio at once. Start wires each on/off toggle to its
 * handler and the language tabs to OnLanguageSelected. The Facebook and Google Play Games buttons
 * start sign-in or sign-out, and Update polls the game services login state to keep that icon and
 * label current.
 */
using UnityEngine;
using System.Collections;
using GalneLin;

public class SettingsEventReceiver : MonoBehaviour
{
    [SerializeField]
    private UISlider m_sfxSlider;
    [SerializeField]
    private UISlider m_musicSlider;
    [SerializeField]
    private SettingsOnOffBtnController m_voiceOverToggleController;
    [SerializeField]
    private SettingsOnOffBtnController m_autoPostToggleController;
    [SerializeField]
    private SettingsOnOffBtnController m_upgradesToggleController;
    [SerializeField]
    private SettingsOnOffBtnController m_energyToggleController;
    
    [SerializeField]
    private SettingsOnOffBtnController m_fbController;

    [SerializeField]
    private SettingsOnOffBtnController m_kamcordButton;

    [SerializeField]
    private LanguageTabController m_languageTabController;

    [SerializeField]
    private GameObject m_gameServices;
    [SerializeField]
    private UISprite m_socialIconSpr;
	[SerializeField]
	private UILabel m_googleLabel;

	/// <summary>
	/// Last authentication state seen by OnChangeGameServicesIcon. It starts false, so the first
	/// poll after a login updates the icon.
	/// </summary>
	private bool m_isGoolgeActive;

    void Awake()
    {
        GameConfig tConfig = GameManager.Instance.CurrentGameConfig;

        // Pushing the stored levels into MasterAudio as well makes the audio match the sliders
        // before the player changes anything.
        m_sfxSlider.value = tConfig.Sfx;
        MasterAudio.MasterVolumeLevel=m_sfxSlider.value;
        m_musicSlider.value = tConfig.Music;
        MasterAudio.PlaylistMasterVolume=m_musicSlider.value;

    }

    void Start()
    {

        m_voiceOverToggleController.DelBtnToggled = OnVoiceOverToggled;
        m_autoPostToggleController.DelBtnToggled = OnAutoPostToggled;
        m_upgradesToggleController.DelBtnToggled = OnUpgradesToggled;
        m_energyToggleController.DelBtnToggled = OnEnergyToggled;

        m_fbController.DelBtnToggled = OnFbToggled;

         m_kamcordButton.DelBtnToggled = OnKamcordToggle;

        // The lambda casts each toggled tab to LanguageTabButton to read its language.
        m_languageTabController.OnTabToggled = a_tab => OnLanguageSelected(((LanguageTabButton)a_tab).TabButton);

        // Only the signed-out icon and label are set here; Update swaps them when the
        // authentication state changes.
        UIEventListener.Get(m_gameServices).onClick += OnGoogleServices;
        m_socialIconSpr.spriteName = "Google_Play_3";
		m_googleLabel.text = I2.Loc.ScriptLocalization.Get("KEY_LOG_IN");


        // The m_kamcordButton toggle is hidden when Kamcord.IsEnabled() returns false.
        if (!Kamcord.IsEnabled())
        {
            m_kamcordButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs on every opening, so values changed since Awake show up again. IsToSetBtnOn only
    /// updates the buttons, so loading the toggles does not fire their handlers.
    /// </summary>
    void OnEnable()
    {
        GameConfig tConfig = GameManager.Instance.CurrentGameConfig;

        m_sfxSlider.value = tConfig.Sfx;
        MasterAudio.MasterVolumeLevel=m_sfxSlider.value;
        m_musicSlider.value = tConfig.Music;
        MasterAudio.PlaylistMasterVolume=m_musicSlider.value;
        m_voiceOverToggleController.IsToSetBtnOn = tConfig.VoiceOver;
        m_autoPostToggleController.IsToSetBtnOn = tConfig.Notification.AutoPost;
        m_upgradesToggleController.IsToSetBtnOn = tConfig.Notification.Upgrade;
        m_energyToggleController.IsToSetBtnOn = tConfig.Notification.Energy;

        m_kamcordButton.IsToSetBtnOn = tConfig.IsKamcordEnabled;
    }


    void Update()
    {
        OnChangeGameServicesIcon();

    }



    #region Button Events

    public void OnSFXChanges()
    {
        // Stores the slider value in the config and applies it to MasterAudio's master volume.
        GameManager.Instance.CurrentGameConfig.Sfx = m_sfxSlider.value;
        MasterAudio.MasterVolumeLevel=m_sfxSlider.value;
    }

    public void OnMusicChanged()
    {
        GameManager.Instance.CurrentGameConfig.Music = m_musicSlider.value;
        MasterAudio.PlaylistMasterVolume=m_musicSlider.value;
    }

    public void OnAutoPostToggled(bool a_isOn)
    {
        GameManager.Instance.CurrentGameConfig.Notification.AutoPost = a_isOn;
    }

    public void OnUpgradesToggled(bool a_isOn)
    {
        GameManager.Instance.CurrentGameConfig.Notification.Upgrade = a_isOn;
    }

    public void OnEnergyToggled(bool a_isOn)
    {
        GameManager.Instance.CurrentGameConfig.Notification.Energy = a_isOn;
    }

    public void OnVoiceOverToggled(bool a_isOn)
    {
        GameManager.Instance.CurrentGameConfig.VoiceOver = a_isOn;
        // Muting the voiceovers group makes the change audible immediately.
        MasterAudio.GrabGroup("voiceovers",true).isMuted = !a_isOn;
    }

    public void OnFbToggled(bool a_isoN)
    {

        if (FB.IsLoggedIn)
        {
            FB.Logout();
            m_fbController.IsToSetBtnOn = true;
        }
        else
        {
            // The login callback is m_fbController.LogInSuccess, which sets the button from the
            // login outcome.
            FB.Login("user_likes,email,publish_actions,user_about_me,friends_games_activity",new Facebook.FacebookDelegate(m_fbController.LogInSuccess));
        }
    }

    /// <summary>
    /// Signs out if the last polled state was signed in, otherwise starts authentication. The icon
    /// changes only once Update sees the new state.
    /// </summary>
    public void OnGoogleServices(GameObject _obj)
    {
        if (m_isGoolgeActive)
        {
            PlayGameServices.signOut();
        }
        else
        {
            PlayGameServices.authenticate();
        }
    }

    /// <summary>
    /// Compares against the cached value, so the sprite and localized label are rewritten only when
    /// the authentication state flips.
    /// </summary>
    void OnChangeGameServicesIcon()
    {
        if(m_isGoolgeActive != GameServices.Instance.IsUserAuthenticated)
        {
            m_isGoolgeActive = GameServices.Instance.IsUserAuthenticated;
            if(m_isGoolgeActive)
            {
                m_socialIconSpr.spriteName = "google_play_service_icon";
				m_googleLabel.text = I2.Loc.ScriptLocalization.Get("KEY_LOG_OUT");
            }
            else
            {
                m_socialIconSpr.spriteName = "Google_Play_3";
				m_googleLabel.text = I2.Loc.ScriptLocalization.Get("KEY_LOG_IN");
            }
        }
    }

    public void OnKamcordToggle(bool a_isOn)
    {
        GameManager.Instance.CurrentGameConfig.IsKamcordEnabled = a_isOn;
    }

    
    IEnumerator TakeScreenshot()
    {
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Take screenshot
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] screenshot = tex.EncodeToPNG();

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");

        FB.API("me/photos", Facebook.HttpMethod.POST,new Facebook.FacebookDelegate(Callback), wwwForm);

    }

    void Callback(FBResult __result)
    {
        Debug.Log("### result : " + __result.Text);
    }


    /// <summary>
    /// Writes the config only when the choice differs from the stored language.
    /// </summary>
    public void OnLanguageSelected(eLanguages a_langSelected)
    {
        if (GameManager.Instance.CurrentGameConfig.Language != a_langSelected)
        {
            GameManager.Instance.CurrentGameConfig.Language = a_langSelected;

        }
    }

    public void OnFacebookClicked()
    {
    }
    #endregion
}
