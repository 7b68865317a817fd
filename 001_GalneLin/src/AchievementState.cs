/// <summary>
/// Menu state for the achievement screen; only OnDestroy is overridden, with an empty body.
/// </summary>
public class AchievementState : GalneLin.UIStateBase
{
    public AchievementState(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
        : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
    }
    ~AchievementState()
    {

    }

    public override void OnDestroy()
    {

    }

}
