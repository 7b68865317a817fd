/*
 * Turns one ZombieSO asset into a runtime GalneLin.Zombie. GetZombieForKey creates the zombie,
 * copies its scalar fields and converts each asset collection through private builders. The
 * builders read m_zombie to set the owner of each upgrade and battle-use object, so they only give
 * the right owner while GetZombieForKey runs, after m_zombie is assigned. Each call builds a new
 * Zombie and overwrites m_zombie, so one reader made for one asset yields a separate zombie per
 * call.
 */
using System.Collections.Generic;

[System.Serializable]
public class ZombieInfoReader
{
    #region RUNTIME_VARIABLE_DECLARATIONS

    /// <summary>
    /// Set only by the constructor; a null asset makes GetZombieForKey throw on its first field
    /// read.
    /// </summary>
    private ZombieSO m_zombieSo;
    private GalneLin.Zombie m_zombie;
    private string m_damageUpgradeKey = "_DamageUpgrade_";
    private string m_brainPowerUpgradeKey = "_battleUse_";

    #endregion RUNTIME_VARIABLE_DECLARATIONS

    #region CONSTRUCTOR_DESTRUCTOR

    public ZombieInfoReader(ZombieSO a_zombieSO)
    {		
        m_zombieSo = a_zombieSO;
    }
    ~ZombieInfoReader() { }

    #endregion CONSTRUCTOR_DESTRUCTOR

    #region ZOMBIE_EDITOR_CUSTOM_METHODS

    /// <summary>
    /// a_ZombieKey is not read; the zombie's Key comes from the asset. m_zombie must be assigned
    /// first because GetAllHealth, GetAllDamage and GetAllBattleUseData pass it to each object they
    /// build.
    /// </summary>
    public GalneLin.Zombie GetZombieForKey(string a_ZombieKey, GalneLin.ZombieManager _zombieManager)
    {
        m_zombie = new GalneLin.Zombie(_zombieManager);
        m_zombie.Key = m_zombieSo.m_key;
        m_zombie.Name = m_zombieSo.m_name;
        m_zombie.AssetName = m_zombieSo.m_assetName;
        m_zombie.Type = m_zombieSo.m_Type;
        m_zombie.MeshName = m_zombieSo.m_MeshName;
        m_zombie.TextureName = m_zombieSo.m_TextureName;
        m_zombie.IconName = m_zombieSo.m_IconName;
        // Copy is called on the new zombie's existing Cost and DirectCost objects, so the Zombie
        // constructor must create them.
        m_zombie.Cost.Copy(m_zombieSo.m_Cost);
        m_zombie.DirectCost.Copy(m_zombieSo.m_directCost);
        m_zombie.BaseHealth = m_zombieSo.m_iBaseHealth;
        m_zombie.BaseDamage = m_zombieSo.m_iBaseDamage;
        m_zombie.ReqWranglerLevel = m_zombieSo.m_iWranglerLvlReq;
        m_zombie.XpGained = m_zombieSo.m_XpGained;
        m_zombie.ZombieSpeed = m_zombieSo.m_zombieSpeed;
        m_zombie.ZombieLevel = m_zombieSo.m_zombieLevel;
        m_zombie.TryOutCount = m_zombieSo.m_tryOutCount;
        m_zombie.OfferPercent = m_zombieSo.m_offerPercent;
        m_zombie.IsToUnlockOnDefeat = m_zombieSo.m_isToUnlockOnDefeat;
        m_zombie.HealthUpgradesCollection = GetAllHealth(m_zombieSo.m_HealthUpgradesCollection);
        m_zombie.DamageUpgradesCollection = GetAllDamage(m_zombieSo.m_DamageUpgradesCollection);
        m_zombie.BattleUseCollection = GetAllBattleUseData(m_zombieSo.m_battleUseCollection);
        m_zombie.SpecialList = GetAllSpecialMoves(m_zombieSo.m_specialList);
        m_zombie.ColorValues = m_zombieSo.m_colorValues;
        m_zombie.FavWeaponKey = m_zombieSo.m_favWeaponKey;
        m_zombie.ProjectileMoveKey = m_zombieSo.m_projectileMoveKey;
        m_zombie.RipMoveKey = m_zombieSo.m_ripMoveKey;
        m_zombie.InfoKey = m_zombieSo.m_zombieInfoKey;
        m_zombie.LockedMoveList = m_zombieSo.m_lockedMoveList;
        m_zombie.EntityType = m_zombieSo.m_entityType;
        m_zombie.PassiveList = m_zombieSo.m_passiveList;
        m_zombie.ImmuneList = m_zombieSo.m_immuneList;
        // Runs only after PassiveList and ImmuneList are assigned, since it is given those two
        // lists.
        m_zombie.TypeCastPassives(m_zombie.PassiveList);
        m_zombie.TypeCastPassives(m_zombie.ImmuneList);

        return m_zombie;
    }

    #endregion ZOMBIE_EDITOR_CUSTOM_METHODS

    #region SPECIAL_MOVE_ZOMBIE

    /// <summary>
    /// Builds one SpecialMove per entry and keeps their order; an empty list gives an empty result,
    /// and a null one throws.
    /// </summary>
    private List<SpecialMove> GetAllSpecialMoves(List<SpecialMoveData> _data)
    {
        List<SpecialMove> l_tempList = new List<SpecialMove>();
        foreach (var pair in _data)
        {
            SpecialMove l_tempobj = new SpecialMove();
            l_tempobj.Key = pair.m_key;
            l_tempobj.TotalDamage = pair.m_totalDamage;
            l_tempobj.ReqZombieLevel = pair.m_reqZombieLevel;
            l_tempobj.UpgradeCollection = GetAllSPUpgrades(pair.m_upgradeCollection);

            l_tempList.Add(l_tempobj);
        }
        return l_tempList;
    }

    /// <summary>
    /// The result is keyed by each upgrade's own m_key, not by the source dictionary key, so two
    /// upgrades with the same m_key make Add throw ArgumentException.
    /// </summary>
    private Dictionary<string, SpecialMoveUpgrade> GetAllSPUpgrades(SpecialUpgradeDic _data)
    {
        Dictionary<string, SpecialMoveUpgrade> l_tempDic = new Dictionary<string, SpecialMoveUpgrade>();
        foreach (var pair in _data)
        {
            SpecialMoveUpgrade l_tempObj = new SpecialMoveUpgrade();
            l_tempObj.Index = pair.Value.m_index;
            l_tempObj.RgaKey = pair.Value.m_rgaKey;
            l_tempObj.Key = pair.Value.m_key;
            l_tempObj.Boost = pair.Value.m_boost;
            l_tempObj.Cost.Copy(pair.Value.m_cost);
            l_tempObj.ZombieLevelGained = pair.Value.m_zombieLevelGained;
            l_tempObj.XP = pair.Value.m_xp;
            l_tempObj.Gauge = pair.Value.m_gauge;

            l_tempDic.Add(l_tempObj.Key, l_tempObj);
        }
        return l_tempDic;
    }

    #endregion SPECIAL_MOVE_ZOMBIE

    #region HEALTH_UPGRADE

    /// <summary>
    /// Keeps the source dictionary's keys and gives each new upgrade m_zombie as its owner. The
    /// source field m_readyToUseTimerCost is copied into DeliveryTimerCost.
    /// </summary>
    private Dictionary<string, GalneLin.ZombieHealthUpgrade> GetAllHealth(UpgradeDic _data)
    {
        Dictionary<string, GalneLin.ZombieHealthUpgrade> l_tempDic = new Dictionary<string, GalneLin.ZombieHealthUpgrade>();
        foreach (var pair in _data)
        {
            GalneLin.ZombieHealthUpgrade l_tempobj = new GalneLin.ZombieHealthUpgrade(m_zombie);
            l_tempobj.LevelIndex = pair.Value.m_levelIndex;
            l_tempobj.LevelIdentifier = pair.Value.m_levelIdentifier;
            l_tempobj.Boost = pair.Value.m_boost;
            l_tempobj.Cost.Copy(pair.Value.m_cost);
            l_tempobj.DeliveryTimer = pair.Value.m_deliveryTimer;
            l_tempobj.DeliveryTimerCost.Copy(pair.Value.m_readyToUseTimerCost);
            l_tempobj.WranglerLevelReq = pair.Value.m_wranglerLevelReq;
            l_tempobj.Xp = pair.Value.m_xp;
            l_tempobj.LevelGain = pair.Value.m_levelGain;
            l_tempobj.ShouldRegisterUnlock = pair.Value.m_shouldRegisterUnlock;
            l_tempobj.RgaKey = pair.Value.m_rgaKey;

            l_tempDic.Add(pair.Key, l_tempobj);
        }
        return l_tempDic;
    }

    #endregion HEALTH_UPGRADE

    #region DAMAGE_UPGRADES

    /// <summary>
    /// Same field mapping as GetAllHealth, but it builds ZombieDamageUpgrade objects.
    /// </summary>
    private Dictionary<string, GalneLin.ZombieDamageUpgrade> GetAllDamage(UpgradeDic _data)
    {
        Dictionary<string, GalneLin.ZombieDamageUpgrade> l_tempDic = new Dictionary<string, GalneLin.ZombieDamageUpgrade>();
        foreach (var pair in _data)
        {
            GalneLin.ZombieDamageUpgrade l_tempobj = new GalneLin.ZombieDamageUpgrade(m_zombie);
            l_tempobj.LevelIndex = pair.Value.m_levelIndex;
            l_tempobj.LevelIdentifier = pair.Value.m_levelIdentifier;
            l_tempobj.Boost = pair.Value.m_boost;
            l_tempobj.Cost.Copy(pair.Value.m_cost);
            l_tempobj.DeliveryTimer = pair.Value.m_deliveryTimer;
            l_tempobj.DeliveryTimerCost.Copy(pair.Value.m_readyToUseTimerCost);
            l_tempobj.WranglerLevelReq = pair.Value.m_wranglerLevelReq;
            l_tempobj.Xp = pair.Value.m_xp;
            l_tempobj.LevelGain = pair.Value.m_levelGain;
            l_tempobj.ShouldRegisterUnlock = pair.Value.m_shouldRegisterUnlock;
            l_tempobj.RgaKey = pair.Value.m_rgaKey;
            
            l_tempDic.Add(pair.Key, l_tempobj);
        }
        return l_tempDic;
    }

    #endregion DAMAGE_UPGRADES

    #region BRAIN_POWER

    /// <summary>
    /// Keeps the source keys and gives each entry m_zombie as its owner.
    /// </summary>
    private Dictionary<string, GalneLin.ZombieBattleUse> GetAllBattleUseData(BattleUseDic _data)
    {
        Dictionary<string, GalneLin.ZombieBattleUse> tempDic = new Dictionary<string, GalneLin.ZombieBattleUse>();
        foreach (var pair in _data)
        {
            GalneLin.ZombieBattleUse tempObj = new GalneLin.ZombieBattleUse(m_zombie);
            tempObj.LevelKey = pair.Value.m_levelKey;
            tempObj.BattleUseSlot = pair.Value.m_battleUseSlot;
            // Only GoldCoins and SilverCoins are set on Cost, one field at a time, whereas the
            // other cost fields here go through Copy.
            tempObj.Cost.GoldCoins = pair.Value.m_cost.GoldCoins;
            tempObj.Cost.SilverCoins = pair.Value.m_cost.SilverCoins;
            tempObj.DeliveryTimer = pair.Value.m_deliveryTimer;
            tempObj.DeliveryTimerCost.Copy(pair.Value.m_deliveryTimerCost);
            tempObj.RefilTimer = pair.Value.m_refilTimer;
            tempObj.RefilTimerCost.Copy(pair.Value.m_refilTimerCost);
            tempObj.WranglerLevelReq = pair.Value.m_wranglerLevelReq;
            tempObj.Xp = pair.Value.m_xp;

            tempDic.Add(pair.Key, tempObj);
        }
        return tempDic;
    }

    #endregion BRAIN_POWER
}
