using System.Collections.Generic;
using UnityEngine;
using GalneLin;

/// <summary>
/// The main menu's state machine. It has one state per menu screen (eMenuStates), and each state
/// works through the controller on the GameObject that the MainMenuUIController lists for it.
/// The states' numbers are eMenuStates values, so a state number casts straight back to its screen.
/// </summary>
public class MenuStateMachine : UIStateMachineBase
{
    public MenuStateMachine(MainMenuUIController a_controller)
    {
        m_sharedStateData = new CMenuStateMachineSharedStateData(this);
        m_states = new Dictionary<uint, CZF_StateBase>();

        for (eMenuStates menuState = eMenuStates.LEAGUE_SELECTION; menuState < eMenuStates.LAST; menuState++)
        {
            UIStateBase state = CreateState(menuState);
            if (state == null)
            {
                continue;
            }

            // GetGameObjectForState returns null for a screen the scene does not list. Such a
            // screen gets no state, so changing to it leaves the current screen and enters nothing.
            GameObject stateGO = a_controller.GetGameObjectForState(menuState);
            if (stateGO == null)
            {
                Debug.Log("MenuStateMachine: no screen object for " + menuState);
                continue;
            }

            state.InitUIController(a_controller);
            state.InitStateController(stateGO);
            state.StateController.RegisterCallbacks(ChangeState);
            m_states[(uint)menuState] = state;
        }

        InitSharedStateData();
        // Runs after every state has its controller and callbacks, since each state's Init works
        // through its controller. Every screen is therefore initialised when the menu loads.
        InitStates();
    }

    public eMenuStates CurrentState { get { return (eMenuStates)m_currentState; } }

    /// <summary>
    /// The state class for each screen; PLAYER_PROFILE has none.
    /// </summary>
    private UIStateBase CreateState(eMenuStates a_state)
    {
        uint stateNumber = (uint)a_state;
        string stateName = a_state.ToString();

        switch (a_state)
        {
            case eMenuStates.LEAGUE_SELECTION:
                return new LeagueSelectionState(stateNumber, stateName, m_sharedStateData);
            case eMenuStates.DAILY_BONUS:
                return new DailyBonus(stateNumber, stateName, m_sharedStateData);
            case eMenuStates.SETTINGS:
                return new SettingsMenu(stateNumber, stateName, m_sharedStateData);
            case eMenuStates.HANGOUT:
                return new SocialState(stateNumber, stateName, m_sharedStateData);
            case eMenuStates.IN_APP_PURCHASE_SERVER:
                return new IAPState(stateNumber, stateName, m_sharedStateData);
            case eMenuStates.ACHIEVEMENTS:
                return new AchievementState(stateNumber, stateName, m_sharedStateData);
            case eMenuStates.GACHA_INVENTORY:
                return new GachaState(stateNumber, stateName, m_sharedStateData);
            case eMenuStates.PRE_FIGHT:
                return new PrefightState(stateNumber, stateName, m_sharedStateData);
            case eMenuStates.LAB:
                return new LabState(stateNumber, stateName, m_sharedStateData);
            case eMenuStates.RESULT:
                return new ResultState(stateNumber, stateName, m_sharedStateData);
            case eMenuStates.SUNSHINE_ANIM:
                return new SunshineAnimState(stateNumber, stateName, m_sharedStateData);
            case eMenuStates.ACHIEVEMENT_POPUP_SCREEN:
                return new AchievementPopupState(stateNumber, stateName, m_sharedStateData);
        }
        return null;
    }

    #region ChangeState
    public void ChangeState(int a_toState)
    {
        ChangeState((uint)a_toState);
    }

    public void ChangeState(eMenuStates a_toState)
    {
        ChangeState((uint)a_toState);
    }

    /// <summary>
    /// Reports the screen being left and the one asked for to analytics, then changes state.
    /// </summary>
    public override void ChangeState(uint a_toState)
    {
        AnalyticsEventHandler.SourceScreenName(CurrentState, (eMenuStates)a_toState);
        base.ChangeState(a_toState);
    }

    public void ChangeStateToPreviousState(MenuTopBarController.eStateMachineEnum a_callbackForStateMachine)
    {
        if (a_callbackForStateMachine == MenuTopBarController.eStateMachineEnum.MenuStateMachine)
        {
            // Going back is not reported to analytics.
            base.ChangeState(PreviousState);
        }
    }

    public void OverridePreviousState(eMenuStates a_toState)
    {
        // After this, the next back step goes to a_toState rather than to the state actually left.
        PreviousState = (uint)a_toState;
    }
    #endregion

    /// <summary>
    /// Throws KeyNotFoundException for a screen that has no state.
    /// </summary>
    public UIStateBase GetState(eMenuStates a_state)
    {
        return m_states[(uint)a_state] as UIStateBase;
    }

    /// <summary>
    /// Keeps one delegate, run after every state change; a new call replaces the previous one.
    /// </summary>
    public void RegisterStateChangedDelegate(MyDelegates.DelegateVoid a_delegate)
    {
        m_stateChangeComplete = a_delegate;
    }
}
