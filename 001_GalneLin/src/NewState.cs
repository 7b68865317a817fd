/*
 * A lab New-tab state that hides its screen controller at init. On each enter it shows the
 * controller and restores the controller's last sub-screen.
 */
using GalneLin;

public class NewState : UIStateBase
{
    public NewState(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
        : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
    }

    ~NewState()
    {
    }

    public override void Init()
    {
        base.Init();
        (m_stateController as NewStateController).gameObject.SetActive(false);
    }

    public override void Enter()
    {
        (m_stateController as NewStateController).gameObject.SetActive(true);
        (m_stateController as NewStateController).SetInitialState();
    }


    public override void OnDestroy()
    {
        
    }
}
