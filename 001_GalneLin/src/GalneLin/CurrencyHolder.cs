using CodeStage.AntiCheat.ObscuredTypes;

namespace GalneLin
{
    /// <summary>
    /// An amount of silver and gold coins: the player's purse, or a price or reward. A purchase
    /// takes the price in one coin type and is refused, with nothing taken, when the purse holds
    /// less than that.
    /// </summary>
    [System.Serializable]
    public class CurrencyHolder
    {
        #region class_members
        private ObscuredInt m_silverCoins;
        private ObscuredInt m_goldCoins;
        #endregion

        #region class_properties
        public ObscuredInt SilverCoins { get { return m_silverCoins; } set { m_silverCoins = value; } }
        public ObscuredInt GoldCoins { get { return m_goldCoins; } set { m_goldCoins = value; } }
        #endregion

        public CurrencyHolder() : this(0, 0)
        {
        }

        /// <summary>
        /// Argument order is silver first, then gold, as in FakeCurrency.
        /// </summary>
        public CurrencyHolder(int a_silver, int a_gold)
        {
            m_silverCoins = a_silver;
            m_goldCoins = a_gold;
        }

        public void Copy(FakeCurrency a_currency)
        {
            m_silverCoins = a_currency.SilverCoins;
            m_goldCoins = a_currency.GoldCoins;
        }

        public void AddCurrency(eCurrencyType a_type, int a_amount)
        {
            if (a_type == eCurrencyType.CURRENCY_SILVER_COINS)
                m_silverCoins = m_silverCoins + a_amount;
            else if (a_type == eCurrencyType.CURRENCY_GOLD_COINS)
                m_goldCoins = m_goldCoins + a_amount;
        }

        public void SubtractCurrency(CurrencyHolder a_amount)
        {
            m_silverCoins = m_silverCoins - a_amount.SilverCoins;
            m_goldCoins = m_goldCoins - a_amount.GoldCoins;
        }

        /// <summary>
        /// Takes the price's coins of the given type; returns false, taking nothing, when there
        /// are not enough of them or the type is not a coin type.
        /// </summary>
        public bool ExecutePurchase(eCurrencyType a_type, CurrencyHolder a_cost)
        {
            if (a_type == eCurrencyType.CURRENCY_SILVER_COINS && m_silverCoins >= a_cost.SilverCoins)
            {
                m_silverCoins = m_silverCoins - a_cost.SilverCoins;
                return true;
            }
            if (a_type == eCurrencyType.CURRENCY_GOLD_COINS && m_goldCoins >= a_cost.GoldCoins)
            {
                m_goldCoins = m_goldCoins - a_cost.GoldCoins;
                return true;
            }
            return false;
        }

        /// <summary>True when this price asks for no coins at all.</summary>
        public bool GetFreeStatus()
        {
            return m_silverCoins == 0 && m_goldCoins == 0;
        }
    }
}
