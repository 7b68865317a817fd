/*
 * Declares an abstract zombie base with no members of its own and a manager base that keeps a list
 * of zombies. Apart from AddZombie, every manager method here is an empty virtual or returns null,
 * so any behaviour comes from overrides.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GalneLin
{
    [System.Serializable]
    public abstract class ZombieBase : MyGameObjectBase
    {
        public ZombieBase()
        {
        }
        ~ZombieBase()
        {
        }

    }

    [System.Serializable]
    public class ZombieManagerBase
    {
        protected List<ZombieBase> m_ZombieList;

        public ZombieManagerBase()
        {
            m_ZombieList = new List<ZombieBase>();
        }
        ~ZombieManagerBase()
        {
        }

        public virtual void AddZombie(ZombieBase a_ZombieBase)
        {
            // List.Contains compares by the type's equality, so adding the same zombie twice keeps
            // one entry.
            if (m_ZombieList != null && !m_ZombieList.Contains(a_ZombieBase))
            {
                m_ZombieList.Add(a_ZombieBase);
            }
        }

        public virtual void AddAllHulkZombies()
        {
        }
        public virtual void AddAllStalkerZombies()
        {
        }
        public virtual void AddAllMaulerZombies()
        {
        }

        public virtual ZombieBase GetZombieByName(string a_Name)
        {
            return null;
        }
        public virtual List<ZombieBase> GetZombiesOfHulkType()
        {
            return null;
        }
        public virtual List<ZombieBase> GetZombiesOfStalkerType()
        {
            return null;
        }
        public virtual List<ZombieBase> GetZombiesOfMaulerType()
        {
            return null;
        }
    }
}
