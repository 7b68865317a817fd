/*
 * A two-object on/off switch whose on and off GameObjects are shown opposite each other to match
 * m_isToOn. IsToSetBtnOn sets the state quietly, while OnBtnClick flips it and passes the new
 * value to the handler set through DelBtnToggled. LogInSuccess serves as the Facebook login
 * callback and can grant a one-time coin reward.
 */
using UnityEngine;
using GalneLin;

public class SettingsOnOffBtnController : MonoBehaviour
{
    [SerializeField]
    private GameObject m_onBtn;
    [SerializeField]
    private GameObject m_offBtn;
    [SerializeField]
    private bool m_isToOn;
    private MyDelegates.DelegateVoidSingleParam<bool> m_isBtnToggled;

    private bool m_hasloggerInBefore;

    public bool IsToSetBtnOn
    {
        set
        {
            m_isToOn = value;
            m_onBtn.SetActive(value);
            m_offBtn.SetActive(!value);
        }
    }

    public MyDelegates.DelegateVoidSingleParam<bool> DelBtnToggled
    {
        set { m_isBtnToggled = value; }
    }

    void OnDestroy()
    {
        m_isBtnToggled = null;
    }

    /// <summary>
    /// Applies m_isToOn again on each enable, so the two objects match the serialized or last set
    /// state.
    /// </summary>
    void OnEnable()
    {
        IsToSetBtnOn = m_isToOn;
    }


    public void OnBtnClick()
    {
        m_isToOn = !m_isToOn;
        IsToSetBtnOn = m_isToOn;
        if (m_isBtnToggled != null)
            m_isBtnToggled(m_isToOn);

    }

    public void LogInSuccess(FBResult _result)
    {
        // FirstTimeFBLogIn becomes true after the first successful login, so the reward below is
        // granted only on that first success.
        m_hasloggerInBefore = GameManager.Instance.CurrentGameConfig.FirstTimeFBLogIn;
        
        if (FB.IsLoggedIn)
        {
            IsToSetBtnOn = true;
            if (!m_hasloggerInBefore)
            {

                CurrencyHolder currency = GameManager.Instance.PlayerProfile.Currency;
                // The reward amount is read as text from the fb_login_reward variable and parsed
                // to an int before being added to SilverCoins.
                currency.SilverCoins += int.Parse(ZalreLia.PluginsManager.GetVariableValue("fb_login_reward"));
            }

            GameManager.Instance.CurrentGameConfig.FirstTimeFBLogIn = true;
            AnalyticsEventHandler.FbLoginSuccessEvent();
        }
        else IsToSetBtnOn = false;
    }

    public void PostResult(FBResult _result)
    {
        Debug.Log("result : " + _result.Text);
    }
}
