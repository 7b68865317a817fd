using GalneLin;

/// <summary>
/// The player's fighter for one of the player's zombies: what it has equipped, from the player's
/// inventory, saved per zombie.
/// </summary>
[System.Serializable]
public class PlayerZombieConfig : AbstractZombieConfig
{
    public PlayerZombieConfig(Zombie a_zombie)
        : base(a_zombie)
    {
    }

    private string EquippedWeaponKey
    {
        get { return m_myZombie.Key + "_EquippedWeapon"; }
    }

    private string EquippedArmorKey
    {
        get { return m_myZombie.Key + "_EquippedArmor"; }
    }

    /// <summary>
    /// Takes back the saved weapon and armour.
    /// </summary>
    internal void LoadEquipment()
    {
        SetEquippedWeaponFromKey(DataSaveUtility.Instance.GetString(EquippedWeaponKey, "NULL"));
        SetEquippedArmorFromKey(DataSaveUtility.Instance.GetString(EquippedArmorKey, "NULL"));
    }

    /// <summary>
    /// Equips the player's weapon with this key; an unknown key leaves none.
    /// </summary>
    public void SetEquippedWeaponFromKey(string a_key)
    {
        m_myWeapon = GameManager.Instance.PlayerProfile.Inventory.WeaponMgr.GetWeaponFromKey(a_key);
    }

    public void SetEquippedArmorFromKey(string a_key)
    {
        m_myArmor = GameManager.Instance.PlayerProfile.Inventory.ArmorMgr.GetArmorFromKey(a_key);
    }

    /// <summary>
    /// Only the player's own zombies save (not a catalogue zombie lent for the tutorial).
    /// </summary>
    public void SaveEquippedWeapon()
    {
        if (m_myZombie.IsWarehouseZombie)
        {
            return;
        }
        DataSaveUtility.Instance.SetString(EquippedWeaponKey, m_myWeapon != null ? m_myWeapon.Key : "NULL");
    }

    public void SaveEquippedArmor()
    {
        if (m_myZombie.IsWarehouseZombie)
        {
            return;
        }
        DataSaveUtility.Instance.SetString(EquippedArmorKey, m_myArmor != null ? m_myArmor.Key : "NULL");
    }

    /// <summary>
    /// Removes the weapon and saves that.
    /// </summary>
    public void UnEquipWeapon()
    {
        m_myWeapon = null;
        SaveEquippedWeapon();
    }

    public void UnEquipArmor()
    {
        m_myArmor = null;
        SaveEquippedArmor();
    }
}
