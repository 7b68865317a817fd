/*
 * Runs a grind fight with the same states, event wiring, timer updates and knockout-to-rip-off-QTE
 * flow as the regular fight mode. Secondary-objective callbacks are registered during setup and
 * unregistered at fight end, before the fight-end objectives are rewarded. On a win it rewards the
 * win, finishing-move and win-condition objectives and saves the fight's stats. Unlike the regular
 * mode, it unlocks no next fight, league or zombie and sets no crown info. Scoring runs the full
 * sequence, including both challenge-bonus steps.
 */
using UnityEngine;

namespace GalneLin
{
    public class InGameGrindFightMode : InGameFightModeBase
    {
        public InGameGrindFightMode(LevelController a_LvlMgr)
            : base(a_LvlMgr)
        {
            // The state list is identical to the other two modes, and InitStates follows once it
            // is set.
            m_stateMachine.PopulateMyStateMachine(new eInGameStates[] 
                                                        {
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
                                                            eInGameStates.FTUE_LUCREZIA_POPUP,
                                                        }
                                                        );
            m_stateMachine.InitStates();
        }

        ~InGameGrindFightMode()
        {

        }

        /// <summary>
        /// Only FIGHT or one of player 1's three special moves leads from a knockout of player 2 to
        /// the rip-off QTE. A knockout during PAUSED or a player-2 special move keeps the current
        /// state.
        /// </summary>
        public override void Player2HealthZero_FightMode()
        {
            base.Player2HealthZero_FightMode();

            if (m_stateMachine.CurrentStateId == eInGameStates.FIGHT ||
                m_stateMachine.CurrentStateId == eInGameStates.PLAYER1_SPMOVE1 ||
                m_stateMachine.CurrentStateId == eInGameStates.PLAYER1_SPMOVE2 ||
                m_stateMachine.CurrentStateId == eInGameStates.PLAYER1_SPMOVE3)
            {
                m_stateMachine.ChangeState(eInGameStates.PLAYER1_RIP_OFF_QTE);
            }
        }

        /// <summary>
        /// After the base handling, a finishing knockdown sends the fight to the rip-off failure
        /// state. Knockdown 2 does the same.
        /// </summary>
        public override void Player1FinishingKnockDown1_FightMode()
        {
            base.Player1FinishingKnockDown1_FightMode();
            m_stateMachine.ChangeState(eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL);
        }

        public override void Player1FinishingKnockDown2_FightMode()
        {
            base.Player1FinishingKnockDown2_FightMode();
            m_stateMachine.ChangeState(eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL);
        }

        /// <summary>
        /// The voice line fires only when a handler exists. The current state must be an
        /// InGameStatePlayer1RipOff object when this runs, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        public override void Player1RipOff_FightMode()
        {
            base.Player1RipOff_FightMode();
            if (null != m_objLevelController.VoiceOverHandler)
            {
                
                 m_objLevelController.VoiceOverHandler.FireVo(eVOType.NOOOOOO);
            }
            
            ((InGameStatePlayer1RipOff)m_stateMachine.CurrentState).InitiateMyRipOffAnimation();
        }

        /// <summary>
        /// The base update runs first, and then the game timer advances on every call.
        /// </summary>
        public override void OnUpdate()
        {
            base.OnUpdate();
            UpdateGameTimer();
        }

        /// <summary>
        /// Each player gets a new manager, built with that player first and the opponent second.
        /// The boost manager shares the same instance as the control script.
        /// </summary>
        public override void AddInGameEventManagers()
        {
            base.AddInGameEventManagers();

            LvlController.P1Controller.MyControlScript.InGameEvtMgr = new InGameEventManager(LvlController.P1Controller, LvlController.P2Controller);
            LvlController.P2Controller.MyControlScript.InGameEvtMgr = new InGameEventManager(LvlController.P2Controller, LvlController.P1Controller);

            LvlController.P1Controller.MyBoostMgr.InGameEventMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
            LvlController.P2Controller.MyBoostMgr.InGameEventMgr = LvlController.P2Controller.MyControlScript.InGameEvtMgr;
        }

        /// <summary>
        /// The objectives manager needs the event managers created by AddInGameEventManagers, so
        /// that method runs first. The callbacks registered here are unregistered again in
        /// CalculateRemainingSecondaryObjectivesResults.
        /// </summary>
        public override void AddObjectivesScoringAndTextHandlers()
        {

            base.AddObjectivesScoringAndTextHandlers();

            SecObjMgr.Player1InGameEvtMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
            SecObjMgr.Player2InGameEvtMgr = LvlController.P2Controller.MyControlScript.InGameEvtMgr;

            //Objectives Handler
            SecObjMgr.RegisterFightObjectivesSpecificCallbacks(true);

            //Score Handler
            ScoreMgr.ResetAllScores();
            // The score manager listens to player 1's event manager only.
            ScoreMgr.CurrentFightMode = LvlController.GameMgr.CurrentFightMode;
            ScoreMgr.SecObjMgr = LvlController.GameMgr.SecObjMgr;
            ScoreMgr.InGameEventMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
            ScoreMgr.RegisterCallbacks(true);

            //Text Handler            
            GameObject objGame = GameObject.Find("(Game)");
            // A new text controller component is added to the "(Game)" object on each call. It is
            // hooked to both players' event managers, and then to the HUD and the score manager.
            LvlController.InGameTextController = objGame.AddComponent<InGameTextSystemController>();
            LvlController.InGameTextController.P1EventMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
            LvlController.InGameTextController.P2EventMgr = LvlController.P2Controller.MyControlScript.InGameEvtMgr;
            LvlController.InGameTextController.RegisterCallbacksToEventMgr(true);

            //HUD Controller handling
            LvlController.InGameTextController.HUDController = LvlController.UIManager.HUDController;

            //Linking with the Score
            ScoreMgr.InGameTextController = LvlController.InGameTextController;
        }

        public override void UnequipConsumedBoostsFightEnd()
        {
            base.UnequipConsumedBoostsFightEnd();
        }

        public override void CalculateFightInitSecondaryObjectivesResults()
        {
            // After the base step, the objectives judged at the start of the fight are rewarded.
            base.CalculateFightInitSecondaryObjectivesResults();
            SecObjMgr.CalculateRewardGameInitObjectives();
        }

        /// <summary>
        /// Callbacks are unregistered before FightEnd, and fight-end objectives are rewarded after
        /// both players' FightEnd. The outcome depends on player 1's IsAlive only. On a win, the
        /// stats are saved after the three objective groups are rewarded. No unlock steps follow,
        /// unlike in the regular mode.
        /// </summary>
        public override void CalculateRemainingSecondaryObjectivesResults()
        {
            base.CalculateRemainingSecondaryObjectivesResults();

            SecObjMgr.RegisterFightObjectivesSpecificCallbacks(false);
            LvlController.P1Controller.MyControlScript.InGameEvtMgr.FightEnd();
            LvlController.P2Controller.MyControlScript.InGameEvtMgr.FightEnd();
            SecObjMgr.CalculateRewardFightEndTypeSecondaryObjectives();

            GameMgr.CurrentFightMode.MamageFightEndStats();
			
            if (LvlController.P1Controller.HealthMgr.IsAlive)
            {
                LvlController.P2Controller.MyControlScript.InGameEvtMgr.FightLose();
                LvlController.P1Controller.MyControlScript.InGameEvtMgr.FightWin();
				
                GameMgr.CurrentFightMode.ManageFightWinStats();
                SecObjMgr.CalculateRewardFightWinTypeSecondaryObjectives();
                SecObjMgr.CalculateRewardFinishingMoveTypeObjectives();
                SecObjMgr.CalculateRewardWinConditionTypeObjectives();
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
            // Score callbacks are switched off first. The six steps then run in the same order for
            // both outcomes, except the fourth, which is FightWinCalculations or
            // FightLoseCalculations. The base call comes last.
            ScoreMgr.RegisterCallbacks(false);

            if (LvlController.P1Controller.HealthMgr.IsAlive)
            {
                ScoreMgr.FightEndCalculations();
                ScoreMgr.CalculateChallengeBonusOnlyFightEndChallenges();
                ScoreMgr.CalculateChallengeBonusAllChallenges();
                ScoreMgr.FightWinCalculations();
                ScoreMgr.CalculateTotalRewardWithFightEndChallengesOnly();
                ScoreMgr.CalculateTotalRewardAllChallengesIncluded();
            }
            else
            {
                ScoreMgr.FightEndCalculations();
                ScoreMgr.CalculateChallengeBonusOnlyFightEndChallenges();
                ScoreMgr.CalculateChallengeBonusAllChallenges();
                ScoreMgr.FightLoseCalculations();
                ScoreMgr.CalculateTotalRewardWithFightEndChallengesOnly();
                ScoreMgr.CalculateTotalRewardAllChallengesIncluded();
            }

            base.CalculateScoringResults();
        }

    }
}
