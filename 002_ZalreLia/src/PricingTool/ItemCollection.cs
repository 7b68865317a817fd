using System.Collections.Generic;

namespace ZalreLia.PricingTool
{
    /// <summary>
    /// The pricing tool's products by product id.
    /// </summary>
    public class ItemCollection
    {
        private Dictionary<string, Item> m_items;

        internal ItemCollection(Dictionary<string, Item> a_items)
        {
            m_items = a_items;
        }

        /// <summary>
        /// The product with that id, or null when the pricing tool has none.
        /// </summary>
        public Item GetItem(string a_productId)
        {
            Item item;
            return m_items.TryGetValue(a_productId, out item) ? item : null;
        }
    }
}
