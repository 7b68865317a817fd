using UnityEngine;
using GalneLin;

/// <summary>
/// A buy button: shows a price with the icon of its coin type, the wrangler level that unlocks
/// it, and can be shown, hidden, enabled or disabled. A price of -9 (the code's "no price in this
/// coin" value) hides the button.
/// </summary>
public class UIBuyBtnHandler : MonoBehaviour
{
    private const int c_noPrice = -9;

    #region PROPERTIES
    public UIButton m_button;
    [SerializeField]
    private UILabel m_labPrice;
    [SerializeField]
    private UISprite m_sprCurrency;
    [SerializeField]
    private string m_silverSpriteName = "coin_topbar_icon";
    [SerializeField]
    private string m_goldSpriteName = "cash_topbar_icon";
    [SerializeField]
    private UILabel m_labWranglerLvl;

    public bool IsVisible
    {
        set { gameObject.SetActive(value); }
    }
    #endregion

    #region PUBLIC_METHODS
    public void SetPrice(int a_price, eCurrencyType a_currencyType)
    {
        SetPrice((long)a_price, a_currencyType);
    }

    /// <summary>
    /// Shows the amount and the coin icon; -9 hides the button instead.
    /// </summary>
    public void SetPrice(long a_price, eCurrencyType a_currencyType)
    {
        if (a_price == c_noPrice)
        {
            IsVisible = false;
            return;
        }
        IsVisible = true;
        m_labPrice.text = a_price.ToString();
        m_sprCurrency.spriteName = a_currencyType == eCurrencyType.CURRENCY_GOLD_COINS ? m_goldSpriteName : m_silverSpriteName;
    }

    /// <summary>
    /// Shows the cost in the coin CheckCurrencyType gives for it.
    /// </summary>
    public void SetPrice(CurrencyHolder a_cost)
    {
        eCurrencyType currencyType = CheckCurrencyType(a_cost);
        int price = currencyType == eCurrencyType.CURRENCY_GOLD_COINS ? (int)a_cost.GoldCoins : (int)a_cost.SilverCoins;
        SetPrice(price, currencyType);
    }

    /// <summary>
    /// The coin a cost is paid in: gold, unless its gold part is -9 or -8 (not used), then silver.
    /// </summary>
    public eCurrencyType CheckCurrencyType(CurrencyHolder a_cost)
    {
        if (a_cost.GoldCoins != -9 && a_cost.GoldCoins != -8)
        {
            return eCurrencyType.CURRENCY_GOLD_COINS;
        }
        return eCurrencyType.CURRENCY_SILVER_COINS;
    }

    /// <summary>
    /// Makes the button take touches again, with its price in the given colour.
    /// </summary>
    public void EnableButton(Color a_fontColor)
    {
        SetButtonEnabled(true, a_fontColor);
    }

    /// <summary>
    /// Stops the button taking touches, with its price in the given colour.
    /// </summary>
    public void DisableBtn(Color a_fontColor)
    {
        SetButtonEnabled(false, a_fontColor);
    }

    /// <summary>
    /// Shows the wrangler level that unlocks the item.
    /// </summary>
    public void SetWranglerLvlOnBtn(int a_wranglerLevel)
    {
        m_labWranglerLvl.text = a_wranglerLevel.ToString();
    }
    #endregion

    #region PRIVATE_METHODS
    private void SetButtonEnabled(bool a_isEnabled, Color a_fontColor)
    {
        m_button.enabled = a_isEnabled;
        BoxCollider collider = m_button.GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = a_isEnabled;
        }
        m_labPrice.color = a_fontColor;
    }
    #endregion
}
