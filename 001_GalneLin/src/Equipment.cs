/// <summary>
/// A weapon or an armour: its catalogue data (read from its EquipmentSO by WeaponInfoReader) and,
/// for the player's own items, whether it is unlocked and bought. A weapon fits every zombie of
/// its class, an armour only the zombie it was made for.
/// </summary>
[System.Serializable]
public class Equipment : EquipmentBase
{
    #region VARIABLE_DECLARATIONS
    private string m_name;
    private string m_meshName;
    private string m_textureName;
    private string m_iconName;
    private string m_zombieKey;
    private GalneLin.eZombieType m_zombieType;
    private int m_wranglerLevelReq;
    private int m_offerPercent;
    private GalneLin.CurrencyHolder m_cost;
    private GalneLin.CurrencyHolder m_directCost;

    private bool m_isPurchased;
    private bool m_isLocked = true;
    #endregion VARIABLE_DECLARATIONS

    #region CONSTRUCTOR_DESTRUCTOR
    public Equipment()
    {
        m_cost = new GalneLin.CurrencyHolder();
        m_directCost = new GalneLin.CurrencyHolder();
    }
    ~Equipment()
    {
    }
    #endregion CONSTRUCTOR_DESTRUCTOR

    #region DATA_ACCESSORS
    public string Name
    {
        get { return m_name; }
        set { m_name = value; }
    }

    public string MeshName
    {
        get { return m_meshName; }
        set { m_meshName = value; }
    }

    public string TextureName
    {
        get { return m_textureName; }
        set { m_textureName = value; }
    }

    public string IconName
    {
        get { return m_iconName; }
        set { m_iconName = value; }
    }

    /// <summary>
    /// The zombie an armour is made for.
    /// </summary>
    public string ZombieKey
    {
        get { return m_zombieKey; }
        set { m_zombieKey = value; }
    }

    /// <summary>
    /// The zombie class a weapon is made for.
    /// </summary>
    public GalneLin.eZombieType ZombieType
    {
        get { return m_zombieType; }
        set { m_zombieType = value; }
    }

    /// <summary>
    /// Wrangler level that unlocks the item.
    /// </summary>
    public int WranglerLevelReq
    {
        get { return m_wranglerLevelReq; }
        set { m_wranglerLevelReq = value; }
    }

    public int OfferPercent
    {
        get { return m_offerPercent; }
        set { m_offerPercent = value; }
    }

    /// <summary>
    /// Price once unlocked.
    /// </summary>
    public GalneLin.CurrencyHolder Cost
    {
        get { return m_cost; }
    }

    /// <summary>
    /// Price while still locked.
    /// </summary>
    public GalneLin.CurrencyHolder DirectCost
    {
        get { return m_directCost; }
    }

    public bool IsPurchased
    {
        get { return m_isPurchased; }
        set { m_isPurchased = value; }
    }

    public bool IsLocked
    {
        get { return m_isLocked; }
        set { m_isLocked = value; }
    }
    #endregion DATA_ACCESSORS

    #region EQUIPMENT_METHODS
    /// <summary>
    /// Makes this one of the player's items and loads its saved state. An item the player's
    /// wrangler level already allows is unlocked.
    /// </summary>
    public void Initialize()
    {
        m_isInventoryItem = true;
        m_isPurchased = DataSaveUtility.Instance.GetBool(m_key + "_isPurchased", false);
        m_isLocked = DataSaveUtility.Instance.GetBool(m_key + "_isLocked", true);
        if (m_isLocked && m_wranglerLevelReq <= (int)GalneLin.GameManager.Instance.PlayerProfile.WranglerInfo.WranglerLevel)
        {
            m_isLocked = false;
        }
        LoadLevels();
    }

    /// <summary>
    /// Saves whether the item is bought and unlocked.
    /// </summary>
    public void SavePurchaseStatus()
    {
        if (m_isInventoryItem)
        {
            DataSaveUtility.Instance.SetBool(m_key + "_isPurchased", m_isPurchased);
            DataSaveUtility.Instance.SetBool(m_key + "_isLocked", m_isLocked);
        }
    }
    #endregion EQUIPMENT_METHODS
}
