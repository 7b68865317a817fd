using UnityEngine;

/// <summary>
/// One state of a CZF_StateMachine, known by its number. The machine calls Init once, Enter and
/// Leave on each change, and the update methods while the state is current.
/// </summary>
public class CZF_StateBase
{
    protected uint m_stateNumber;
    protected string m_stateName;
    protected CZF_SharedStateData m_sharedStateData;

    public uint StateNumber { get { return m_stateNumber; } }

    public CZF_StateBase(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
    {
        m_stateNumber = a_stateNumber;
        m_stateName = a_stateName;
        m_sharedStateData = a_sharedStateData;
    }

    public virtual void Init() { }
    public virtual void Enter() { }
    public virtual void Leave() { }
    public virtual void OnUpdate() { }
    public virtual void OnLateUpdate() { }
    public virtual void OnFixedUpdate() { }
    public virtual void OnDestroy() { }
    public virtual void OnParentInit(GameObject a_base) { }
}
