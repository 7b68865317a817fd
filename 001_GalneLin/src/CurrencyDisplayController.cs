/*
 * Fills a reward label and currency icon from a CurrencyHolder, choosing silver or gold. It also
 * rescales the icon and returns the amount shown, or 0 when nothing is shown.
 */
using UnityEngine;
using GalneLin;

public class CurrencyDisplayController : MonoBehaviour
{
    [SerializeField]
    UILabel m_labReward;

    [SerializeField]
    UISprite m_currencyIcon;

    /// <summary>
    /// Silver is tested first, so gold is shown only when silver cast to int is negative and gold
    /// is above zero. For example, silver 0 and gold 50 still shows "0" with the silver icon.
    /// </summary>
    public int GetSetCurrency(CurrencyHolder a_currency, float a_scale = 0.3f)
    {
        if ((int)a_currency.SilverCoins >= 0)
        {
            return GetSetSilverCurrency(a_currency, a_scale);
        }
        else if ((int)a_currency.GoldCoins > 0)
        {
            return GetSetGoldCurrency(a_currency, a_scale);
        }

        return 0;
    }

    public int GetSetSilverCurrency(CurrencyHolder a_currency, float a_scale = 0.3f)
    {
        if ((int)a_currency.SilverCoins >= 0)
        {
            m_labReward.text = a_currency.SilverCoins.ToString();
            m_currencyIcon.spriteName = "coin_topbar_icon";
            // MakePixelPerfect resets the sprite to its native size, so the uniform scale is
            // applied after it and is not overwritten.
            m_currencyIcon.MakePixelPerfect();
            m_currencyIcon.transform.localScale = new Vector3(a_scale, a_scale, a_scale);
            return (int)a_currency.SilverCoins;
        }

        return 0;
    }

    public int GetSetGoldCurrency(CurrencyHolder a_currency, float a_scale = 0.3f)
    {
        if ((int)a_currency.GoldCoins > 0)
        {
            m_labReward.text = a_currency.GoldCoins.ToString();
            m_currencyIcon.spriteName = "cash_topbar_icon";
            m_currencyIcon.MakePixelPerfect();
            m_currencyIcon.transform.localScale = new Vector3(a_scale, a_scale, a_scale);
            return (int)a_currency.GoldCoins;
        }

        return 0;
    }

    /// <summary>
    /// Only the label text changes; the icon keeps whatever the last GetSet call chose.
    /// </summary>
    public void UpdateCurrencyVal(int a_val)
    {
        m_labReward.text = a_val.ToString();
    }

    public void UpdateCurrencyVal(string a_val)
    {
        m_labReward.text = a_val;
    }
}
