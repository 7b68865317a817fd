/*
 * UpgradeBase subclass that ZombieInfoReader fills from a zombie's damage upgrade data; its
 * constructor only forwards the owning Zombie to the base.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace GalneLin
{
    [System.Serializable]
    public class ZombieDamageUpgrade : UpgradeBase
    {
        #region CONSTRUCTOR__DESTRUCTOR
        public ZombieDamageUpgrade(Zombie a_ZombieRef)
            : base(a_ZombieRef)
        {
        }
        ~ZombieDamageUpgrade()
        {
        }
        #endregion
    }
}
