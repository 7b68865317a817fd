/// <summary>
/// Gacha menu state whose Init only hides its controller object, skipping base initialization.
/// </summary>
public class GachaState : GalneLin.UIStateBase
{
    public GachaState(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
        : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
    }

    ~GachaState()
    {

    }

    public override void Init()
    {
        m_stateController.SetActive(false);
    }

    public override void OnDestroy()
    {

    }
}
