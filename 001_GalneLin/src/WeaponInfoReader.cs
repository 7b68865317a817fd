/*
 * Reads one equipment asset, fixed at construction, and builds a fresh Equipment from it on each
 * GetWeaponForKey call. The plain fields are copied first, and then two private builders turn the
 * asset's upgrade and battle-use dictionaries into new dictionaries of runtime objects. Each of
 * those objects is constructed with the Equipment being built as its owner.
 */
using System.Collections.Generic;

/// <summary>
/// Converts one EquipmentSO asset (a weapon or an armour) into a runtime Equipment, including its
/// upgrades and battle uses, as ZombieInfoReader does for zombies.
/// </summary>
[System.Serializable]
public class WeaponInfoReader
{
    #region RUNTIME_VARIABLE_DECLARATIONS

    /// <summary>
    /// The only source of data. It is read again on every call, so changes made to the asset show
    /// up in Equipment built afterwards.
    /// </summary>
    private EquipmentSO m_equipmentSo;
    /// <summary>
    /// The Equipment under construction, handed to each upgrade and battle use as their owner. A
    /// later call replaces it, and earlier results stay with their callers.
    /// </summary>
    private Equipment m_equipment;

    #endregion RUNTIME_VARIABLE_DECLARATIONS

    #region CONSTRUCTOR_DESTRUCTOR

    public WeaponInfoReader(EquipmentSO a_equipmentSO)
    {
        // Only the asset is stored here; nothing is read from it until GetWeaponForKey runs.
        m_equipmentSo = a_equipmentSO;
    }
    ~WeaponInfoReader() { }

    #endregion CONSTRUCTOR_DESTRUCTOR

    #region EQUIPMENT_METHODS

    /// <summary>
    /// Each call builds a new Equipment. The Key is taken from the asset's m_key.
    /// </summary>
    public Equipment GetWeaponForKey(string a_weaponKey)
    {
        // m_equipment must be assigned before the upgrade and battle-use builders below run.
        m_equipment = new Equipment();
        m_equipment.Key = m_equipmentSo.m_key;
        m_equipment.EntityType = m_equipmentSo.m_entityType;
        m_equipment.Name = m_equipmentSo.m_name;
        m_equipment.MeshName = m_equipmentSo.m_meshName;
        m_equipment.TextureName = m_equipmentSo.m_textureName;
        m_equipment.IconName = m_equipmentSo.m_iconName;
        m_equipment.ZombieKey = m_equipmentSo.m_zombieKey;
        m_equipment.ZombieType = m_equipmentSo.m_zombieType;
        m_equipment.BaseValue = m_equipmentSo.m_baseValue;
        m_equipment.WranglerLevelReq = m_equipmentSo.m_wranglerLevelReq;
        m_equipment.OfferPercent = m_equipmentSo.m_offerPercent;
        m_equipment.Cost.Copy(m_equipmentSo.m_cost);
        m_equipment.DirectCost.Copy(m_equipmentSo.m_directCost);
        // Both builders run after the plain fields are set. An empty asset dictionary gives an
        // empty dictionary here.
        m_equipment.UpgradeCollection = GetAllUpgrades(m_equipmentSo.m_upgradeCollection);
        m_equipment.BattleUseCollection = GetAllBattleUseData(m_equipmentSo.m_battleUseCollection);

        return m_equipment;
    }

    #endregion EQUIPMENT_METHODS

    #region UPGRADES

    /// <summary>
    /// Keeps the asset dictionary's keys; every entry is owned by m_equipment.
    /// </summary>
    private Dictionary<string, GalneLin.UpgradeBase> GetAllUpgrades(UpgradeDic _data)
    {
        // A new dictionary on each call, so edits to the result never touch the asset's
        // dictionary.
        Dictionary<string, GalneLin.UpgradeBase> l_tempDic = new Dictionary<string, GalneLin.UpgradeBase>();
        foreach (var pair in _data)
        {
            GalneLin.UpgradeBase l_tempobj = new GalneLin.UpgradeBase(m_equipment);
            l_tempobj.LevelIndex = pair.Value.m_levelIndex;
            l_tempobj.LevelIdentifier = pair.Value.m_levelIdentifier;
            l_tempobj.Boost = pair.Value.m_boost;
            l_tempobj.Cost.Copy(pair.Value.m_cost);
            l_tempobj.DeliveryTimer = pair.Value.m_deliveryTimer;
            // The upgrade's DeliveryTimerCost is read from the asset's m_readyToUseTimerCost
            // field.
            l_tempobj.DeliveryTimerCost.Copy(pair.Value.m_readyToUseTimerCost);
            l_tempobj.WranglerLevelReq = pair.Value.m_wranglerLevelReq;
            l_tempobj.Xp = pair.Value.m_xp;
            l_tempobj.LevelGain = pair.Value.m_levelGain;
            l_tempobj.ShouldRegisterUnlock = pair.Value.m_shouldRegisterUnlock;
            l_tempobj.RgaKey = pair.Value.m_rgaKey;

            // Add throws ArgumentException if the same key comes twice.
            l_tempDic.Add(pair.Key, l_tempobj);
        }
        return l_tempDic;
    }

    #endregion UPGRADES

    #region BATTLE_USE

    private Dictionary<string, GalneLin.BattleUseBase> GetAllBattleUseData(BattleUseDic _data)
    {
        Dictionary<string, GalneLin.BattleUseBase> l_tempDic = new Dictionary<string, GalneLin.BattleUseBase>();
        foreach (var pair in _data)
        {
            // Each battle use also gets the Equipment being built as its owner. Unlike upgrades,
            // battle uses also carry a refill timer and its cost.
            GalneLin.BattleUseBase l_tempObj = new GalneLin.BattleUseBase(m_equipment);
            l_tempObj.LevelKey = pair.Value.m_levelKey;
            l_tempObj.BattleUseSlot = pair.Value.m_battleUseSlot;
            l_tempObj.Cost.Copy(pair.Value.m_cost);
            l_tempObj.DeliveryTimer = pair.Value.m_deliveryTimer;
            l_tempObj.DeliveryTimerCost.Copy(pair.Value.m_deliveryTimerCost);
            l_tempObj.RefilTimer = pair.Value.m_refilTimer;
            l_tempObj.RefilTimerCost.Copy(pair.Value.m_refilTimerCost);
            l_tempObj.WranglerLevelReq = pair.Value.m_wranglerLevelReq;
            l_tempObj.Xp = pair.Value.m_xp;

            l_tempDic.Add(pair.Key, l_tempObj);
        }
        return l_tempDic;
    }

    #endregion BATTLE_USE
}
