/*
 * Runs player 1's failed rip-off quick-time event as a two-part knockdown. On entry it stops
 * auto-movement and AI, cuts player 1's input and pauses the fight timer. Part 1 then opens only
 * the swipe-down input and fires it. KnockDownPart1Initiated, a public method invoked from outside
 * this state, reads how long to wait before the next input. OnUpdate counts that wait down and
 * then runs part 2, which opens only swipe-up and fires it.
 */
using UnityEngine;
using Custom.UFE;

public class InGameStatePlayer1RipOffFail : InGameStateBase
{
    public InGameStatePlayer1RipOffFail(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
            : base(a_stateNumber, a_stateName, a_sharedStateData)
    {
        m_eStateId = eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL;
    }

    /// <summary>
    /// True while the countdown to part 2 is running; set only when the looked-up wait is positive.
    /// </summary>
    private bool bNextInputWaitTimerOn;
    /// <summary>
    /// Set as part 2 starts, so OnUpdate never triggers it again.
    /// </summary>
    private bool bKnockDownPart2Initiated;
    /// <summary>
    /// Seconds left before part 2, counted down in real time.
    /// </summary>
    private float NextInputWaitInterval;

    private ControlsScript P1ControlScript
    {
        get { return LvlController.P1Controller.MyControlScript; }
    }

    ~InGameStatePlayer1RipOffFail() { }

    public override void Init()
    {
    }

    public override void Enter()
    {
        base.Enter();
        if(Debug.isDebugBuild)
            Debug.Log("InGameStatePlayer1RipOffFail Entered");

        LvlController.EnableAutoMovementAndAI(false, true);
        LvlController.P1Controller.MyInputController.EnableDisableAllInputs(false);

        LvlController.CurrentInGameFightMode.PauseGameTimer();

        InitiateMyKnockDownSequencePart1();
    }

    public override void Leave()
    {
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        // Both flags must agree: a countdown is running and part 2 has not started yet.
        if (bNextInputWaitTimerOn)
        {
            if (!bKnockDownPart2Initiated)
            {
                WaitForKnockDownPart2InputWindow();
            }
        }
    }

    private void CheckForSlowMode()
    {
    }

    public override void OnLateUpdate()
    {
    }

    public override void OnFixedUpdate()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void OnParentInit(UnityEngine.GameObject _base)
    {
    }

    private void InitiateMyKnockDownSequencePart1()
    {
        Debug.Log("KnockDown part1 initiated");

        ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).EnableDisableAllInputs(false);
        ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).EnableInput("P1Button5_SwipeDown");
        ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).OnPlayerSwipeDown();
    }

    public void  KnockDownPart1Initiated()
    {
        ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).EnableDisableAllInputs(false);

        // Asks the control script for the outgoing input time linking the current move to the
        // knockdown combo attack; 0 is read as "no link found".
        NextInputWaitInterval = P1ControlScript.GetFrameLinkOutGoingInputTime(P1ControlScript.currentMove, eAnimationMovesState.comboAttack_8_KnockDown, P1ControlScript.MyZombieAssetName);

        if (NextInputWaitInterval == 0)
        {
            // Falls back to the weapon variant of the knockdown combo when the plain one returned
            // 0.
            NextInputWaitInterval = P1ControlScript.GetFrameLinkOutGoingInputTime(P1ControlScript.currentMove, eAnimationMovesState.comboAttack_8_KnockDown_weapon, P1ControlScript.MyZombieAssetName);
        }

        // Only a positive wait starts the countdown; zero or a negative value leaves part 2
        // untriggered by this state.
        if (NextInputWaitInterval > 0)
        {
            bNextInputWaitTimerOn = true;
        }

        Debug.Log("Wait For Next Input " + NextInputWaitInterval);
    }

    private void WaitForKnockDownPart2InputWindow()
    {
        if (NextInputWaitInterval > 0)
        {
            // Unscaled delta ignores Time.timeScale, so slow motion does not stretch the wait; at
            // 60 fps a 0.5 s wait lasts about 30 updates.
            NextInputWaitInterval -= Time.unscaledDeltaTime;
        }
        else
        {
            // Part 2 fires on the first update after the value reaches zero or below, not on the
            // update that crosses zero.
            bNextInputWaitTimerOn = false;
            InitiateMyKnockDownSequencePart2();
        }
    }

    private void InitiateMyKnockDownSequencePart2()
    {
        bKnockDownPart2Initiated = true;
        ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).EnableDisableAllInputs(false);
        ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).EnableInput("P1Button4_SwipeUp");
        ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).OnPlayerSwipeUp();
    }
}
