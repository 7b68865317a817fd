/// <summary>
/// One entry of the unlock monitor: what kind of item it is, and whether the item itself
/// (m_parent) or one of its upgrades (m_upgrade) was unlocked. Both can be set.
/// </summary>
public class MonitorStructure
{
    public eEntityType m_entityType;
    public bool m_parent;
    public bool m_upgrade;
}
