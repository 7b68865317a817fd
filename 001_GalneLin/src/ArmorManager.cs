using System.Collections.Generic;
using GalneLin;

/// <summary>
/// Holds every armour definition keyed by its data file name, as WeaponManager does for weapons.
/// Initialize must run before any lookup, or the collection is null.
/// </summary>
[System.Serializable]
public class ArmorManager
{
    private Dictionary<string, EquipmentBase> m_armorCollection;

    public ArmorManager()
    {
    }

    public Dictionary<string, EquipmentBase> ArmorCollection
    {
        get { return m_armorCollection; }
        set { m_armorCollection = value; }
    }

    ~ArmorManager()
    {
        m_armorCollection = null;
    }

    /// <summary>
    /// Rebuilds the collection from the armour assets named in the meta list.
    /// </summary>
    public void Initialize()
    {
        m_armorCollection = new Dictionary<string, EquipmentBase>();

        List<string> armorFileList = GameManager.Instance.MyMetaInfoManager.GetFileNameList(eMetaInfo.ARMOR);

        for (int indx = 0; indx < armorFileList.Count; ++indx)
        {
            EquipmentSO armorSo = AssetBundles.LoadResource("XMLData/Armors/" + armorFileList[indx]) as EquipmentSO;
            WeaponInfoReader myInfoReader = new WeaponInfoReader(armorSo);
            m_armorCollection.Add(armorFileList[indx], myInfoReader.GetWeaponForKey(armorFileList[indx]));
        }
    }

    /// <summary>
    /// Loads the player's saved state of every armour.
    /// </summary>
    public void InitializeAllArmors()
    {
        foreach (KeyValuePair<string, EquipmentBase> item in m_armorCollection)
        {
            ((Equipment)item.Value).Initialize();
        }
    }

    /// <summary>
    /// Matches on the armour's own Key; null when nothing matches.
    /// </summary>
    public Equipment GetArmorFromKey(string a_key)
    {
        foreach (KeyValuePair<string, EquipmentBase> item in m_armorCollection)
        {
            Equipment armor = (Equipment)item.Value;
            if (armor.Key == a_key)
            {
                return armor;
            }
        }

        return null;
    }
}
