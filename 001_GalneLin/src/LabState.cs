using GalneLin;

/// <summary>
/// Menu state for the store. On entry it records where Back should return, then hands control to
/// the lab's inner state machine.
/// </summary>
public class LabState : UIStateBase
{
    /// <summary>
    /// Back target. It keeps its last value when the previous state matches none of the cases in
    /// SetBackStateForLab.
    /// </summary>
    private eMenuStates m_backStateForLab = eMenuStates.LEAGUE_SELECTION;

    public LabState(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
        : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
    }

    ~LabState()
    {
    }

    /// <summary>
    /// Tasks to be finished only once at function add time.
    /// Always be called just after registration of states. before any of state 'enter' is called
    /// </summary>
    public override void Init()
    {
        base.Init();
        // Hidden until Enter, so the store is not visible before the state is first entered.
        m_stateController.SetActive(false);
        (m_stateController as LabController).TopBarController = (m_uiController as MainMenuUIController).TopBarController;
        (m_stateController as LabController).MenuUIController = m_uiController as MainMenuUIController;
        (m_stateController as LabController).CreateLabStateMachine();
    }

    /// <summary>
    /// Tasks to be finished from here up on entering the this state from any other state
    /// </summary>
    public override void Enter()
    {
        base.Enter();
        // Must run before OverridePreviousState below, because it reads the real previous state
        // that the override replaces.
        SetBackStateForLab();
        eMenuStates tempEnumFromState = (eMenuStates)((m_uiController as MainMenuUIController).StateMachine.PreviousState);
        if ((m_stateController as LabController).LabManagerController.EquipmentDurabilityPopupCondition.CheckForInsufficientDurabilityAlertForEquipment(tempEnumFromState,(m_uiController as MainMenuUIController)))
        {
            (m_stateController as LabController).LabManagerController.EquipmentDurabilityPopupCondition.RechargeClicked = (m_stateController as LabController).LabManagerController.OnRechargeBattleUseEquipment;
        }
        (m_stateController as LabController).LabManagerController.SetParentStateMachine((m_uiController as MainMenuUIController).MenuManager.StateMachine);
        (m_stateController as LabController).LabManagerController.RegisterTopBarCallbacks();
        (m_uiController as MainMenuUIController).MenuManager.StateMachine.OverridePreviousState(m_backStateForLab);
        (m_stateController as LabController).LabManagerController.SetState();
        // Shown last, after the lab state and the top bar callbacks are set up.
        m_stateController.SetActive(true);
    }

    /// <summary>
    /// Tasks to be finished on leaving this sate for any other state
    /// </summary>
    public override void Leave()
    {
        base.Leave();
        (m_stateController as LabController).LabManagerController.UnRegisterTopBarCallbacks();
        (m_uiController as MainMenuUIController).RegisterTopBarCallBacks();
        (m_stateController as LabController).Deactivate3DObject();
        (m_stateController as LabController).LabManagerController.OnLeaveState();
        // Clears the store entry conditions, such as the zombie to highlight, when leaving the
        // store.
        GameManager.Instance.MenuConfigObj.ResetStoreEntryConditions();
    }

    private void SetBackStateForLab()
    {
        switch ((eMenuStates)((m_uiController as MainMenuUIController).MenuManager.StateMachine.PreviousState))
        {
            case eMenuStates.LEAGUE_SELECTION:
                {
                    m_backStateForLab = eMenuStates.LEAGUE_SELECTION;
                    break;
                }
            case eMenuStates.PRE_FIGHT:
                {
                    m_backStateForLab = eMenuStates.PRE_FIGHT;
                    break;
                }
            case eMenuStates.RESULT:
                {
                    // Coming from results, back (and Next) lead on as from the league map.
                    m_backStateForLab = eMenuStates.LEAGUE_SELECTION;
                    break;
                }
        }
    }
}
