/*
 * Selection-screen UI state that only forwards its number, name and shared data to UIStateBase.
 */
using GalneLin;

public class SelectionScreenState : UIStateBase
{
    public SelectionScreenState(uint a_stateNumber,
                    string a_stateName, CZF_SharedStateData a_sharedStateData)
        : base(a_stateNumber, a_stateName, a_sharedStateData)
    { }

    ~SelectionScreenState()
    { }

    public override void OnDestroy()
    {

    }
}
