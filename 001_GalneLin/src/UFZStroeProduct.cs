/// <summary>
/// A product of the game's in-app store: the billing product plus what the game gives for it (the
/// store category, the coins and how many, or how a free one is earned) and how its card shows
/// (offer, message, extra free coins, sprite).
/// </summary>
[System.Serializable]
public class UFZStroeProduct : UFZProduct
{
    public Category m_Category;
    public ProductType m_productType;
    public GalneLin.eCurrencyType m_eCurrencyType;
    public FreeIAPType m_freeIapTYpe;
    public int m_qtyGiven;
    public string m_spriteName = string.Empty;

    public bool m_hasOffer;
    public float m_offerPer;
    public bool m_hasMsg;
    public string m_message = string.Empty;
    public bool m_hasFree;
    public int m_freeQty;
}
