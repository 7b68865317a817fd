/*
 * Holds every weapon, keyed by the file name from the meta-info weapon list and loaded from asset
 * bundle data. Initialize must run before the queries. Each query scans the whole collection and
 * casts every entry to Equipment.
 */
using UnityEngine;
using System.Collections.Generic;
using GalneLin;

namespace GalneLin
{
    [System.Serializable]
	public class WeaponManager
    {

        private Dictionary<string, EquipmentBase> m_weaponCollection;
        

        public WeaponManager()
        {

        }

        public Dictionary<string, EquipmentBase> WeaponCollection
        {
			get{ return m_weaponCollection;}	
            set{ m_weaponCollection = value;}
        }


        ~WeaponManager()
        {
            m_weaponCollection = null;
        }

        public void Initialize()
        {
            // The collection is rebuilt on each call. A file name listed twice makes Add throw.
            m_weaponCollection = new Dictionary<string, EquipmentBase>();

            List<string> weaponFileList = GameManager.Instance.MyMetaInfoManager.GetFileNameList(eMetaInfo.WEAPON);

            for (int indx = 0; indx < weaponFileList.Count; ++indx)
            {
                EquipmentSO weaponSo = AssetBundles.LoadResource("XMLData/Weapons/" + weaponFileList[indx]) as EquipmentSO;
                WeaponInfoReader myInfoReader = new WeaponInfoReader(weaponSo);
                // The dictionary key is the file name, while GetWeaponFromKey matches on
                // weapon.Key, so lookups scan rather than index.
                m_weaponCollection.Add(weaponFileList[indx], myInfoReader.GetWeaponForKey(weaponFileList[indx]));
            }

        }
        public void InitializeAllWeapons() {

            foreach(KeyValuePair<string, EquipmentBase> item in m_weaponCollection)
            {
				((Equipment) item.Value).Initialize();
            }
        }

        /// <summary>
        /// Returns the largest MaxUpgradeValue over all weapons. It returns 0 when the collection
        /// is empty or every value is 0 or less.
        /// </summary>
        public int GetMaxHealthValueForWeapon()
        {
            int maxhealth = 0;

            foreach (var weapon in m_weaponCollection)
            {
                Equipment currentWep = (Equipment)weapon.Value; 
                int currentWepMaxUpgradeVal = currentWep.MaxUpgradeValue;
                if (currentWepMaxUpgradeVal>maxhealth)
                {
                    maxhealth = currentWepMaxUpgradeVal;
                }
            }

            return maxhealth;
        }

        /// <summary>
        /// Returns the first weapon whose Key matches, in dictionary enumeration order, or null if
        /// none does.
        /// </summary>
        public Equipment GetWeaponFromKey(string a_key)
        {
            foreach(KeyValuePair<string, EquipmentBase> item in m_weaponCollection)
            {
				Equipment weapon = (Equipment) item.Value;
                if (weapon.Key == a_key)
                {
                    return weapon;
                }
            }

            return null;
        }

        public int GetPurchasedItemCount() {

            int count = 0;
            foreach (KeyValuePair<string, EquipmentBase> item in m_weaponCollection)
            {
                if (((Equipment)item.Value).IsPurchased)
                    count++;
            }

            return count;
        }

        // Return the weapon with the least value for a specific Zombie type as string

        public string GetCheapestWeaponKey(eZombieType a_zombieType)
        {
            string cheapestWeaponKey = "NULL";
            Equipment weaponRef = null;
			foreach(KeyValuePair<string, EquipmentBase> item in m_weaponCollection)
            {
                // Only unpurchased weapons of the given zombie type with a silver cost above 0 are
                // considered.
                if(!((Equipment) item.Value).IsPurchased &&  ((Equipment) item.Value).ZombieType == a_zombieType && (int)((Equipment) item.Value).Cost.SilverCoins > 0)
                {
                    if (weaponRef == null)
                    {
                        weaponRef = (Equipment) item.Value;
                    }
                    else if(weaponRef.Cost.SilverCoins > ((Equipment) item.Value).Cost.SilverCoins)
                    {
                        weaponRef = (Equipment) item.Value;
                    }
                }
            }

            if (weaponRef != null)
            {
                cheapestWeaponKey = weaponRef.Key;
            }
            return cheapestWeaponKey;
        }
    }

}
