/// <summary>
/// Shared state for the menu state machine; it keeps a direct reference to the machine.
/// </summary>
public class CMenuStateMachineSharedStateData : CZF_SharedStateData
{
    public CMenuStateMachineSharedStateData(CZF_StateMachine a_stateMachine)
        : base(a_stateMachine)
    {
        StateMachine = a_stateMachine;
    }

    public override void InitData()
    {

    }
}
