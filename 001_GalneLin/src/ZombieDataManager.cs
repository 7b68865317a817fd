/*
 * Saves and loads one Zombie's progress through DataUtility, under keys made of the zombie's Key
 * plus a fixed suffix. The keys are built once in the constructor, so the zombie's Key must be set
 * before construction, and later changes to Key are not picked up. Save methods read the zombie's
 * current values at call time, and Get methods return the stored value or a default. SaveAll
 * writes six values; zombie level, try-out count and unlock-on-defeat have their own save methods
 * that SaveAll does not call.
 */
using UnityEngine;

[System.Serializable]
public class ZombieDataManager : DataHandlerBase
{
    #region VARUABLE_DECLARATIONS
    private GalneLin.Zombie m_Zombie;
    private string m_isPurchasedKey;
    private string m_isLockedKey;
    private string m_CurrentHealthUpgradeKey;
    private string m_CurrentDamageUpgradeKey;
    private string m_CurrentBrainPowerKey;
    private string m_CurrentBrainPowerSlots;
    private string m_zombieLevel;
    private string m_tryOutCount;
    private string m_battleUseOutCount;
    private string m_unlockOnDefeat;
    #endregion VARUABLE_DECLARATIONS

    #region CONSTRUCTOR-DESTRUCTOR
    /// <summary>
    /// A zombie whose Key is brute01 gets keys such as brute01_isPurchased and
    /// brute01_HealthUpgrade; two zombies with the same Key would overwrite each other's data.
    /// </summary>
    public ZombieDataManager(GalneLin.Zombie a_Zombie)
    {
        m_Zombie = a_Zombie;
        m_isPurchasedKey = m_Zombie.Key + "_isPurchased";
        m_isLockedKey = m_Zombie.Key + "_isLocked";
        m_CurrentHealthUpgradeKey = m_Zombie.Key + "_HealthUpgrade";
        m_CurrentDamageUpgradeKey = m_Zombie.Key + "_DamageUpgrade";
        m_CurrentBrainPowerKey = m_Zombie.Key + "_BrainPower";
        m_CurrentBrainPowerSlots = m_Zombie.Key + "_BrainPowerCount";
        m_zombieLevel = m_Zombie.Key + "_zombieLevel";
        m_tryOutCount = m_Zombie.Key + "_tryOutCount";
        m_battleUseOutCount = m_Zombie.Key + "_battleUseOutCount";
        m_unlockOnDefeat = m_Zombie.Key + "_unlockOnDefeat";
    }
    ~ZombieDataManager() { }
    #endregion CONSTRUCTOR-DESTRUCTOR

    #region DataSaveMethods
    /// <summary>
    /// Leaves out SaveZombieLevel, SaveTryOutCount and SaveUnlockOnDefeatStatus, so callers must
    /// invoke those separately when those values change.
    /// </summary>
    public void SaveAll()
    {
        SavePurchaseStatus();
        SaveLockStatus();
        SaveCurrentHealthUpgradeLevel();
        SaveCurrentDamageUpgradeLevel();
        SaveCurrentBrainPowerKey();
        SaveBrainPowerSlotsCount();
    }
    public void SavePurchaseStatus()
    {
        DataUtility.SetBool(m_isPurchasedKey, m_Zombie.IsPurchased);
    }
    public void SaveLockStatus()
    {
        DataUtility.SetBool(m_isLockedKey, m_Zombie.IsLocked);
    }
    public void SaveCurrentHealthUpgradeLevel()
    {
        // Stores the key of the current health upgrade level rather than a number.
        DataUtility.SetString(m_CurrentHealthUpgradeKey, m_Zombie.CurrentHealthUpgradeKey);
    }
    public void SaveCurrentDamageUpgradeLevel()
    {
        DataUtility.SetString(m_CurrentDamageUpgradeKey, m_Zombie.CurrentDamageUpgradeKey);
    }
    public void SaveCurrentBrainPowerKey()
    {
        DataUtility.SetString(m_CurrentBrainPowerKey, m_Zombie.CurrentBrainPowerKey);
    }
    public void SaveBrainPowerSlotsCount()
    {
        DataUtility.SetInt(m_CurrentBrainPowerSlots, m_Zombie.BrainPowerFilledSlots);
    }
    public void SaveZombieLevel()
    {
        DataUtility.SetInt(m_zombieLevel, m_Zombie.ZombieLevel);
    }
    public void SaveTryOutCount()
    {
        DataUtility.SetInt(m_tryOutCount, m_Zombie.TryOutCount);
    }
    public void SaveUnlockOnDefeatStatus()
    {
        DataUtility.SetBool(m_unlockOnDefeat, m_Zombie.IsToUnlockOnDefeat);
    }
    #endregion

    #region DataLoadMethods
    /// <summary>
    /// Defaults to false, so a zombie with nothing saved counts as not purchased.
    /// </summary>
    public bool GetPurchaseStatus()
    {
        return DataUtility.GetBool(m_isPurchasedKey, false);
    }
    /// <summary>
    /// Defaults to true, so a zombie with nothing saved counts as locked.
    /// </summary>
    public bool GetLockStatus()
    {
        return DataUtility.GetBool(m_isLockedKey, true);
    }
    /// <summary>
    /// When nothing is stored, the default is the four-letter text NULL, not a null reference; the
    /// two upgrade key getters below use the same default.
    /// </summary>
    public string GetCurrentHealthUpgradeKey()
    {
        return DataUtility.GetString(m_CurrentHealthUpgradeKey, "NULL");
    }
    public string GetCurrentDamageUpgradeKey()
    {
        return DataUtility.GetString(m_CurrentDamageUpgradeKey, "NULL");
    }
    public string GetCurrentBrainPowerKey()
    {
        return DataUtility.GetString(m_CurrentBrainPowerKey, "NULL");
    }
    /// <summary>
    /// The caller supplies the default to use when no count has been saved yet; GetZombieLevel and
    /// GetTryOutCount work the same way.
    /// </summary>
    public int GetBrainPowerSlotsCount(int a_value)
    {
        return DataUtility.GetInt(m_CurrentBrainPowerSlots, a_value);
    }
    public int GetZombieLevel(int a_zombieLevel)
    {
        return DataUtility.GetInt(m_zombieLevel, a_zombieLevel);
    }
    public int GetTryOutCount(int a_tryOutCount)
    {
        return DataUtility.GetInt(m_tryOutCount, a_tryOutCount);
    }
    /// <summary>
    /// If the zombie's current IsToUnlockOnDefeat is false, storage is never read and the result is
    /// false. Otherwise the stored flag is returned, defaulting to true. For example, with the flag
    /// on and a saved false, the result is false.
    /// </summary>
    public bool GetUnlockOnDefeatStatus()
    {
        return m_Zombie.IsToUnlockOnDefeat ? DataUtility.GetBool(m_unlockOnDefeat, true) : false;
    }
    #endregion
}
