/*
 * UpgradeBase subclass that ZombieInfoReader fills from a zombie's health upgrade data; its
 * constructor only forwards the owning Zombie to the base.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace GalneLin
{
    [System.Serializable]
    public class ZombieHealthUpgrade : UpgradeBase
    {
        #region CONSTRUCTOR__DESTRUCTOR
        public ZombieHealthUpgrade(Zombie a_ZombieRef)
            : base(a_ZombieRef)
        {
        }
        ~ZombieHealthUpgrade()
        {
        }
        #endregion
    }
}
