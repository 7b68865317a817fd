using GalneLin;

/// <summary>
/// A set of zombies, weapons, armours and boosts. GameManager.WareHouse is the catalogue, read from
/// the data only (opponents, the tutorial zombie and the AI's boosts come from it);
/// PlayerProfile.Inventory is the player's own set, which also loads what the player has bought,
/// upgraded and equipped.
/// </summary>
[System.Serializable]
public class DataWareHouse
{
    #region Attributes

    private ZombieManager m_zombieMgr;
    private WeaponManager m_weaponMgr;
    private ArmorManager m_armorMgr;
    private BoostManager m_boostMgr;

    #endregion

    #region Initialization

    /// <summary>
    /// Creates the empty managers; nothing is read until one of the Initialize methods runs.
    /// </summary>
    public DataWareHouse()
    {
        m_zombieMgr = new ZombieManager();
        m_weaponMgr = new WeaponManager();
        m_armorMgr = new ArmorManager();
        m_boostMgr = new BoostManager();
    }

    ~DataWareHouse()
    {
        m_zombieMgr = null;
        m_weaponMgr = null;
        m_armorMgr = null;
        m_boostMgr = null;
    }

    #endregion

    #region Properties

    public ZombieManager ZombieMgr
    {
        get { return m_zombieMgr; }
    }

    public WeaponManager WeaponMgr
    {
        get { return m_weaponMgr; }
    }

    public ArmorManager ArmorMgr
    {
        get { return m_armorMgr; }
    }

    public BoostManager BoostMgr
    {
        get { return m_boostMgr; }
    }

    #endregion

    #region Public_Functions

    /// <summary>
    /// Fills the catalogue from the data: every zombie, weapon and armour as the data gives it,
    /// and the boosts with no counts (as the AI uses them).
    /// </summary>
    public void InitializeDataPopulation()
    {
        m_zombieMgr.Initialize();
        m_weaponMgr.Initialize();
        m_armorMgr.Initialize();
        m_boostMgr.InitializeAIBoosts();
    }

    /// <summary>
    /// Fills the player's set: everything is read afresh from the data and then from the player's
    /// saved progress, and the boosts get their bought counts and equipped selection.
    /// </summary>
    public void InitializeAllManagers()
    {
        m_zombieMgr.Initialize();
        m_zombieMgr.InitializeAllZombies();
        m_weaponMgr.Initialize();
        m_weaponMgr.InitializeAllWeapons();
        m_armorMgr.Initialize();
        m_armorMgr.InitializeAllArmors();
        m_boostMgr.InitializeAIBoosts();
        m_boostMgr.InitializePlayerBoosts();
    }

    #endregion
}
