/*
 * Reads every melee pack's definition once, in the constructor, from an XML text asset.
 * LoadZombieConfigManager must run after the player's inventory exists; it pairs each pack with a
 * fighter built from that inventory, and GetConfigsForZombieKey filters those fighters by zombie.
 * PurchaseMeleePack works on the profile's own zombie config rather than on the pack fighters, so
 * buying changes what the player owns and has equipped.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;
using GalneLin;

/// <summary>
/// The melee packs sold in the lab, read from XMLData/MeleePacks/MeleePackInfo (root/&lt;packKey&gt;/
/// zombie_key, weapon_key, armor_key, name_key, info_key, cost/silver|gold,
/// direct_cost/silver|gold), and the fighter each pack shows: the player's zombie with the pack's
/// weapon and armour.
/// </summary>
[System.Serializable]
public class MeleePackManager
{
    private const string MELEE_PACK_FILE = "XMLData/MeleePacks/MeleePackInfo";

    /// <summary>
    /// Pack definitions read from the file, by pack key; the constructor fills it and nothing in
    /// this class adds to it later.
    /// </summary>
    private Dictionary<string, MeleePackDefination> m_meleePackContainer;
    /// <summary>
    /// Pack key to fighter. It is empty until LoadZombieConfigManager runs, so
    /// GetConfigsForZombieKey returns nothing before then.
    /// </summary>
    private Dictionary<string, AbstractZombieConfig> m_meleePackConfigs;

    public MeleePackManager()
    {
        m_meleePackContainer = new Dictionary<string, MeleePackDefination>();
        m_meleePackConfigs = new Dictionary<string, AbstractZombieConfig>();
        LoadMeleePacks();
    }
    ~MeleePackManager()
    {
    }

    public Dictionary<string, MeleePackDefination> MeleePackContainer
    {
        get { return m_meleePackContainer; }
    }

    /// <summary>
    /// Builds the fighter of every pack from the player's inventory; the inventory must be
    /// initialized first.
    /// </summary>
    public void LoadZombieConfigManager()
    {
        // A fresh dictionary each call, so calling again after the inventory changes rebuilds
        // every fighter instead of failing on keys already added.
        m_meleePackConfigs = new Dictionary<string, AbstractZombieConfig>();
        DataWareHouse l_inventory = GameManager.Instance.PlayerProfile.Inventory;
        foreach (KeyValuePair<string, MeleePackDefination> pair in m_meleePackContainer)
        {
            PlayerZombieConfig l_config = new PlayerZombieConfig((Zombie)l_inventory.ZombieMgr.GetZombieByKey(pair.Value.ZombieKey));
            l_config.MyWeapon = l_inventory.WeaponMgr.GetWeaponFromKey(pair.Value.WeaponKey);
            l_config.MyArmor = l_inventory.ArmorMgr.GetArmorFromKey(pair.Value.ArmorKey);
            m_meleePackConfigs.Add(pair.Key, l_config);
        }
    }

    /// <summary>
    /// The fighters of the packs of this zombie, keyed by pack key.
    /// </summary>
    public Dictionary<string, AbstractZombieConfig> GetConfigsForZombieKey(string a_zombieKey)
    {
        Dictionary<string, AbstractZombieConfig> l_configs = new Dictionary<string, AbstractZombieConfig>();
        foreach (KeyValuePair<string, AbstractZombieConfig> pair in m_meleePackConfigs)
        {
            // Example: packs A and C use zombie z1 and pack B uses z2; asking for z1 returns A and
            // C.
            if (pair.Value.MyZombie.Key == a_zombieKey)
            {
                l_configs.Add(pair.Key, pair.Value);
            }
        }
        return l_configs;
    }

    /// <summary>
    /// Gives the player the pack's zombie and items (the price is already paid) and equips the
    /// items on that zombie.
    /// </summary>
    public void PurchaseMeleePack(string a_meleePackKey)
    {
        // An unknown pack key throws KeyNotFoundException here, before anything is bought.
        MeleePackDefination l_pack = m_meleePackContainer[a_meleePackKey];
        ZombieConfigManager l_configMgr = GameManager.Instance.PlayerProfile.ZombieConfigMgr;
        PlayerZombieConfig l_config = l_configMgr.GetZombieConfigByKey(l_pack.ZombieKey);

        l_config.MyZombie.PurchaseZombie();

        Equipment l_weapon = GameManager.Instance.PlayerProfile.Inventory.WeaponMgr.GetWeaponFromKey(l_pack.WeaponKey);
        // A pack whose weapon key is not in the inventory still gives its zombie and only skips
        // the weapon step; the armour step below works the same way.
        if (l_weapon != null)
        {
            // The item is marked purchased first, then equipped and saved, so the saved loadout
            // refers to an item the player owns.
            GiveEquipment(l_weapon);
            l_config.SetEquippedWeaponFromKey(l_weapon.Key);
            l_config.SaveEquippedWeapon();
        }
        Equipment l_armor = GameManager.Instance.PlayerProfile.Inventory.ArmorMgr.GetArmorFromKey(l_pack.ArmorKey);
        if (l_armor != null)
        {
            GiveEquipment(l_armor);
            l_config.SetEquippedArmorFromKey(l_armor.Key);
            l_config.SaveEquippedArmor();
        }
    }

    private void GiveEquipment(Equipment a_equipment)
    {
        a_equipment.IsLocked = false;
        a_equipment.IsPurchased = true;
        a_equipment.SavePurchaseStatus();
    }

    private void LoadMeleePacks()
    {
        TextAsset l_asset = Resources.Load(MELEE_PACK_FILE) as TextAsset;
        XmlDocument l_xml = new XmlDocument();
        // With no resolver, the parser fetches no external DTD or entity while loading.
        l_xml.XmlResolver = null;
        l_xml.LoadXml(l_asset.text);

        foreach (XmlNode l_node in l_xml.DocumentElement.ChildNodes)
        {
            // Skips comments and whitespace nodes so only pack elements become packs.
            if (l_node.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            MeleePackDefination l_pack = new MeleePackDefination(l_node.Name);
            l_pack.ZombieKey = GetText(l_node, "zombie_key");
            l_pack.WeaponKey = GetText(l_node, "weapon_key");
            l_pack.ArmorKey = GetText(l_node, "armor_key");
            l_pack.MeleeNameKey = GetText(l_node, "name_key");
            l_pack.InfoKey = GetText(l_node, "info_key");
            l_pack.Cost.SilverCoins = GetInt(l_node, "cost/silver");
            l_pack.Cost.GoldCoins = GetInt(l_node, "cost/gold");
            l_pack.DirectCost.SilverCoins = GetInt(l_node, "direct_cost/silver");
            l_pack.DirectCost.GoldCoins = GetInt(l_node, "direct_cost/gold");
            // Add throws when two packs share a key, so pack keys must be unique in the file.
            m_meleePackContainer.Add(l_pack.Key, l_pack);
        }
    }

    private static string GetText(XmlNode a_node, string a_path)
    {
        // Every listed path must exist under the pack; a missing element makes SelectSingleNode
        // return null and the read throw.
        return a_node.SelectSingleNode(a_path).InnerText.Trim();
    }

    private static int GetInt(XmlNode a_node, string a_path)
    {
        // Invariant culture makes the number parse the same whatever the device's locale.
        return int.Parse(GetText(a_node, a_path), CultureInfo.InvariantCulture);
    }
}
