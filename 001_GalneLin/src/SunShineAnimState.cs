/*
 * Menu state for the sunshine animation: Enter raises m_isSunshineAnimState and starts the
 * animation on its controller, which must be a SunshineAnimation, and Leave lowers the flag.
 */
using GalneLin;

public class SunshineAnimState : UIStateBase
{
    public bool m_isSunshineAnimState;

    public SunshineAnimState(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData) : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
    }

    public override void Init()
    {
        base.Init();
    }

    public override void Enter()
    {
        base.Enter();
        m_isSunshineAnimState = true;
        ((SunshineAnimation)m_stateController).StartAnimation();
    }

    public override void Leave()
    {
        base.Leave();
        m_isSunshineAnimState = false;
    }
}
