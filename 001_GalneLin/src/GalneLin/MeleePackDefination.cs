namespace GalneLin
{
    /// <summary>
    /// A melee pack: a zombie sold together with a weapon (and possibly an armour) at one price,
    /// with its own name and description text keys.
    /// </summary>
    [System.Serializable]
    public class MeleePackDefination
    {
        private string m_key;
        private string m_zombieKey;
        private string m_weaponKey;
        private string m_armorKey;
        private string m_meleeNameKey;
        private string m_infoKey;
        private CurrencyHolder m_cost;
        private CurrencyHolder m_directCost;

        public MeleePackDefination(string a_key)
        {
            m_key = a_key;
            m_cost = new CurrencyHolder();
            m_directCost = new CurrencyHolder();
        }

        public string Key
        {
            get { return m_key; }
        }

        public string ZombieKey
        {
            get { return m_zombieKey; }
            set { m_zombieKey = value; }
        }

        /// <summary>
        /// "NULL" when the pack has no weapon.
        /// </summary>
        public string WeaponKey
        {
            get { return m_weaponKey; }
            set { m_weaponKey = value; }
        }

        /// <summary>
        /// "NULL" when the pack has no armour.
        /// </summary>
        public string ArmorKey
        {
            get { return m_armorKey; }
            set { m_armorKey = value; }
        }

        public string MeleeNameKey
        {
            get { return m_meleeNameKey; }
            set { m_meleeNameKey = value; }
        }

        public string InfoKey
        {
            get { return m_infoKey; }
            set { m_infoKey = value; }
        }

        /// <summary>
        /// Price once the zombie is unlocked.
        /// </summary>
        public CurrencyHolder Cost
        {
            get { return m_cost; }
        }

        /// <summary>
        /// Price while the zombie is still locked.
        /// </summary>
        public CurrencyHolder DirectCost
        {
            get { return m_directCost; }
        }
    }
}
