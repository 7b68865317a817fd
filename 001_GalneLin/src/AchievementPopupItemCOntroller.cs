/*
 * Shows one row of the unlock popup: a reward amount with a gold or silver icon, plus a localized
 * name. SetCurrency prefers gold. A positive GoldCoins is shown and stored in m_goldCurrency;
 * otherwise a positive SilverCoins is shown and stored in m_silverCurrency. The popup later sums
 * these stored amounts.
 */
using UnityEngine;

public class AchievementPopupItemCOntroller : MonoBehaviour
{
    public UISprite m_sprCurrency;
    public UILabel m_currencyVal;
    public UILabel m_achievementName;
    public int m_goldCurrency;
    public int m_silverCurrency;

    public bool SetActive
    {
        set
        {
            gameObject.SetActive(value);
        }
    }

    public void SetCurrency(FakeCurrency a_currency)
    {
        if (a_currency.GoldCoins != -9 && a_currency.GoldCoins > 0)
        {
            m_sprCurrency.spriteName = "cash_topbar_icon";
            m_currencyVal.text = a_currency.GoldCoins.ToString();
            m_goldCurrency = a_currency.GoldCoins;
        }
        else if (a_currency.SilverCoins != -9 && a_currency.SilverCoins > 0)
        {
            m_sprCurrency.spriteName = "coin_topbar_icon";
            m_currencyVal.text = a_currency.SilverCoins.ToString();
            m_silverCurrency = a_currency.SilverCoins;
        }
        else
        {
            // When neither count is positive, the label shows NAN and neither stored amount is
            // written.
            m_currencyVal.text = "NAN";
            Debug.LogError("AchievementItem Currency not Proper" + a_currency.SilverCoins.ToString());
        }
        m_sprCurrency.MakePixelPerfect();
        // MakePixelPerfect sizes the sprite to its native dimensions, and this scale is applied
        // after it, leaving the icon at 0.7 of that size.
        m_sprCurrency.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    }

    public void SetAchievementName(string a_achievementNameKey)
    {
        // The text is looked up as a localization key, not shown raw.
        m_achievementName.text = I2.Loc.ScriptLocalization.Get(a_achievementNameKey);
    }
}
