using GalneLin;

/// <summary>
/// Menu state of the in-app purchase screen. The screen's controller does the showing and hiding;
/// SelectIAPTab is the tab to open on entering, set by the screen that sends the player here.
/// </summary>
public class IAPState : UIStateBase
{
    private eIAPTabs m_selectIAPTab = eIAPTabs.GoldCoins;

    public IAPState(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
        : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
    }

    ~IAPState()
    {
    }

    public eIAPTabs SelectIAPTab
    {
        get { return m_selectIAPTab; }
        set { m_selectIAPTab = value; }
    }

    /// <summary>
    /// The screen starts hidden, with the store linked to it.
    /// </summary>
    public override void Init()
    {
        (m_stateController as IAPStateController).OnInit();
    }

    public override void Enter()
    {
        (m_stateController as IAPStateController).OnEnter();
    }

    public override void Leave()
    {
        (m_stateController as IAPStateController).OnLeave();
    }

    public override void OnDestroy()
    {
    }
}
