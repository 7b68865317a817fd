/*
 * Starts the 3-2-1 fight countdown on whichever tutorial or skip manager is assigned. It then
 * hooks into that countdown state so the phase ends when the countdown calls back. Update installs
 * _EndPhaseCallback on the countdown state's m_FTUEEndPhase while the fight mode reports
 * COUNTDOWN321. The callback ends the phase and removes the hook. On the skip path it also calls
 * OnFtueSkip.
 */
using UnityEngine;

public class FightCountDown : FtuePhaseBase
{
    #region INSPECTOR_VARS
    [SerializeField]
    private InGameFtueManager m_inGameFtue = null;

    [SerializeField]
    private InGameFtueSkip m_inGameSkipFtue = null;
    #endregion

    #region MEMBER_VARS
    private bool m_EndPhaseCallbackAssigned = false;
    #endregion

    protected override void Start()
    {
        base.Start();

        if (m_inGameFtue != null)
        {
            m_inGameFtue.LvlController.CurrentInGameFightMode.Start321CountDown();
        }
        
        if (m_inGameSkipFtue != null)
        {
            m_inGameSkipFtue.LvlController.CurrentInGameFightMode.Start321CountDown();
        }
    }

    protected override void Update()
    {
        base.Update();

        // The CurrentStateId check guards the cast, which is valid only while the current state is
        // the countdown state.
        if (m_inGameFtue != null && m_inGameFtue.LvlController.CurrentInGameFightMode.CurrentStateId == eInGameStates.COUNTDOWN321 && !m_EndPhaseCallbackAssigned)
        {
            ((InGameStateCountDown321)m_inGameFtue.LvlController.CurrentInGameFightMode.CurrentState).m_FTUEEndPhase = _EndPhaseCallback;
            m_EndPhaseCallbackAssigned = false;
        }

        if (m_inGameSkipFtue != null && m_inGameSkipFtue.LvlController.CurrentInGameFightMode.CurrentStateId == eInGameStates.COUNTDOWN321 && !m_EndPhaseCallbackAssigned)
        {
            ((InGameStateCountDown321)m_inGameSkipFtue.LvlController.CurrentInGameFightMode.CurrentState).m_FTUEEndPhase = _EndPhaseCallback;
            m_EndPhaseCallbackAssigned = false;
        }
    }

    protected override void OnDestroy ()
	{
        base.OnDestroy();
    }

    protected override void OnEnable ()
	{
        base.OnEnable();
    }

    protected override void OnDisable ()
	{
        base.OnDisable();
    }

    public override void OnLeave ()
	{
        base.OnLeave();
    }

    public override void OnResetDefault()
    {
        base.OnResetDefault();
    }

    public override void RegisterDel (MyDelegates.DelegateVoid a_onEnd)
	{
        m_onEnd = a_onEnd;
    }

    public override void SetThisPhase ()
	{
        base.SetThisPhase();
    }

    public override void OnTap ()
	{
        base.OnTap();
    }

    protected override void EndPhase ()
	{
        base.EndPhase();
    }

    /// <summary>
    /// The phase ends before the hook is removed. Both casts assume the fight mode is still in its
    /// countdown state when the callback runs.
    /// </summary>
    private void _EndPhaseCallback()
    {
        EndPhase();

        if (m_inGameFtue != null)
        {
            ((InGameStateCountDown321)m_inGameFtue.LvlController.CurrentInGameFightMode.CurrentState).m_FTUEEndPhase = null;
        }

        if (m_inGameSkipFtue != null)
        {
            ((InGameStateCountDown321)m_inGameSkipFtue.LvlController.CurrentInGameFightMode.CurrentState).m_FTUEEndPhase = null;
            // The skipped tutorial fights on from here as a plain fight.
            m_inGameSkipFtue.OnFtueSkip();
        }
    }
}
