namespace GalneLin
{
    /// <summary>
    /// One battle-use level of a zombie (its brain power) or an equipment (its durability): how
    /// many fights its slots hold, what it costs, and how long and how much one slot refill takes.
    /// Buying it makes it the owner's current level at once.
    /// </summary>
    [System.Serializable]
    public class BattleUseBase
    {
        #region VARIABLE_DECLARATIONS
        private MyGameObjectBase m_owner;

        private string m_levelKey;
        private int m_battleUseSlot;
        private CurrencyHolder m_cost;
        private float m_deliveryTimer;
        private CurrencyHolder m_deliveryTimerCost;
        private float m_refilTimer;
        private CurrencyHolder m_refilTimerCost;
        private int m_wranglerLevelReq;
        private int m_xp;

        private bool m_isPurchased;
        #endregion VARIABLE_DECLARATIONS

        #region CONSTRUCTOR_DESTRUCTOR
        public BattleUseBase(MyGameObjectBase a_owner)
        {
            m_owner = a_owner;
            m_cost = new CurrencyHolder();
            m_deliveryTimerCost = new CurrencyHolder();
            m_refilTimerCost = new CurrencyHolder();
        }
        ~BattleUseBase()
        {
        }
        #endregion CONSTRUCTOR_DESTRUCTOR

        #region DATA_ACCESSORS
        /// <summary>
        /// The key of this level in its owner's battle-use collection.
        /// </summary>
        public string LevelKey
        {
            get { return m_levelKey; }
            set { m_levelKey = value; }
        }

        /// <summary>
        /// Total slots at this level.
        /// </summary>
        public int BattleUseSlot
        {
            get { return m_battleUseSlot; }
            set { m_battleUseSlot = value; }
        }

        public CurrencyHolder Cost
        {
            get { return m_cost; }
            set { m_cost = value; }
        }

        public float DeliveryTimer
        {
            get { return m_deliveryTimer; }
            set { m_deliveryTimer = value; }
        }

        public CurrencyHolder DeliveryTimerCost
        {
            get { return m_deliveryTimerCost; }
            set { m_deliveryTimerCost = value; }
        }

        /// <summary>
        /// Seconds to refill one empty slot.
        /// </summary>
        public float RefilTimer
        {
            get { return m_refilTimer; }
            set { m_refilTimer = value; }
        }

        /// <summary>
        /// Price of filling every empty slot at once.
        /// </summary>
        public CurrencyHolder RefilTimerCost
        {
            get { return m_refilTimerCost; }
            set { m_refilTimerCost = value; }
        }

        public int WranglerLevelReq
        {
            get { return m_wranglerLevelReq; }
            set { m_wranglerLevelReq = value; }
        }

        public int Xp
        {
            get { return m_xp; }
            set { m_xp = value; }
        }

        /// <summary>
        /// Locked while the player's wrangler level is below the level this one asks for.
        /// </summary>
        public bool IsLocked
        {
            get { return m_wranglerLevelReq > (int)GameManager.Instance.PlayerProfile.WranglerInfo.WranglerLevel; }
        }

        /// <summary>
        /// Setting it to true makes this level the owner's current one, saved.
        /// </summary>
        public bool IsPurchased
        {
            get { return m_isPurchased; }
            set
            {
                m_isPurchased = value;
                if (m_isPurchased)
                {
                    m_owner.SetBattleUseFromKey(m_levelKey);
                    m_owner.SaveBattleUseStatus();
                }
            }
        }
        #endregion DATA_ACCESSORS

        /// <summary>
        /// Sets the state from the owner's current level without saving.
        /// </summary>
        internal void SetPurchasedStatus(bool a_isPurchased)
        {
            m_isPurchased = a_isPurchased;
        }
    }
}
