using System.Collections.Generic;

namespace GalneLin
{
    /// <summary>
    /// The player's fighters: one PlayerZombieConfig per zombie of the player's inventory, the one
    /// selected for fights (null until the player has chosen one) and, while another is lent for a
    /// try-out or the tutorial, the player's own selection kept aside.
    /// </summary>
    [System.Serializable]
    public class ZombieConfigManager
    {
        #region VARIABLE_DECLARATIONS
        private const string SELECTED_ZOMBIE_KEY = "PP_SelectedZombie";

        private Dictionary<string, AbstractZombieConfig> m_zombieConfigCollection;
        private PlayerZombieConfig m_selectedZombieConfig;
        private PlayerZombieConfig m_temporaryZombieConfig;
        #endregion VARIABLE_DECLARATIONS

        public ZombieConfigManager()
        {
            m_zombieConfigCollection = new Dictionary<string, AbstractZombieConfig>();
        }
        ~ZombieConfigManager()
        {
        }

        #region DATA_ACCESSORS
        public Dictionary<string, AbstractZombieConfig> ZombieConfigCollection
        {
            get { return m_zombieConfigCollection; }
        }

        public PlayerZombieConfig SelectedZombieConfig
        {
            get { return m_selectedZombieConfig; }
            set { m_selectedZombieConfig = value; }
        }

        public PlayerZombieConfig TemporaryZombieConfig
        {
            get { return m_temporaryZombieConfig; }
            set { m_temporaryZombieConfig = value; }
        }
        #endregion DATA_ACCESSORS

        #region CONFIG_METHODS
        /// <summary>
        /// Builds a config per inventory zombie with its saved equipment, then restores the saved
        /// selection. The inventory must be initialized first.
        /// </summary>
        public void Initialize()
        {
            m_zombieConfigCollection = new Dictionary<string, AbstractZombieConfig>();
            foreach (KeyValuePair<string, ZombieBase> pair in GameManager.Instance.PlayerProfile.Inventory.ZombieMgr.ZombieCollection)
            {
                PlayerZombieConfig l_config = new PlayerZombieConfig((Zombie)pair.Value);
                l_config.LoadEquipment();
                m_zombieConfigCollection.Add(pair.Key, l_config);
            }
            m_selectedZombieConfig = GetZombieConfigByKey(DataSaveUtility.Instance.GetString(SELECTED_ZOMBIE_KEY, "NULL"));
        }

        /// <summary>
        /// The config of the zombie with this key; null for an unknown key.
        /// </summary>
        public PlayerZombieConfig GetZombieConfigByKey(string a_key)
        {
            AbstractZombieConfig l_config;
            m_zombieConfigCollection.TryGetValue(a_key, out l_config);
            return (PlayerZombieConfig)l_config;
        }

        public Dictionary<string, AbstractZombieConfig> GetAllZombieConfigsOfType(eZombieType a_zombieType)
        {
            Dictionary<string, AbstractZombieConfig> l_configs = new Dictionary<string, AbstractZombieConfig>();
            foreach (KeyValuePair<string, AbstractZombieConfig> pair in m_zombieConfigCollection)
            {
                if (pair.Value.MyZombie.Type == a_zombieType)
                {
                    l_configs.Add(pair.Key, pair.Value);
                }
            }
            return l_configs;
        }

        /// <summary>
        /// A catalogue zombie lent for the tutorial is never saved as the selection.
        /// </summary>
        public void SaveSelectedZombie()
        {
            if (m_selectedZombieConfig != null && m_selectedZombieConfig.MyZombie.IsWarehouseZombie)
            {
                return;
            }
            DataSaveUtility.Instance.SetString(SELECTED_ZOMBIE_KEY, m_selectedZombieConfig != null ? m_selectedZombieConfig.MyZombie.Key : "NULL");
        }
        #endregion CONFIG_METHODS
    }
}
