/*
 * Ties a BattleUseBase entry to a Zombie by passing it to the base constructor and adds nothing
 * else.
 */
namespace GalneLin
{
    [System.Serializable]
    public class ZombieBattleUse : BattleUseBase
    {
        #region CONSTRUCTOR
        public ZombieBattleUse(Zombie a_zombieReff)
            : base(a_zombieReff)
        {

        }
        ~ZombieBattleUse()
        {
        }
        #endregion
    }
}
