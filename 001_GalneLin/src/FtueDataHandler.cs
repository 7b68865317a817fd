using GalneLin;

/// <summary>
/// Saved progress of the first-time tutorials: the stage, a flag per tutorial (true while it is
/// still to be done), the store tutorial's step, the zombie upgrade step, the phase of the upgrade,
/// weapon and armour tutorials, whether their coins were granted, and the equipment chosen in them.
/// A fresh profile is at FTUE_INGAME: its first launch goes to the tutorial fight.
/// Every value is saved as soon as it is set; Initialize copies the flags into GameManager.
/// </summary>
public class FtueDataHandler : DataHandlerBase
{
    #region keys
    private const string KEY_STAGE = "FTUE_DATA_STAGE";
    private const string KEY_INGAME = "FTUE_DATA_INGAME";
    private const string KEY_RESULT = "FTUE_DATA_RESULT";
    private const string KEY_RIP_OFF = "FTUE_DATA_RIP_OFF";
    private const string KEY_SUNSHINE = "FTUE_DATA_SUNSHINE";
    private const string KEY_ZOMBIE_STORE = "FTUE_DATA_ZOMBIE_STORE";
    private const string KEY_ZOMBIE_UPGRADE = "FTUE_DATA_ZOMBIE_UPGRADE";
    private const string KEY_ZOMBIE_WEAPON = "FTUE_DATA_ZOMBIE_WEAPON";
    private const string KEY_ZOMBIE_ARMOR = "FTUE_DATA_ZOMBIE_ARMOR";
    private const string KEY_ZOMBIE_STORE_STATE = "FTUE_DATA_ZOMBIE_STORE_STATE";
    private const string KEY_ZOMBIE_UPGRADE_STATE = "FTUE_DATA_ZOMBIE_UPGRADE_STATE";
    private const string KEY_ARMOR_WEAPON_PRE = "FTUE_DATA_ARMOR_WEAPON_PRE";
    private const string KEY_ZOMBIE_UPGRADE_CURRENCY = "FTUE_DATA_ZOMBIE_UPGRADE_CURRENCY";
    private const string KEY_ZOMBIE_WEAPON_CURRENCY = "FTUE_DATA_ZOMBIE_WEAPON_CURRENCY";
    private const string KEY_ZOMBIE_ARMOR_CURRENCY = "FTUE_DATA_ZOMBIE_ARMOR_CURRENCY";
    private const string KEY_ZOMBIE_UPGRADE_PHASE = "FTUE_DATA_ZOMBIE_UPGRADE_PHASE";
    private const string KEY_ZOMBIE_WEAPON_PHASE = "FTUE_DATA_ZOMBIE_WEAPON_PHASE";
    private const string KEY_ZOMBIE_ARMOR_PHASE = "FTUE_DATA_ZOMBIE_ARMOR_PHASE";
    private const string KEY_SELECTED_WEAPON = "FTUE_DATA_SELECTED_WEAPON";
    private const string KEY_SELECTED_ARMOR = "FTUE_DATA_SELECTED_ARMOR";
    #endregion

    private GameManager m_gameManager;

    public FtueDataHandler(GameManager a_gameManager)
    {
        m_gameManager = a_gameManager;
    }

    #region STAGE
    public eFtuePhases CurrentStage
    {
        get { return (eFtuePhases)DataUtility.GetInt(KEY_STAGE, (int)eFtuePhases.FTUE_INGAME); }
        set { DataUtility.SetInt(KEY_STAGE, (int)value); }
    }
    #endregion

    #region TUTORIAL_FLAGS
    public bool SetGetIngameFtue
    {
        get { return DataUtility.GetBool(KEY_INGAME, true); }
        set { DataUtility.SetBool(KEY_INGAME, value); }
    }

    public bool SetGetResultFtue
    {
        get { return DataUtility.GetBool(KEY_RESULT, true); }
        set { DataUtility.SetBool(KEY_RESULT, value); }
    }

    public bool SetGetRipOffFtue
    {
        get { return DataUtility.GetBool(KEY_RIP_OFF, true); }
        set { DataUtility.SetBool(KEY_RIP_OFF, value); }
    }

    public bool SetGetSunshineFtue
    {
        get { return DataUtility.GetBool(KEY_SUNSHINE, true); }
        set { DataUtility.SetBool(KEY_SUNSHINE, value); }
    }

    public bool SetGetZombieStoreState
    {
        get { return DataUtility.GetBool(KEY_ZOMBIE_STORE, true); }
        set { DataUtility.SetBool(KEY_ZOMBIE_STORE, value); }
    }

    public bool SetGetZombieUpGradeState
    {
        get { return DataUtility.GetBool(KEY_ZOMBIE_UPGRADE, true); }
        set { DataUtility.SetBool(KEY_ZOMBIE_UPGRADE, value); }
    }

    public bool SetGetZombieWeaponState
    {
        get { return DataUtility.GetBool(KEY_ZOMBIE_WEAPON, true); }
        set { DataUtility.SetBool(KEY_ZOMBIE_WEAPON, value); }
    }

    public bool SetGetZombieArmorState
    {
        get { return DataUtility.GetBool(KEY_ZOMBIE_ARMOR, true); }
        set { DataUtility.SetBool(KEY_ZOMBIE_ARMOR, value); }
    }
    #endregion

    #region STORE_AND_UPGRADE_STEPS
    /// <summary>
    /// The store tutorial's current step; NONE when none is running.
    /// </summary>
    public ZombieStoreFtueState SetGetZombieStoreFtueState
    {
        get { return (ZombieStoreFtueState)DataUtility.GetInt(KEY_ZOMBIE_STORE_STATE, (int)ZombieStoreFtueState.NONE); }
        set { DataUtility.SetInt(KEY_ZOMBIE_STORE_STATE, (int)value); }
    }

    /// <summary>
    /// The zombie upgrade tutorial's checkpoint; it begins at UPGRADE.
    /// </summary>
    public ZombieUpGradeStae CurrentZombieUpgradeState
    {
        get { return (ZombieUpGradeStae)DataUtility.GetInt(KEY_ZOMBIE_UPGRADE_STATE, (int)ZombieUpGradeStae.UPGRADE); }
        set { DataUtility.SetInt(KEY_ZOMBIE_UPGRADE_STATE, (int)value); }
    }

    /// <summary>
    /// True once the pre-fight tutorial has opened the weapon and armour buttons of the store.
    /// </summary>
    public bool SetGetArmorWeaponPre
    {
        get { return DataUtility.GetBool(KEY_ARMOR_WEAPON_PRE, false); }
        set { DataUtility.SetBool(KEY_ARMOR_WEAPON_PRE, value); }
    }
    #endregion

    #region COINS_GRANTED
    /// <summary>
    /// True once the upgrade tutorial has granted its coins, so they are granted only once.
    /// </summary>
    public bool SetGetZombieUpgradeCurrency
    {
        get { return DataUtility.GetBool(KEY_ZOMBIE_UPGRADE_CURRENCY, false); }
        set { DataUtility.SetBool(KEY_ZOMBIE_UPGRADE_CURRENCY, value); }
    }

    public bool SetGetZombieWeaponCurrency
    {
        get { return DataUtility.GetBool(KEY_ZOMBIE_WEAPON_CURRENCY, false); }
        set { DataUtility.SetBool(KEY_ZOMBIE_WEAPON_CURRENCY, value); }
    }

    public bool SetGetZombieArmorCurrency
    {
        get { return DataUtility.GetBool(KEY_ZOMBIE_ARMOR_CURRENCY, false); }
        set { DataUtility.SetBool(KEY_ZOMBIE_ARMOR_CURRENCY, value); }
    }
    #endregion

    #region PHASES
    public int ZombieUpgradePhase
    {
        get { return DataUtility.GetInt(KEY_ZOMBIE_UPGRADE_PHASE, 0); }
        set { DataUtility.SetInt(KEY_ZOMBIE_UPGRADE_PHASE, value); }
    }

    public int ZombieWeaponPhase
    {
        get { return DataUtility.GetInt(KEY_ZOMBIE_WEAPON_PHASE, 0); }
        set { DataUtility.SetInt(KEY_ZOMBIE_WEAPON_PHASE, value); }
    }

    public int ZombieArmorPhase
    {
        get { return DataUtility.GetInt(KEY_ZOMBIE_ARMOR_PHASE, 0); }
        set { DataUtility.SetInt(KEY_ZOMBIE_ARMOR_PHASE, value); }
    }
    #endregion

    #region SELECTED_EQUIPMENT
    /// <summary>
    /// The weapon chosen in the weapon tutorial, shown again when it resumes; "NULL" for none.
    /// </summary>
    public string SelectedWeaponKey
    {
        get { return DataUtility.GetString(KEY_SELECTED_WEAPON, "NULL"); }
        set { DataUtility.SetString(KEY_SELECTED_WEAPON, value); }
    }

    /// <summary>
    /// The armour chosen in the armour tutorial, shown again when it resumes; "NULL" for none.
    /// </summary>
    public string SelectedArmorKey
    {
        get { return DataUtility.GetString(KEY_SELECTED_ARMOR, "NULL"); }
        set { DataUtility.SetString(KEY_SELECTED_ARMOR, value); }
    }
    #endregion

    /// <summary>
    /// Copies the saved tutorial flags into GameManager, which the game reads while it runs.
    /// </summary>
    public void Initialize()
    {
        m_gameManager.ISInGameFTUE = SetGetIngameFtue;
        m_gameManager.ISResultFTUE = SetGetResultFtue;
        m_gameManager.ISRipOffFTUE = SetGetRipOffFtue;
        m_gameManager.ISSunshineFTUE = SetGetSunshineFtue;
        m_gameManager.ISZombieStoreFTUE = SetGetZombieStoreState;
        m_gameManager.ISZombieUpGradeFTUE = SetGetZombieUpGradeState;
        m_gameManager.ISZombieWeaponFTUE = SetGetZombieWeaponState;
        m_gameManager.ISZombieArmorFTUE = SetGetZombieArmorState;
    }
}
