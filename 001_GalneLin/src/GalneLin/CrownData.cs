using System;

namespace GalneLin
{
    /// <summary>
    /// One crown of a league: won by beating the league's boss fight with a given zombie, after
    /// which its reward can be claimed once. Its lock and claim flags are saved under the crown's
    /// key ("&lt;key&gt;_isLocked", default locked, and "&lt;key&gt;_isRewardClaimed").
    /// </summary>
    [Serializable]
    public class CrownData
    {
        #region Attributes

        public string m_key;
        public string m_zombieKey;
        public bool m_isLocked;
        public bool m_isRewardClaimed;
        public CurrencyHolder m_reward;

        #endregion

        #region Initialization

        /// <summary>
        /// Reads the crown's saved flags.
        /// </summary>
        public CrownData(string a_key, string a_zombieKey, CurrencyHolder a_reward)
        {
            m_key = a_key;
            m_zombieKey = a_zombieKey;
            m_reward = a_reward;
            m_isLocked = DataSaveUtility.Instance.GetBool(LockKey, true);
            m_isRewardClaimed = DataSaveUtility.Instance.GetBool(RewardClaimedKey, false);
        }

        #endregion

        #region Properties

        private string LockKey
        {
            get { return m_key + "_isLocked"; }
        }

        private string RewardClaimedKey
        {
            get { return m_key + "_isRewardClaimed"; }
        }

        #endregion

        #region Public_Functions

        /// <summary>
        /// Claiming the reward the first time pays it into the player's coins, and both are saved.
        /// A negative amount (-9 marks none) pays nothing of that coin.
        /// </summary>
        public void SaveRewardClaimed(bool a_isClaimed)
        {
            if (a_isClaimed && !m_isRewardClaimed)
            {
                PlayerProfile l_profile = GameManager.Instance.PlayerProfile;
                if (m_reward.SilverCoins > 0)
                {
                    l_profile.Currency.AddCurrency(eCurrencyType.CURRENCY_SILVER_COINS, m_reward.SilverCoins);
                }
                if (m_reward.GoldCoins > 0)
                {
                    l_profile.Currency.AddCurrency(eCurrencyType.CURRENCY_GOLD_COINS, m_reward.GoldCoins);
                }
                l_profile.SavePlayerCurrency();
            }
            m_isRewardClaimed = a_isClaimed;
            DataSaveUtility.Instance.SetBool(RewardClaimedKey, m_isRewardClaimed);
        }

        /// <summary>
        /// Opens the crown (the boss was beaten with its zombie) and saves it.
        /// </summary>
        internal void SaveUnLockStatus(bool a_isUnLocked)
        {
            m_isLocked = !a_isUnLocked;
            DataSaveUtility.Instance.SetBool(LockKey, m_isLocked);
        }

        #endregion
    }
}
