using GalneLin;

/// <summary>
/// The opponent's fighter for a fight: the catalogue zombie, weapon and armour its definition
/// names, at the upgrade levels the definition gives ("NULL" for none).
/// </summary>
[System.Serializable]
public class OpponentZombieConfig : AbstractZombieConfig
{
    public OpponentZombieConfig(OppZombieConfigDefinition a_definition)
        : base((Zombie)GameManager.Instance.WareHouse.ZombieMgr.GetZombieByKey(a_definition.ZombieKey))
    {
        m_myZombie.SetUpgradeFromKey(a_definition.ZombieHealthUpgradeKey);
        m_myZombie.SetUpgradeFromKey(a_definition.ZombieDamageUpgradeKey);
        m_myZombie.SpecialList[0].SetUpgradeFromKey(a_definition.Sp1_Key);
        m_myZombie.SpecialList[1].SetUpgradeFromKey(a_definition.Sp2_Key);
        m_myZombie.SpecialList[2].SetUpgradeFromKey(a_definition.Sp3_Key);

        m_myWeapon = GameManager.Instance.WareHouse.WeaponMgr.GetWeaponFromKey(a_definition.WeaponKey);
        if (m_myWeapon != null)
        {
            m_myWeapon.SetUpgradeFromKey(a_definition.WeaponUpgradeKey);
        }
        m_myArmor = GameManager.Instance.WareHouse.ArmorMgr.GetArmorFromKey(a_definition.ArmorKey);
        if (m_myArmor != null)
        {
            m_myArmor.SetUpgradeFromKey(a_definition.ArmorUpgradeKey);
        }
    }
}
