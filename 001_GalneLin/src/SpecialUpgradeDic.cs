using System.Collections.Generic;

/// <summary>
/// The upgrade levels of one special move as a ZombieSO holds them: level key to level data.
/// </summary>
[System.Serializable]
public class SpecialUpgradeDic : Dictionary<string, SpecialUpgradeDic.SpecialUpgradeData>
{
    /// <summary>
    /// One level; a gold cost of -9 means the level is paid in silver coins.
    /// </summary>
    [System.Serializable]
    public class SpecialUpgradeData
    {
        public int m_index;
        public string m_rgaKey;
        public string m_key;
        public float m_boost;
        public FakeCurrency m_cost = new FakeCurrency(0, 0);
        public int m_zombieLevelGained;
        public int m_xp;
        public int m_gauge;
    }
}
