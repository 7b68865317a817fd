using GalneLin;

/// <summary>
/// How the menu scene is entered and what its bars measure against: the menu state to open on the
/// next menu load, the store's entry conditions (tab, zombie or class to point at, lab sub-screen
/// and the zombie or equipment it shows) and the full values of the stats progress bars.
/// </summary>
public class MenuConfig
{
    #region class_members
    private int m_maxHealthProgressBarValue;
    private int m_maxDamageProgressBarValue;
    private int m_maxSPProgressBarValue;
    private int m_maxValueForArmorProgressBar;
    private int m_maxValueForWeaponDamageBar;

    private eMenuStates m_startStateForMenu = eMenuStates.LEAGUE_SELECTION;

    private eStoreTab m_selectTabInStore = eStoreTab.Max;
    private string m_zombieKeyToBeHightlightdInStore = "NULL";
    private eZombieType m_zombieTypeToBeSelectedInStore = eZombieType.MAX;

    public LabZombieScreenController.eZombieLabStates m_zombieLabState = LabZombieScreenController.eZombieLabStates.Max;
    public AbstractZombieConfig m_selectedZombieConfig = null;
    public LabEquipmentController.eEquipmentStates m_equipmentState = LabEquipmentController.eEquipmentStates.Max;
    public Equipment m_selectedEquipment = null;
    #endregion

    #region class_properties
    public int MaxHealthProgressBarValue { get { return m_maxHealthProgressBarValue; } }
    public int MaxDamageProgressBarValue { get { return m_maxDamageProgressBarValue; } }
    public int MaxSPProgressBarValue { get { return m_maxSPProgressBarValue; } }
    public int MaxValueForArmorProgressBar { get { return m_maxValueForArmorProgressBar; } }
    public int MaxValueForWeaponDamageBar { get { return m_maxValueForWeaponDamageBar; } }

    /// <summary>
    /// The menu state opened when the menu scene next starts.
    /// </summary>
    public eMenuStates StartStateForMenu
    {
        get { return m_startStateForMenu; }
        set { m_startStateForMenu = value; }
    }

    /// <summary>
    /// The store tab to open on entering the store; Max for none.
    /// </summary>
    public eStoreTab SelectTabInStore
    {
        get { return m_selectTabInStore; }
        set { m_selectTabInStore = value; }
    }

    /// <summary>
    /// The zombie to point at in the store; "NULL" for none.
    /// </summary>
    public string ZombieKeyToBeHightlightdInStore
    {
        get { return m_zombieKeyToBeHightlightdInStore; }
        set { m_zombieKeyToBeHightlightdInStore = value; }
    }

    /// <summary>
    /// The zombie class to select in the store; MAX for none.
    /// </summary>
    public eZombieType ZombieTypeToBeSelectedInStore
    {
        get { return m_zombieTypeToBeSelectedInStore; }
        set { m_zombieTypeToBeSelectedInStore = value; }
    }
    #endregion

    public MenuConfig(int a_maxHealthProgressBarValue, int a_maxDamageProgressBarValue, int a_maxSPProgressBarValue, int a_maxValueForArmorProgressBar, int a_maxValueForWeaponDamageBar)
    {
        m_maxHealthProgressBarValue = a_maxHealthProgressBarValue;
        m_maxDamageProgressBarValue = a_maxDamageProgressBarValue;
        m_maxSPProgressBarValue = a_maxSPProgressBarValue;
        m_maxValueForArmorProgressBar = a_maxValueForArmorProgressBar;
        m_maxValueForWeaponDamageBar = a_maxValueForWeaponDamageBar;
    }

    /// <summary>
    /// Clears every store entry condition, so the next store visit opens as the player left it.
    /// </summary>
    public void ResetStoreEntryConditions()
    {
        m_selectTabInStore = eStoreTab.Max;
        m_zombieKeyToBeHightlightdInStore = "NULL";
        m_zombieTypeToBeSelectedInStore = eZombieType.MAX;
        m_zombieLabState = LabZombieScreenController.eZombieLabStates.Max;
        m_selectedZombieConfig = null;
        m_equipmentState = LabEquipmentController.eEquipmentStates.Max;
        m_selectedEquipment = null;
    }
}
