/// <summary>
/// Data that every state of one machine shares, with a reference back to the machine.
/// </summary>
public abstract class CZF_SharedStateData
{
    private CZF_StateMachine m_stateMachine;

    public CZF_StateMachine StateMachine { get { return m_stateMachine; } set { m_stateMachine = value; } }

    public CZF_SharedStateData(CZF_StateMachine a_stateMachine)
    {
        m_stateMachine = a_stateMachine;
    }

    public abstract void InitData();
}
