using System.Collections.Generic;

/// <summary>
/// The upgrade levels of a zombie's health or damage, or of an equipment, as an asset holds them:
/// level key to level data. ZombieInfoReader and WeaponInfoReader turn each entry into an upgrade.
/// </summary>
[System.Serializable]
public class UpgradeDic : Dictionary<string, UpgradeDic.UpgradeData>
{
    /// <summary>
    /// One level; m_levelIdentifier repeats the entry's key.
    /// </summary>
    [System.Serializable]
    public class UpgradeData
    {
        public int m_levelIndex;
        public string m_levelIdentifier;
        public float m_boost;
        public FakeCurrency m_cost = new FakeCurrency(0, 0);
        public float m_deliveryTimer;
        public FakeCurrency m_readyToUseTimerCost = new FakeCurrency(0, 0);
        public int m_wranglerLevelReq;
        public int m_xp;
        public int m_levelGain;
        public bool m_shouldRegisterUnlock;
        public string m_rgaKey;
    }
}
