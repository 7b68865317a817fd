using System.Collections.Generic;

/// <summary>
/// The battle-use levels of a zombie or an equipment as an asset holds them, in level order:
/// level key to level data.
/// </summary>
[System.Serializable]
public class BattleUseDic : Dictionary<string, BattleUseDic.BattleUseData>
{
    /// <summary>
    /// One level; m_levelKey repeats the entry's key.
    /// </summary>
    [System.Serializable]
    public class BattleUseData
    {
        public string m_levelKey;
        public int m_battleUseSlot;
        public FakeCurrency m_cost = new FakeCurrency(0, 0);
        public float m_deliveryTimer;
        public FakeCurrency m_deliveryTimerCost = new FakeCurrency(0, 0);
        public float m_refilTimer;
        public FakeCurrency m_refilTimerCost = new FakeCurrency(0, 0);
        public int m_wranglerLevelReq;
        public int m_xp;
    }
}
