/*
 * Builds and holds every zombie, keyed by asset file name, and answers queries over them.
 * Initialize must run first: it creates the collection that the constructor leaves null. It loads
 * one ZombieSO per name from the meta info list and turns each into a Zombie through
 * ZombieInfoReader. The query methods cast each stored value to Zombie, so every entry must really
 * be one. The class also keeps three per-type dictionaries of move lock flags and hands them out
 * by reference.
 */
using System.Collections.Generic;
using Custom.UFE;
using UnityEngine;

namespace GalneLin
{
    [System.Serializable]
    public class ZombieManager
    {
        #region VARIABLE_DECLARATIONS
        /// <summary>
        /// Stays null until Initialize or the setter assigns it, so every query method throws
        /// NullReferenceException if called before then.
        /// </summary>
        private Dictionary<string, ZombieBase> m_ZombieCollection;

        /// <summary>
        /// Created empty by the constructor and never filled in this class; callers get the live
        /// dictionaries through the getters or GetLockListOfType, so any change they make is seen
        /// by all other callers.
        /// </summary>
        private Dictionary<eAnimationMovesState, bool> m_bruteLockList;
        private Dictionary<eAnimationMovesState, bool> m_maulerLockList;
        private Dictionary<eAnimationMovesState, bool> m_stalkerLockList;

        #endregion VARIABLE_DECLARATIONS

        public ZombieManager()
        {
            m_bruteLockList = new Dictionary<eAnimationMovesState,bool>();
            m_maulerLockList = new Dictionary<eAnimationMovesState, bool>();
            m_stalkerLockList = new Dictionary<eAnimationMovesState, bool>();
        }

        #region DATA_ACCESSORS
        public Dictionary<string, ZombieBase> ZombieCollection
        {
            get { return m_ZombieCollection; }
            set { m_ZombieCollection = value; }
        }

        public Dictionary<eAnimationMovesState, bool> BruteLockList
        {
            get { return m_bruteLockList; }
        }

        public Dictionary<eAnimationMovesState, bool> MaulerLockList
        {
            get { return m_maulerLockList; }
        }

        public Dictionary<eAnimationMovesState, bool> StalkerLockList
        {
            get { return m_stalkerLockList; }
        }
        #endregion DATA_ACCESSORS
        
        ~ZombieManager()
        {
            m_ZombieCollection = null;

            m_bruteLockList = null;
            m_maulerLockList = null;
            m_stalkerLockList = null;
        }

        #region ZOMBIE_MANAGER_FUNCTIONS

        /// <summary>
        /// Each call replaces the whole collection, so zombies from an earlier call are dropped. If
        /// a loaded asset is not a ZombieSO, the as cast gives null and the reader then throws. A
        /// name that appears twice in the list makes Add throw ArgumentException.
        /// </summary>
        public void Initialize()
        {
            // instantiate zombie collection object
            m_ZombieCollection = new Dictionary<string, ZombieBase>();

            // get the file names of all assets of type Zombie Scriptable
            List<string> nameList = GameManager.Instance.MyMetaInfoManager.GetFileNameList(eMetaInfo.ZOMBIE);

            for (int i = 0; i < nameList.Count; i++)
            {
                ZombieSO tempSO = AssetBundles.LoadResource("XMLData/Zombies/" + nameList[i]) as ZombieSO;
                ZombieInfoReader tempinforeader = new ZombieInfoReader(tempSO);
                // The dictionary key is the file name, while the zombie's own Key comes from the
                // asset's m_key field, so the two can differ.
                m_ZombieCollection.Add(nameList[i], (ZombieBase)tempinforeader.GetZombieForKey(nameList[i], this));
            }
        }

        /// <summary>
        /// Returns null for a missing key instead of throwing; a null key still throws from
        /// ContainsKey.
        /// </summary>
        public ZombieBase GetZombieByKey(string a_key)
        {
            return m_ZombieCollection.ContainsKey(a_key) ? m_ZombieCollection[a_key] : null;
        }

        /// <summary>
        /// Initializes each zombie and then clears IsWarehouseZombie on it.
        /// </summary>
        public void InitializeAllZombies()
        {
            foreach (var pair in m_ZombieCollection)
            {
                ((Zombie)pair.Value).Initialize();
                ((Zombie)pair.Value).IsWarehouseZombie = false;
            }
        }

        /// <summary>
        /// Returns a new dictionary on each call, so adding to it or removing from it leaves the
        /// collection alone, but the zombie objects are the same ones. The result is empty when no
        /// zombie has the type.
        /// </summary>
        public Dictionary<string, ZombieBase> GetAllZombiesOfType(eZombieType a_ZombieType)
        {
            Dictionary<string, ZombieBase> tempDic = new Dictionary<string, ZombieBase>();
            foreach (var pair in m_ZombieCollection)
            {
                if (((Zombie)pair.Value).Type == a_ZombieType)
                    tempDic.Add(pair.Key, pair.Value);
            }
            return tempDic;
        }

        /// <summary>
        /// The running maximum starts at 0, so an empty collection or all values at or below 0 give
        /// 0; upgrade values 3, 5 and 2 give 5.
        /// </summary>
        public int GetMaxHealthValueForZombies()
        {
            int l_tempValue = 0;
            foreach (var pair in m_ZombieCollection)
            {
                Zombie l_tempZombie = ((Zombie)pair.Value);
                int l_tempCheckValue = l_tempZombie.MaxHealthUpgradeValue;
                if (l_tempCheckValue > l_tempValue)
                {
                    l_tempValue = l_tempCheckValue;
                }
            }
            return l_tempValue;
        }

        /// <summary>
        /// Same scan as GetMaxHealthValueForZombies, over MaxDamageUpgradeValue.
        /// </summary>
        public int GetMaxDamageValueForZombies()
        {
            int l_tempValue = 0;
            foreach (var pair in m_ZombieCollection)
            {
                Zombie l_tempZombie = ((Zombie)pair.Value);
                int l_tempCheckValue = l_tempZombie.MaxDamageUpgradeValue;
                if (l_tempCheckValue > l_tempValue)
                {
                    l_tempValue = l_tempCheckValue;
                }
            }
            return l_tempValue;
        }

        /// <summary>
        /// Counts zombies whose IsPurchased is true; zombies that are not purchased are skipped.
        /// </summary>
        public int GetPurchasedItemCount()
        {
            int l_tempCount = 0;
            foreach (var pair in m_ZombieCollection)
            {
                if (((Zombie)pair.Value).IsPurchased)
                {
                    l_tempCount++;
                }
            }
            return l_tempCount;
        }

        /// <summary>
        /// Hands back the live dictionary for BRUTE, MAULER or STALKER, and null for any other
        /// type, so callers must check for null.
        /// </summary>
        public Dictionary<eAnimationMovesState, bool> GetLockListOfType(eZombieType a_zombieType)
        {
            Dictionary<eAnimationMovesState, bool> l_dictionary = null;
            if (a_zombieType == eZombieType.BRUTE)
            {
                l_dictionary = BruteLockList;
            }
            else if (a_zombieType == eZombieType.MAULER)
            {
                l_dictionary = MaulerLockList;
            }
            else if (a_zombieType == eZombieType.STALKER)
            {
                l_dictionary = StalkerLockList;
            }
            else
            {
                return null;
            }
            return l_dictionary;
        }
        
        #region REFILL_STATES_MANAGER
        /// <summary>
        /// Returns the largest GetTimeToFillAllSlots among purchased zombies, or 0 when none are
        /// purchased; fill times 30, 120 and 45 give 120. Zombies that are not purchased are
        /// ignored.
        /// </summary>
        public int MinTimeToFillAllBrains()
        {
            int l_tempTimer = 0;
            foreach (var item in ZombieCollection)
            {
                if (((Zombie)(item.Value)).IsPurchased)
                {
                    if (((Zombie)(item.Value)).GetTimeToFillAllSlots() > l_tempTimer)
                        l_tempTimer = ((Zombie)(item.Value)).GetTimeToFillAllSlots();
                }
            }
            Debug.Log("timer brain : " + l_tempTimer);
            return l_tempTimer;
        }

        /// <summary>
        /// Looks only at each purchased zombie's current health upgrade and returns the largest
        /// DeliveryTimeRemaining. The int cast drops any fraction, so 12.7 becomes 12, and the
        /// result is 0 when nothing is purchased.
        /// </summary>
        public int MinTimeToUpgradeComplete()
        {
            int l_tempTimer = 0;
            foreach (var item in ZombieCollection)
            {
                if (((Zombie)(item.Value)).IsPurchased)
                {
                    if (((Zombie)(item.Value)).CurrentHealthUpgradeLevel.DeliveryTimeRemaining > l_tempTimer)
                        l_tempTimer = (int)((Zombie)(item.Value)).CurrentHealthUpgradeLevel.DeliveryTimeRemaining;
                }
            }
            return l_tempTimer;
        }
        #endregion REFILL_STATES_MANAGER
        #endregion ZOMBIE_MANAGER_FUNCTIONS
    }
}
