using System.Collections.Generic;

/// <summary>
/// The move list of one zombie for one animation class, grouped by move type. Every move type has
/// an entry; a type without moves has an empty list.
/// </summary>
[System.Serializable]
public class MoveInfoReturnType
{
    public Dictionary<eMoveTypes, List<BasicMove>> m_collection;

    public MoveInfoReturnType()
    {
        m_collection = new Dictionary<eMoveTypes, List<BasicMove>>();
    }
}
