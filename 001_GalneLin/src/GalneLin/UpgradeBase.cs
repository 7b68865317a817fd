using UnityEngine;

namespace GalneLin
{
    /// <summary>
    /// One upgrade level of a zombie or an equipment (its health, damage or durability value).
    /// Buying it with silver coins starts a delivery timer; with gold coins, or once the timer is
    /// over, it is delivered and its owner moves to it. A purchase waiting for delivery is kept
    /// across launches.
    /// </summary>
    [System.Serializable]
    public class UpgradeBase
    {
        #region VARIABLE_DECLARATIONS
        private MyGameObjectBase m_owner;

        private int m_levelIndex;
        private string m_levelIdentifier;
        private float m_boost;
        private CurrencyHolder m_cost;
        private float m_deliveryTimer;
        private CurrencyHolder m_deliveryTimerCost;
        private int m_wranglerLevelReq;
        private int m_xp;
        private int m_levelGain;
        private bool m_shouldRegisterUnlock;
        private string m_rgaKey;

        private bool m_isPurchased;
        private bool m_isDelivered;
        #endregion VARIABLE_DECLARATIONS

        #region CONSTRUCTOR_DESTRUCTOR
        public UpgradeBase(MyGameObjectBase a_owner)
        {
            m_owner = a_owner;
            m_cost = new CurrencyHolder();
            m_deliveryTimerCost = new CurrencyHolder();
        }
        ~UpgradeBase()
        {
        }
        #endregion CONSTRUCTOR_DESTRUCTOR

        #region DATA_ACCESSORS
        public int LevelIndex
        {
            get { return m_levelIndex; }
            set { m_levelIndex = value; }
        }

        /// <summary>
        /// The key of this level in its owner's upgrade collection.
        /// </summary>
        public string LevelIdentifier
        {
            get { return m_levelIdentifier; }
            set { m_levelIdentifier = value; }
        }

        /// <summary>
        /// What this level adds to the owner's base value.
        /// </summary>
        public float Boost
        {
            get { return m_boost; }
            set { m_boost = value; }
        }

        public CurrencyHolder Cost
        {
            get { return m_cost; }
            set { m_cost = value; }
        }

        /// <summary>
        /// Delivery time in seconds after a silver purchase.
        /// </summary>
        public float DeliveryTimer
        {
            get { return m_deliveryTimer; }
            set { m_deliveryTimer = value; }
        }

        /// <summary>
        /// Price of delivering at once, for the whole delivery time.
        /// </summary>
        public CurrencyHolder DeliveryTimerCost
        {
            get { return m_deliveryTimerCost; }
            set { m_deliveryTimerCost = value; }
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
        /// The owner's level gained up to and including this level.
        /// </summary>
        public int LevelGain
        {
            get { return m_levelGain; }
            set { m_levelGain = value; }
        }

        public bool ShouldRegisterUnlock
        {
            get { return m_shouldRegisterUnlock; }
            set { m_shouldRegisterUnlock = value; }
        }

        public string RgaKey
        {
            get { return m_rgaKey; }
            set { m_rgaKey = value; }
        }

        /// <summary>
        /// Locked while the player's wrangler level is below the level this upgrade asks for.
        /// </summary>
        public bool IsLocked
        {
            get { return m_wranglerLevelReq > (int)GameManager.Instance.PlayerProfile.WranglerInfo.WranglerLevel; }
        }

        /// <summary>
        /// Setting it to true is a silver purchase: it is saved and the delivery timer starts.
        /// </summary>
        public bool IsPurchased
        {
            get { return m_isPurchased; }
            set
            {
                m_isPurchased = value;
                SavePurchaseStatus();
                if (m_isPurchased && !m_isDelivered)
                {
                    StartDeliveryTimer(m_deliveryTimer);
                }
            }
        }

        public bool IsDelivered
        {
            get { return m_isDelivered; }
        }

        /// <summary>
        /// Seconds left before delivery; 0 when not waiting for delivery.
        /// </summary>
        public float DeliveryTimeRemaining
        {
            get { return GetDeliveryTimerRemaining(); }
        }

        private string DeliveryTimerKey
        {
            get { return m_levelIdentifier + "_DeliveryTimer"; }
        }

        private string PurchaseStatusKey
        {
            get { return m_levelIdentifier + "_isPurchased"; }
        }
        #endregion DATA_ACCESSORS

        #region UPGRADE_METHODS
        /// <summary>
        /// A gold purchase is delivered at once; any other currency starts the delivery timer.
        /// </summary>
        public void SetPurchaseStatus(bool a_isPurchased, eCurrencyType a_currencyType)
        {
            if (a_isPurchased && a_currencyType == eCurrencyType.CURRENCY_GOLD_COINS)
            {
                m_isPurchased = true;
                ForceUpgrade();
            }
            else
            {
                IsPurchased = a_isPurchased;
            }
        }

        public float GetDeliveryTimerRemaining()
        {
            if (!m_isPurchased || m_isDelivered)
            {
                return 0f;
            }
            return Mathf.Max(0f, GameManager.Instance.TimerMgr.GetTimeRemainingInSeconds(DeliveryTimerKey));
        }

        /// <summary>
        /// Delivers now, whatever time is left on the timer.
        /// </summary>
        public void ForceUpgrade()
        {
            if (m_isDelivered)
            {
                return;
            }
            m_isPurchased = true;
            m_isDelivered = true;
            SavePurchaseStatus();
            m_owner.UpgradeTimerOver();
        }

        /// <summary>
        /// Sets the state from the owner's current level without saving: levels up to the current
        /// one are bought and delivered, later ones are not.
        /// </summary>
        internal void SetDeliveredStatus(bool a_isDelivered)
        {
            m_isPurchased = a_isDelivered;
            m_isDelivered = a_isDelivered;
        }

        /// <summary>
        /// Restores a purchase that was waiting for delivery when the game was left: the timer is
        /// registered again with the time it still has (none when it ran out meanwhile).
        /// </summary>
        internal void LoadPurchaseStatus()
        {
            if (m_isDelivered || !DataSaveUtility.Instance.GetBool(PurchaseStatusKey, false))
            {
                return;
            }
            m_isPurchased = true;
            StartDeliveryTimer(Mathf.Max(0f, GameManager.Instance.TimerMgr.GetTimeRemainingInSeconds(DeliveryTimerKey)));
        }

        private void StartDeliveryTimer(float a_seconds)
        {
            GameManager.Instance.TimerMgr.RegisterTimeEvent(DeliveryTimerKey, OnDeliveryTimerOver, TimerManager.eUnitType.SECONDS, Mathf.CeilToInt(a_seconds), true);
        }

        private void OnDeliveryTimerOver()
        {
            if (m_isPurchased && !m_isDelivered)
            {
                ForceUpgrade();
            }
        }

        /// <summary>
        /// Only a purchase still waiting for delivery is kept; a delivered level is known from the
        /// owner's saved current level.
        /// </summary>
        private void SavePurchaseStatus()
        {
            DataSaveUtility.Instance.SetBool(PurchaseStatusKey, m_isPurchased && !m_isDelivered);
        }
        #endregion UPGRADE_METHODS
    }
}
