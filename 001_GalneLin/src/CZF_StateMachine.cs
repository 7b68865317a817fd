using System.Collections.Generic;

/// <summary>
/// The game's state machine: states keyed by number. ChangeState leaves the current state, enters
/// the new one and then reports the change. A machine starts at state 0 without having entered
/// it, so the first change leaves nothing when 0 is not a registered state.
/// </summary>
public class CZF_StateMachine
{
    #region class_members
    protected Dictionary<uint, CZF_StateBase> m_states;
    protected uint m_currentState;
    protected uint m_previousState;
    protected CZF_SharedStateData m_sharedStateData;
    protected MyDelegates.DelegateVoid m_stateChangeComplete;
    private bool m_changeSameState;
    #endregion

    #region class_properties
    /// <summary>When true, a change to the current state leaves and enters it again.</summary>
    public bool ChangeSameState { get { return m_changeSameState; } set { m_changeSameState = value; } }
    public uint PreviousState { get { return m_previousState; } set { m_previousState = value; } }
    #endregion

    public virtual void ChangeState(uint a_toState)
    {
        if (a_toState == m_currentState && !m_changeSameState)
            return;

        CZF_StateBase state;
        if (m_states.TryGetValue(m_currentState, out state))
            state.Leave();

        m_previousState = m_currentState;
        m_currentState = a_toState;

        if (m_states.TryGetValue(m_currentState, out state))
            state.Enter();

        if (m_stateChangeComplete != null)
            m_stateChangeComplete();
    }

    protected void InitSharedStateData()
    {
        if (m_sharedStateData != null)
            m_sharedStateData.InitData();
    }

    public void InitStates()
    {
        foreach (CZF_StateBase state in m_states.Values)
            state.Init();
    }

    #region UPDATE
    public virtual void OnUpdate()
    {
        CZF_StateBase state;
        if (m_states.TryGetValue(m_currentState, out state))
            state.OnUpdate();
    }

    public virtual void OnLateUpdate()
    {
        CZF_StateBase state;
        if (m_states.TryGetValue(m_currentState, out state))
            state.OnLateUpdate();
    }

    public virtual void OnFixedUpdate()
    {
        CZF_StateBase state;
        if (m_states.TryGetValue(m_currentState, out state))
            state.OnFixedUpdate();
    }
    #endregion
}
