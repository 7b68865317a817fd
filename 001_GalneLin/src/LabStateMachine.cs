/*
 * Builds the lab's three sub-screen states, New, Zombies and Equipment, keyed by their
 * eLabScreenStates value. Each state is bound to the lab manager and to the screen controller that
 * GetScreenController returns for it. Screen controllers request transitions through the
 * registered ChangeState callback, which first sends a placement content request for the target
 * screen and then switches state. The previous state serves the top bar's back action, and callers
 * can overwrite it.
 */
using System.Collections.Generic;
using GalneLin;

public class LabStateMachine : UIStateMachineBase
{
    public LabStateMachine(LabManagerController a_controller)
    {
        m_sharedStateData = new CMenuStateMachineSharedStateData(this);
        m_states = new Dictionary<uint, CZF_StateBase>();        
        m_states[(uint)LabManagerController.eLabScreenStates.New] = new NewState((uint)LabManagerController.eLabScreenStates.New, LabManagerController.eLabScreenStates.New.ToString(), m_sharedStateData);
        m_states[(uint)LabManagerController.eLabScreenStates.Zombies] = new LabZombieScreenState((uint)LabManagerController.eLabScreenStates.Zombies, LabManagerController.eLabScreenStates.Zombies.ToString(), m_sharedStateData);
        m_states[(uint)LabManagerController.eLabScreenStates.Equipment] = new LabEquipmentStatsState((uint)LabManagerController.eLabScreenStates.Equipment, LabManagerController.eLabScreenStates.Equipment.ToString(), m_sharedStateData);
        // Runs after all three states are in the dictionary and before any controller is bound.
        InitSharedStateData();
        foreach (KeyValuePair<uint, CZF_StateBase> var in m_states)
        {
            (var.Value as UIStateBase).InitUIController(a_controller);
            (var.Value as UIStateBase).StateController = a_controller.GetScreenController((LabManagerController.eLabScreenStates)var.Value.StateNumber);
            (var.Value as UIStateBase).StateController.RegisterCallbacks(ChangeState);
        }
        // InitStates comes last, once every state has both its UI controller and its state
        // controller.
        InitStates();
    }
    public LabManagerController.eLabScreenStates CurrentState{ get{ return (LabManagerController.eLabScreenStates)m_currentState; } }
    
    ~LabStateMachine()
    {
        m_states = null;
        m_sharedStateData = null;
    }

    private void OnPlacementEvent(int index)
    {
        // Indexes with no matching case send no request.
        switch (index)
        {
            case (int)LabManagerController.eLabScreenStates.New:
                AddPlacement.Instance.ContentRequest("store_new");
                break;
            case (int)LabManagerController.eLabScreenStates.Zombies:
                AddPlacement.Instance.ContentRequest("store_zombie");
                break;
            case (int)LabManagerController.eLabScreenStates.Equipment:
                AddPlacement.Instance.ContentRequest("Store_Weapon");
                break;
        }
    }

    public void ChangeState(int a_toState)
    {
        OnPlacementEvent(a_toState);
        base.ChangeState((uint)a_toState);
    }

    public void ChangeStateToPreviousState(MenuTopBarController.eStateMachineEnum a_callbackForStateMachine)
    {
        // Back events aimed at other state machines are ignored here.
        if (a_callbackForStateMachine == MenuTopBarController.eStateMachineEnum.LabStateMachine)
        {
            base.ChangeState(PreviousState);
        }
    }

    public void OverridePreviousState(eMenuStates a_toState)
    {
        // The value is stored as a raw number, so the next back action switches to whatever state
        // has that number.
        PreviousState = (uint)a_toState;
    }

    public UIStateBase GetState(eMenuStates state)
    {
        // The dictionary indexer throws KeyNotFoundException when the cast number is not one of
        // the three lab states.
        return m_states[(uint)state] as UIStateBase;
    }


    public void RegisterStateChangedDelegate(MyDelegates.DelegateVoid a_delegate)
    {
        m_stateChangeComplete = a_delegate;
    }

    public void ResetStateMachine()
    {
        m_currentState = 0;
        m_previousState = 0;
    }
}
