/*
 * Drives a fight mode whose state machine is filled with the intro, countdown, fight, pause,
 * special-move, rip-off, win/lose and result states, and turns fight events into state changes.
 * Player 2's health reaching zero during the fight or a player-1 special move moves the machine to
 * the rip-off QTE. A finishing knockdown moves it to the QTE fail state. A completed rip-off
 * starts the rip-off animation on that state. Setup gives each player its own event manager and
 * hands those managers to boosts, secondary objectives, scoring and in-game text. Fight-end
 * results and scores then branch on whether player 1 is still alive.
 */
using SmartMath;

namespace GalneLin
{
public class InGameWranglerMode : InGameFightModeBase
{
	//---------------------------------------
    public InGameWranglerMode(LevelController a_LvlMgr)
        : base(a_LvlMgr)
    {
        //Setting the state machine up
        m_stateMachine.PopulateMyStateMachine(new eInGameStates[]{
            eInGameStates.INIT,
            eInGameStates.FIGHT,
            eInGameStates.PAUSED,
            eInGameStates.PLAYER1_INTRO,
            eInGameStates.PLAYER2_INTRO,
            eInGameStates.COUNTDOWN321,
            eInGameStates.PLAYER1_COMBO4_QTE,
            eInGameStates.PLAYER1_SPMOVE1,
            eInGameStates.PLAYER1_SPMOVE2,
            eInGameStates.PLAYER1_SPMOVE3,
            eInGameStates.PLAYER2_SPMOVE1,
            eInGameStates.PLAYER2_SPMOVE2,
            eInGameStates.PLAYER2_SPMOVE3,
            eInGameStates.PLAYER1_RIP_OFF_QTE,
            eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL,
            eInGameStates.PLAYER1_WIN_FIGHT,
            eInGameStates.PLAYER1_LOSE_FIGHT,
            eInGameStates.RESULT_SCREEN,
			eInGameStates.FTUE_LUCREZIA_POPUP
            });
        // States must be registered by PopulateMyStateMachine before InitStates runs on them.
        m_stateMachine.InitStates();
    }
    
    //---------------------------------------
    ~InGameWranglerMode()
    {
    }

    //---------------------------------------
    public override void Player2HealthZero_FightMode()
    {
        // The base handling runs first. The state check only decides whether to switch to the
        // rip-off QTE.
        base.Player2HealthZero_FightMode();
        //Just at the right time, kick the mofo off the ring
        if (m_stateMachine.CurrentStateId == eInGameStates.FIGHT
            || m_stateMachine.CurrentStateId == eInGameStates.PLAYER1_SPMOVE1
            || m_stateMachine.CurrentStateId == eInGameStates.PLAYER1_SPMOVE2
            || m_stateMachine.CurrentStateId == eInGameStates.PLAYER1_SPMOVE3)
        {
            // In any state other than FIGHT or a player-1 special move, such as PAUSED or an
            // intro, the current state is kept.
            m_stateMachine.ChangeState(eInGameStates.PLAYER1_RIP_OFF_QTE);
        }
    }

    public override void Player1FinishingKnockDown1_FightMode()
    {
        base.Player1FinishingKnockDown1_FightMode();
        // Both finishing knockdown variants lead to the same QTE fail state once the base handling
        // is done.
        m_stateMachine.ChangeState(eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL);
    }

    public override void Player1FinishingKnockDown2_FightMode()
    {
        base.Player1FinishingKnockDown2_FightMode();
        // Same path as the first knockdown variant: base handling, then the QTE fail state.
        m_stateMachine.ChangeState(eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL);
    }

    //---------------------------------------
    public override void Player1RipOff_FightMode()
    {
        // The as-cast below expects the machine to be in PLAYER1_RIP_OFF_QTE, which
        // Player2HealthZero_FightMode enters. In any other state the cast yields null.
        base.Player1RipOff_FightMode();
        //Woohoo, the dude cleared the ring. We are finished!
        if (null != m_objLevelController.VoiceOverHandler)
        {
            // The voice-over handler may be absent. In that case the rip-off goes ahead without
            // the line.
            m_objLevelController.VoiceOverHandler.FireVo(eVOType.NOOOOOO);
        }

        //Trigger the rip off anim
        (m_stateMachine.CurrentState as InGameStatePlayer1RipOff).InitiateMyRipOffAnimation();
    }

    //---------------------------------------
    public override void OnUpdate()
    {
        base.OnUpdate();

        // The game timer is advanced after the base update on each OnUpdate.
        UpdateGameTimer();
    }

    //---------------------------------------
    public override void AddInGameEventManagers()
    {
        base.AddInGameEventManagers();
		// Each manager takes its own controller first and the opponent second, so the two
		// instances mirror each other.
		LvlController.P1Controller.MyControlScript.InGameEvtMgr = new InGameEventManager(LvlController.P1Controller, LvlController.P2Controller);
		LvlController.P2Controller.MyControlScript.InGameEvtMgr = new InGameEventManager(LvlController.P2Controller, LvlController.P1Controller);

        //Set our Boosts event managers
		LvlController.P1Controller.MyBoostMgr.InGameEventMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
		// Each boost manager gets the same instance as its player's control script, not a new one,
		// so boost events and control events go through one manager per player.
		LvlController.P2Controller.MyBoostMgr.InGameEventMgr = LvlController.P2Controller.MyControlScript.InGameEvtMgr;
	}

    //---------------------------------------
    public override void AddObjectivesScoringAndTextHandlers()
    {
        //----------------------------------------------
        //Doing the Sec objectives
		SecObjMgr.Player1InGameEvtMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
		// This method reads the managers that AddInGameEventManagers assigns, so that call has to
		// come first.
		SecObjMgr.Player2InGameEvtMgr = LvlController.P2Controller.MyControlScript.InGameEvtMgr;

        //-----------------------------------------------
        //Doing the score mgr
        ScoreMgr.ResetAllScores();
        // Scores are reset before the fight mode and objective manager are attached. Scoring
        // listens only to player 1's event manager.
        ScoreMgr.CurrentFightMode = LvlController.GameMgr.CurrentFightMode;
        ScoreMgr.SecObjMgr = LvlController.GameMgr.SecObjMgr;
		ScoreMgr.InGameEventMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
        //register all callbacks
        ScoreMgr.RegisterCallbacks(true);

        //-----------------------------------------------
        //Doing the InGameTextHandlerController
        UnityEngine.GameObject gameObj = UnityEngine.GameObject.Find("(Game)");
        // The text controller is added as a new component on the scene object named "(Game)", and
        // each call adds another one.
        LvlController.InGameTextController = gameObj.AddComponent<InGameTextSystemController>();
        LvlController.InGameTextController.P1EventMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
        LvlController.InGameTextController.P2EventMgr = LvlController.P2Controller.MyControlScript.InGameEvtMgr;
        // Callbacks are registered after both event managers are set, because registration
        // subscribes to those managers.
        LvlController.InGameTextController.RegisterCallbacksToEventMgr(true);
        LvlController.InGameTextController.HUDController = LvlController.UIManager.HUDController;
        // The score manager shares the same text controller instance that was just created.
        ScoreMgr.InGameTextController = LvlController.InGameTextController;
    }
    
    /// <summary>
    /// Nothing is added to the base behaviour here.
    /// </summary>
    public override void UnequipConsumedBoostsFightEnd()
    {
        base.UnequipConsumedBoostsFightEnd();
    }
    
    public override void CalculateFightInitSecondaryObjectivesResults()
    {
        base.CalculateFightInitSecondaryObjectivesResults();
        // The game-init objective rewards are computed after the base pass.
        SecObjMgr.CalculateRewardGameInitObjectives();
    }

    public override void CalculateRemainingSecondaryObjectivesResults()
    {
		// FightEnd is raised on both players before any win or lose event. The stats call that
		// follows comes between the two.
		LvlController.P1Controller.MyControlScript.InGameEvtMgr.FightEnd();
		LvlController.P2Controller.MyControlScript.InGameEvtMgr.FightEnd();

        GameMgr.CurrentFightMode.MamageFightEndStats();

		// A living player 1 counts as the winner. On a loss, only SaveFightStats runs, without
		// ManageFightWinStats.
		if (LvlController.P1Controller.HealthMgr.IsAlive)
        {
			LvlController.P2Controller.MyControlScript.InGameEvtMgr.FightLose();
			LvlController.P1Controller.MyControlScript.InGameEvtMgr.FightWin();
            GameMgr.CurrentFightMode.ManageFightWinStats();
            GameMgr.CurrentFightMode.SaveFightStats();     
        }
        else
        {
			LvlController.P1Controller.MyControlScript.InGameEvtMgr.FightLose();
			LvlController.P2Controller.MyControlScript.InGameEvtMgr.FightWin();
            GameMgr.CurrentFightMode.SaveFightStats();
        }
    }
    
    public override void CalculateScoringResults()
    {
        //Get our scores now
        ScoreMgr.RegisterCallbacks(false);

		// The two branches differ only in the win or lose calculation. Both totals are computed
		// after it in both cases.
		if (LvlController.P1Controller.HealthMgr.IsAlive)
        {
            ScoreMgr.FightEndCalculations();
            ScoreMgr.FightWinCalculations();
            ScoreMgr.CalculateTotalRewardWithFightEndChallengesOnly();
            ScoreMgr.CalculateTotalRewardAllChallengesIncluded();
        }
        else
        {
            ScoreMgr.FightEndCalculations();
            ScoreMgr.FightLoseCalculations();
            ScoreMgr.CalculateTotalRewardWithFightEndChallengesOnly();
            ScoreMgr.CalculateTotalRewardAllChallengesIncluded();
        }        
       
        // Base scoring runs last, after this mode's totals are in place.
        base.CalculateScoringResults();
    }
}
}
