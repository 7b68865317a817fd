/// <summary>
/// A product as the billing store knows it: id, title, description, price (as a number, as shown
/// and its currency code), whether it is consumable, and the receipt of its last purchase.
/// </summary>
[System.Serializable]
public class UFZProduct
{
    public string productID = string.Empty;
    public string Title = string.Empty;
    public string Description = string.Empty;
    public float price;
    public string priceLable = string.Empty;
    public string m_currencyCode = string.Empty;
    public bool Consumable;
    public string Receipt = string.Empty;
}
