namespace GalneLin
{
    /// <summary>
    /// A fighter as it goes into a fight: a zombie with the weapon and armour it carries (either
    /// may be null).
    /// </summary>
    [System.Serializable]
    public abstract class AbstractZombieConfig
    {
        protected Zombie m_myZombie;
        protected Equipment m_myWeapon;
        protected Equipment m_myArmor;

        public AbstractZombieConfig(Zombie a_zombie)
        {
            m_myZombie = a_zombie;
        }

        public Zombie MyZombie
        {
            get { return m_myZombie; }
        }

        public Equipment MyWeapon
        {
            get { return m_myWeapon; }
            set { m_myWeapon = value; }
        }

        public Equipment MyArmor
        {
            get { return m_myArmor; }
            set { m_myArmor = value; }
        }
    }
}
