namespace ZalreLia.PricingTool
{
    /// <summary>
    /// One product of the pricing tool: its store category, the two prices (silver and gold
    /// quantity), the discount and sale flags and the extra texts (Extra_1: free quantity, Extra_3:
    /// the sale message).
    /// </summary>
    public class Item
    {
        private string m_category;
        private float m_price1;
        private float m_price2;
        private string m_discount;
        private bool m_isOnDiscount;
        private bool m_isOnSale;
        private bool m_isHotSelling;
        private string m_extra1;
        private string m_extra3;

        internal Item(string a_category, float a_price1, float a_price2, string a_discount, bool a_isOnDiscount, bool a_isOnSale, bool a_isHotSelling, string a_extra1, string a_extra3)
        {
            m_category = a_category;
            m_price1 = a_price1;
            m_price2 = a_price2;
            m_discount = a_discount;
            m_isOnDiscount = a_isOnDiscount;
            m_isOnSale = a_isOnSale;
            m_isHotSelling = a_isHotSelling;
            m_extra1 = a_extra1;
            m_extra3 = a_extra3;
        }

        public string Category { get { return m_category; } }
        public float Price1 { get { return m_price1; } }
        public float Price2 { get { return m_price2; } }
        public string Discount { get { return m_discount; } }
        public bool IsOnDiscount { get { return m_isOnDiscount; } }
        public bool IsOnSale { get { return m_isOnSale; } }
        public bool IsHotSelling { get { return m_isHotSelling; } }
        public string Extra_1 { get { return m_extra1; } }
        public string Extra_3 { get { return m_extra3; } }
    }
}
