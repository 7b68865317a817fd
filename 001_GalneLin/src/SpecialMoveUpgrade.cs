/*
 * Holds one upgrade record as plain get/set properties with no validation, so any value can be
 * stored, including null for Cost.
 */
using UnityEngine;

[System.Serializable]
public class SpecialMoveUpgrade
{
    int m_index;
    string m_key;
    float m_boost;
    int m_zombieLevelGained;
    int m_xp;
    int m_gauge;
    GalneLin.CurrencyHolder m_cost;

    public SpecialMoveUpgrade()
    {
        // Cost starts as a CurrencyHolder built from (-10, -10) rather than null, so it can be
        // read before anything assigns it.
        m_cost = new GalneLin.CurrencyHolder (-10, -10);
    }

    public int Index
    {
        get { return m_index; }
        set { m_index = value; }
    }

    public string Key
    {
        get { return m_key; }
        set { m_key = value; }
    }

    public float Boost
    {
        get { return m_boost; }
        set { m_boost = value; }
    }

    public int ZombieLevelGained
    {
        get { return m_zombieLevelGained; }
        set { m_zombieLevelGained = value; }
    }

    public int XP
    {
        get { return m_xp; }
        set { m_xp = value; }
    }

    public int Gauge
    {
        get { return m_gauge; }
        set { m_gauge = value; }
    }

    public GalneLin.CurrencyHolder Cost
    {
        get { return m_cost; }
        set { m_cost = value; }
    }

    /// <summary>
    /// Unlike the other properties, RgaKey uses an auto-implemented backing field, so it starts as
    /// null.
    /// </summary>
    public string RgaKey
    {
        get;
        set;
    }

    ~SpecialMoveUpgrade()
    {
    }
}
