using UnityEngine;

/// <summary>
/// A tab of the zombie upgrade screen, tagged with the stat it opens.
/// </summary>
public class ZombieLabel : TabButton
{
    public enum ZombieTab
    {
        ENERGY,
        HEALTH
    }

    [SerializeField]
    private ZombieTab m_tab;

    public ZombieTab GetTab
    {
        get { return m_tab; }
    }
}
