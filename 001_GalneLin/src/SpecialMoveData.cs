/// <summary>
/// One special move as a ZombieSO holds it.
/// </summary>
[System.Serializable]
public class SpecialMoveData
{
    public string m_key;
    public int m_totalDamage;
    public int m_reqZombieLevel;
    public SpecialUpgradeDic m_upgradeCollection = new SpecialUpgradeDic();
}
