/*
 * Bottom menu bar. Start wires the button click handlers, sets the signed-out social icon and the
 * localized store label, may disable the rate-us collider based on a remote variable, and disables
 * the lab button until the second fight of the first game mode is finished. Lab, gacha and
 * settings clicks pass a state number through the callback set by RegisterCallbacks, and each
 * click logs analytics. Update swaps the social icon whenever the game-services sign-in state
 * changes. The like button tries the Facebook app page first, then falls back to the web page.
 */
using GalneLin;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalreLia;

public class BottomButtonController : MonoBehaviour
{
    [SerializeField]
    GameObject m_labBtn;
    [SerializeField]
    UILabel m_storelabel;
    [SerializeField]
    GameObject m_likeBtn;
    [SerializeField]    
    GameObject m_gachaBtn;
    [SerializeField]
    GameObject m_socialConnectorBtn;
    [SerializeField]
    UISprite m_socialIconSpr;
    [SerializeField]
    GameObject m_settingsBtn;
    [SerializeField]
    GameObject m_practiceModeBtn;
    [SerializeField]
    GameObject m_rateUsBtn;
    bool m_isLiked = false;
    /// <summary>
    /// Last seen sign-in state. Because it starts false, a user already signed in at launch gets
    /// the signed-in icon on the first Update.
    /// </summary>
    bool m_isGoolgeActive = false;

    /// <summary>
    /// Null until RegisterCallbacks runs; every click handler checks for null before calling it.
    /// </summary>
    public MyDelegates.DelegateVoidSingleParam<int> m_onChangeState;

    void Start()
    {
        UIEventListener.Get(m_labBtn.gameObject).onClick = OnLabClicked;
        UIEventListener.Get(m_likeBtn.gameObject).onClick = OnLikeClicked;
        UIEventListener.Get(m_gachaBtn.gameObject).onClick = OnGachaClicked;
        UIEventListener.Get(m_socialConnectorBtn.gameObject).onClick = OnSocialBtnClicked;
        UIEventListener.Get(m_settingsBtn.gameObject).onClick = OnSettingsClicked;
        UIEventListener.Get(m_practiceModeBtn.gameObject).onClick = OnPracticeModeClicked;


        UIButton SocialButton = m_socialConnectorBtn.GetComponent<UIButton>();
        // Starts with the signed-out icon; Update changes it once sign-in is detected.
        m_socialIconSpr.spriteName = "Google_Play_3";
        if (SocialButton != null)
        {
            SocialButton.normalSprite = "Google_Play_3";
        }

        if (m_storelabel != null)
            m_storelabel.text = I2.Loc.ScriptLocalization.Get("KEY_STORE");

        // Any value other than "1" leaves the rate-us button visible but with its collider off, so
        // it cannot be clicked.
        if (PluginsManager.GetVariableValue("rate_us_var") != "1")
        {
            BoxCollider colToDisabled = m_rateUsBtn.GetComponent<BoxCollider>();
            if (colToDisabled != null)
            {
                m_rateUsBtn.SetActive(false);
                colToDisabled.enabled = false;
                m_rateUsBtn.SetActive(true);
            }
        }



        // Indexing at 1 needs the first mode to have at least two fights, or the access throws.
        List<FightModeBase> systemFightModeList = GalneLin.GameManager.Instance.CurrentGameModeManager.ModeList[0].AllFights;

        if (!systemFightModeList[1].IsFinished)
        {
            // Passing false turns off the lab button's collider, and nothing in this class turns
            // it back on.
            OnStoreISEnable(m_labBtn, false);
        }

    }

    private void OnDestroy()
    {
        // Handlers are cleared so the listeners stop calling into this destroyed component.
        UIEventListener.Get(m_labBtn.gameObject).onClick = null;
        UIEventListener.Get(m_likeBtn.gameObject).onClick = null;
        UIEventListener.Get(m_gachaBtn.gameObject).onClick = null;
        UIEventListener.Get(m_socialConnectorBtn.gameObject).onClick = null;
        UIEventListener.Get(m_settingsBtn.gameObject).onClick = null;
        UIEventListener.Get(m_practiceModeBtn.gameObject).onClick = null;
    }

    private void Update()
    {
        // Runs only when the sign-in state changes, so the sprites are not reassigned every frame.
        if (m_isGoolgeActive != GameServices.Instance.IsUserAuthenticated)
        {
            Debug.Log("devuser  m_isGoolgeActive   " + m_isGoolgeActive);
            m_isGoolgeActive = GameServices.Instance.IsUserAuthenticated;
            UIButton SocialButton = m_socialConnectorBtn.GetComponent<UIButton>();
            if (m_isGoolgeActive)
            {    
                m_socialIconSpr.spriteName = "google_play_service_icon";               
                SocialButton.normalSprite = "google_play_service_icon";
            }

            else
            {
                m_socialIconSpr.spriteName = "Google_Play_3";
                SocialButton.normalSprite = "Google_Play_3";
            }

            
        }
    }

    #region Actions
    public void RegisterCallbacks(MyDelegates.DelegateVoidSingleParam<int> a_onChangeState)
    {
        m_onChangeState = a_onChangeState;
    }

    /// <summary>
    /// The bar is visible only on league selection; every other state hides it.
    /// </summary>
    public void SetScreenBottomBar(GalneLin.eMenuStates a_currentScreen)
    {
        switch (a_currentScreen)
        {
            case GalneLin.eMenuStates.LEAGUE_SELECTION:
                gameObject.SetActive(true);
                break;

            default:                    
                gameObject.SetActive(false);
                break;
        }
    }

    public void OnLabClicked(GameObject a_btnObj)
    {
        if (m_onChangeState != null)
        {
            // The number is passed to the registered callback unchanged.
            m_onChangeState(10);
        }
        AnalyticsEventHandler .MainMenu("VIShop");
    }

    public void OnLikeClicked(GameObject a_btnObj)
    {
        AnalyticsEventHandler.MainMenu("Facebook");

        Debug.Log("fb clicked");
            StartCoroutine("OpenFacebookPage");
    
    }

    void OnLoginComplete(FBResult _result)
    {
        StartCoroutine("OpenFacebookPage");
    }

    private bool leftApp = false;
    /// <summary>
    /// Tries the app link, waits one second, then opens the web page unless OnApplicationPause set
    /// leftApp in the meantime. leftApp is cleared once used, so the next click starts fresh.
    /// </summary>
    IEnumerator OpenFacebookPage()
    {
        Application.OpenURL("fb://page/000000000000000");
        yield return new WaitForSeconds(1f);
        if (leftApp)
        {
            leftApp = false;
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/pages/Example-Game-Page/000000000000000");
        }
    }

    void OnApplicationPause(bool _welcomeback)
    {
        // Unity passes false when the app resumes, so this branch runs on return: it records that
        // the app was left and then queries likes.
        if (!_welcomeback)
        {
            Debug.Log("coming back from pause");
            leftApp = true;
            CheckForLike();
        }
    }

    void CheckForLike()
    {
        FB.API("/me/likes/000000000000000", Facebook.HttpMethod.GET, CallbackOnDoneLike);
    }


    void CallbackOnDoneLike(FBResult _result)
    {
        // Any non-null result counts as liked; its content is not inspected.
        if (_result == null)
        {
            m_isLiked = false;
            Debug.Log("page not liked");
        }
        else
        {
            m_isLiked = true;
        }
    }

    void OnStoreISEnable(GameObject _obj, bool _flag)
    {
        UIButton[] _Button;
        _Button = _obj.GetComponents<UIButton>();
        for (int i = 0; i < _Button.Length; i++)
        {
            // Each UIButton is turned off around the collider change and back on. The collider
            // ends up following _flag, while the button component itself ends up enabled.
            _Button[i].enabled = false;
            _Button[i].collider.enabled = _flag;
            _Button[i].enabled = true;
        }
    }

    public void OnGachaClicked(GameObject a_btnObj)
    {
        if (m_onChangeState != null)
        {
            m_onChangeState(4);
        }

        AnalyticsEventHandler.MainMenu("Gacha");
    }

    public void OnSocialBtnClicked(GameObject a_btnObj)
    {
        // The null check covers only the achievements call; the analytics event is logged either
        // way.
        if (GameServices.Instance != null)
        {
            GameServices.Instance.ShowAchievement();
        }

        AnalyticsEventHandler.MainMenu("Game_Center");
    }

    public void OnSettingsClicked(GameObject a_btnObj)
    {
        if (m_onChangeState != null)
        {
            m_onChangeState(3);            
        }
        
        AnalyticsEventHandler.MainMenu("Settings");
    }

    public void OnPracticeModeClicked(GameObject a_btnGO)
    {
    }

    public void OnRateUsClicked()
    {
    }
    #endregion
}
