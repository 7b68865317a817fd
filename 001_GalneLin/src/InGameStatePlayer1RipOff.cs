/*
 * Runs player 1's rip-off finish. On entry it caches both transforms and measures their horizontal
 * distance. The target distance is the sum of both fighters' AvgHitReach. Input and AI are
 * disabled and forces reset, and only forward and backward input are re-enabled. OnUpdate then
 * moves through phases. If entry came during a heavy combo or special move, it first waits for
 * both fighters to be idle. Next both walk forward until they are within the target distance, then
 * stop and go idle. The rip-off QTE then starts with player 2 groggy, and the groggy press is
 * repeated while the QTE runs. InitiateMyRipOffAnimation fires player 1's rip-off input when the
 * fight mode reports the rip-off.
 */
using SmartMath;
using Custom.UFE;

public class InGameStatePlayer1RipOff : InGameStateBase
{
	//---------------------------------------
	public InGameStatePlayer1RipOff(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
		: base(a_stateNumber, a_stateName, a_sharedStateData)
	{
		m_eStateId = eInGameStates.PLAYER1_RIP_OFF_QTE;
	}

	//---------------------------------------
	~InGameStatePlayer1RipOff()
	{

	}

    //---------------------------------------
    //members
    //Early in my pose i may have been in a perma hand loop in combo or special
    //this flag detects that and sets our pathway accordingly after we are stunned
    private bool bRipOffEnteredInSpecialOrHeavyCombo;
    /// <summary>
    /// True while the walk-forward phase is running. It is set on Enter or once both fighters
    /// become idle after a combo or special move.
    /// </summary>
    private bool bWaitingForAutoMovementComplete;
    /// <summary>
    /// Set once the walk ends. It stays true for the rest of this state, and the RipOffQTEStarted
    /// flag on the level controller separates the QTE-start phase from the QTE-running phase.
    /// </summary>
    private bool bAutoMovementCompleted;

    /// <summary>
    /// These are cached in Enter and read by IsRipWinFarAway, so that method depends on Enter
    /// having run first.
    /// </summary>
    private UnityEngine.Transform m_p1trans;
    private UnityEngine.Transform m_p2trans;
    /// <summary>
    /// The separation is the absolute difference in x only. It is recomputed on each
    /// IsRipWinFarAway call.
    /// </summary>
    private float m_fSeparation;
    /// <summary>
    /// The target is the sum of both AvgHitReach values. For example, reaches of 1.5 and 1.5 give a
    /// target of 3.
    /// </summary>
    private float m_fTargetSeparation;
    //--------------------------------------

	//---------------------------------------
	public override void Init()
	{
			
	}

	//---------------------------------------
	public override void Enter()
	{
		base.Enter();

        m_p1trans = ((UnityEngine.Component)LvlController.P1Controller.MyControlScript).transform;
        m_p2trans = ((UnityEngine.Component)LvlController.P2Controller.MyControlScript).transform;
        // For example, player 1 at x=2 and player 2 at x=6 give a separation of 4. With a target
        // of 3, the fighters still have to walk.
        m_fSeparation = UnityEngine.Mathf.Abs(m_p1trans.position.x - m_p2trans.position.x);
        m_fTargetSeparation = LvlController.P1Controller.MyControlScript.myInfo.physics.AvgHitReach +
                              LvlController.P2Controller.MyControlScript.myInfo.physics.AvgHitReach;

        //disable input
        LvlController.P1Controller.MyInputController.EnableDisableAllInputs(false);
        LvlController.P2Controller.MyInputController.EnableDisableAllInputs(false);

        //pause the inGameTimer
		LvlController.CurrentInGameFightMode.PauseGameTimer();

        LvlController.EnableAutoMovementAndAI(false, true);
        LvlController.P1Controller.MyPhysicsScript.ResetForces(true, true);
        LvlController.P2Controller.MyPhysicsScript.ResetForces(true, true);
        // Only forward and backward are re-enabled, so the walk inputs sent in OnUpdate go through
        // while everything else stays off.
        LvlController.P1Controller.MyInputController.EnableInput("P1Button11_Forward");
        LvlController.P1Controller.MyInputController.EnableInput("P1Button12_Backward");
        LvlController.P2Controller.MyInputController.EnableInput("P2Button11_Forward");
        LvlController.P2Controller.MyInputController.EnableInput("P2Button12_Backward");
        
        // A light attack gets no special handling and ends up on the same else path as any other
        // move.
        if (LvlController.P1Controller.MyControlScript.IsInLightAttack())
        {
            //WHO CARES!
        }
        // A heavy combo or special move postpones the walk until both fighters are idle. Any other
        // move starts the walk on the next update.
        if (LvlController.P1Controller.MyControlScript.IsInHeavyComboAttack()
            || LvlController.P1Controller.MyControlScript.IsInSpecialMoveAction()
            )
        {
            bRipOffEnteredInSpecialOrHeavyCombo = true;
            bWaitingForAutoMovementComplete = false;
            bAutoMovementCompleted = false;
        }
        else
        {
            bRipOffEnteredInSpecialOrHeavyCombo = false;
            bWaitingForAutoMovementComplete = true;
            bAutoMovementCompleted = false;
        }
    }


	//---------------------------------------
	public override void Leave()
	{

	}

	//---------------------------------------
	public override void OnUpdate()
	{
		base.OnUpdate();

        //Seeing if my auto movement complete after being stuck with a combo
        if (bRipOffEnteredInSpecialOrHeavyCombo
            && LvlController.P1Controller.MyControlScript.IsInIdle()
            && LvlController.P2Controller.MyControlScript.IsInIdle()
            )
        {
            // This hands off from the combo wait to the walk phase. Clearing the entry flag keeps
            // it from triggering again.
            bWaitingForAutoMovementComplete = true;
            bRipOffEnteredInSpecialOrHeavyCombo = false;
        }

        //for all pathways wait for the auto movement of both players to complete
        if (bWaitingForAutoMovementComplete
            && !LvlController.RipOffQTEStarted
            )
        {
            // While the fighters are still farther apart than the target, both keep being driven
            // forward on each update.
            if (IsRipWinFarAway())
            {
                ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).OnPlayerMoveForwardInput(true);
                ((RalletecInputControllerPlayer2)LvlController.P2Controller.MyInputController).OnAIMoveFwd();
            }
            else
            {
                // Once close enough, the walk flag is cleared and the completed flag set. The next
                // update can then start the QTE when both fighters are idle.
                bWaitingForAutoMovementComplete = false;
                bAutoMovementCompleted = true;

                //Auto movementcomplete. The charactesrs are looking at eachother.
                LvlController.P1Controller.MyPhysicsScript.ResetForces(true, true);
                LvlController.P2Controller.MyPhysicsScript.ResetForces(true, true);
                UnityEngine.Debug.Log("AutoMovement complete");
                //reset them to idle
                ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).OnPlayerMoveForwardInput(false);
                // Both fighters are sent to their basic idle move, which the QTE-start check waits
                // for.
                LvlController.P1Controller.MyControlScript.MyMoveSet.PlayBasicMove(LvlController.P1Controller.MyControlScript.MyMoveSet.basicMoves.idle);
                LvlController.P2Controller.MyControlScript.MyMoveSet.PlayBasicMove(LvlController.P2Controller.MyControlScript.MyMoveSet.basicMoves.idle);
            }
        }


        // This runs once, because StartRipOffQTE sets the state that RipOffQTEStarted reports.
        // Input and AI are locked again first, then player 2 is made groggy.
        if (bAutoMovementCompleted
            && !LvlController.RipOffQTEStarted
            && LvlController.P1Controller.MyControlScript.IsInIdle() 
            && LvlController.P2Controller.MyControlScript.IsInIdle())
        {
            LvlController.P1Controller.MyInputController.EnableDisableAllInputs(false);
            LvlController.P2Controller.MyInputController.EnableDisableAllInputs(false);
            LvlController.EnableAutoMovementAndAI(false, true);
            // The groggy input is enabled before OnAIGroggyPress fires it.
            LvlController.P2Controller.MyInputController.EnableInput("P2Button16_Groggy");
            ((RalletecInputControllerPlayer2)LvlController.P2Controller.MyInputController).OnAIGroggyPress();
			
			LvlController.P2Controller.MyControlScript.ResetMyStunFromEarlierReaction(PossibleStates.Stand, SubStates.Idle);
            LvlController.InGameTextController.HUDController.InGameTextHandler.ShowEndIt();		
            // The QTE starts after the END IT text is shown and player 2's stun is reset to
            // standing idle.
            LvlController.StartRipOffQTE();
        }

        // While the QTE runs, player 2 is re-pressed into groggy and its stun reset to standing
        // idle on each update, which keeps it standing groggy.
        if (bAutoMovementCompleted
            && LvlController.RipOffQTEStarted)
        {
            //Groggy guy
            LvlController.P2Controller.MyInputController.EnableInput("P2Button16_Groggy");
            ((RalletecInputControllerPlayer2)LvlController.P2Controller.MyInputController).OnAIGroggyPress();

			LvlController.P2Controller.MyControlScript.ResetMyStunFromEarlierReaction(PossibleStates.Stand, SubStates.Idle);
        }
	}

	//---------------------------------------
	public override void OnLateUpdate()
	{
	}

	//---------------------------------------
	public override void OnFixedUpdate()
	{
	}

	//---------------------------------------
	public override void OnDestroy()
	{
	}

	//---------------------------------------
	public override void OnParentInit(UnityEngine.GameObject _base)
	{
	}

    //---------------------------------------
    public bool IsRipWinFarAway()
    {
        // This also updates the cached separation. Because the test is strictly greater, a
        // separation equal to the target counts as close enough.
        m_fSeparation = UnityEngine.Mathf.Abs(m_p1trans.position.x - m_p2trans.position.x);
        if (m_fSeparation > m_fTargetSeparation)
        {
            return true;
        }
        return false;
    }

    //---------------------------------------
    public void InitiateMyRipOffAnimation()
    {
        ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).EnableInput("P1Button14_RipOff");
        ((RalletecInputControllerPlayer1)LvlController.P1Controller.MyInputController).OnPlayerRipOffPress();
    }
}
