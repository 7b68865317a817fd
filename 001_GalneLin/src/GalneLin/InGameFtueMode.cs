/*
 * Runs the tutorial fight on the same state list and event wiring as the regular mode, but with a
 * shorter flow. After player 2's intro, Start321CountDown inserts the FTUE_LUCREZIA_POPUP state
 * before the countdown. A knockout of player 2 goes straight to player 1's win, with no rip-off
 * QTE. This class adds no secondary-objective registration or reward calls, and its scoring skips
 * the challenge-bonus steps. Showing the result screen clears the in-game FTUE flag in two cases.
 * In the result-FTUE case it also moves the FTUE stage to FTUE_RESULT, unless the FTUE is already
 * complete.
 */
using System;
using UnityEngine;

namespace GalneLin
{
    public class InGameFtueMode : InGameFightModeBase
    {
        private bool m_isFirstTimeInContinueToFight = true;

        /// <summary>
        /// Registers the same state list as the regular mode. Here FTUE_LUCREZIA_POPUP is actually
        /// used, by Start321CountDown.
        /// </summary>
        public InGameFtueMode(LevelController a_LvlMgr)
            : base(a_LvlMgr)
        {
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
                                                        });
            m_stateMachine.InitStates();
        }

        ~InGameFtueMode()
        {

        }

        /// <summary>
        /// Only the base update runs. Unlike the regular and grind modes, UpdateGameTimer is not
        /// called here.
        /// </summary>
        public override void OnUpdate()
        {
            base.OnUpdate();
        }

        /// <summary>
        /// Works in two steps, depending on the current state. From PLAYER2_INTRO one call opens
        /// the popup, and a second call from the popup starts COUNTDOWN321. In any other state the
        /// call does nothing.
        /// </summary>
        public override void Start321CountDown()
        {
            switch (CurrentStateId)
            {
                case eInGameStates.PLAYER2_INTRO:
                    m_stateMachine.ChangeState(eInGameStates.FTUE_LUCREZIA_POPUP);
                    break;

                case eInGameStates.FTUE_LUCREZIA_POPUP:
                    m_stateMachine.ChangeState(eInGameStates.COUNTDOWN321);
                    break;
                
                default:
                    break;
            }


        }

        public override void SetStatePlayer1Win()
        {
            base.SetStatePlayer1Win();
        }

        /// <summary>
        /// The base runs first. When ISResultFTUE is set, the in-game FTUE flag is cleared and
        /// copied into the FTUE pref data. The stage then becomes FTUE_RESULT, except that
        /// FTUE_COMPLET or FTUE_FORCE_COMPLETE return early and keep their stage. Otherwise a
        /// tutorial fight with FightWins above 1, for example 2, clears the flag as well; at 1 the
        /// flag stays set.
        /// </summary>
        public override void SetStateResultScreen()
        {
            base.SetStateResultScreen();
            if (GameManager.Instance.ISResultFTUE)
            {
                GameManager.Instance.ISInGameFTUE = false;
                // The pref data receives the value ISInGameFTUE has just been given, which is
                // false here.
                GameManager.Instance.MyFtueManager.FtuePrefData.SetGetIngameFtue = GameManager.Instance.ISInGameFTUE;

                if (GameManager.Instance.MyFtueManager.CurrentStage == eFtuePhases.FTUE_COMPLET ||
                    GameManager.Instance.MyFtueManager.CurrentStage == eFtuePhases.FTUE_FORCE_COMPLETE)
                {
                    return;
                }

                GameManager.Instance.MyFtueManager.CurrentStage = eFtuePhases.FTUE_RESULT;
                
            }
            else if (GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT &&
                     GameManager.Instance.CurrentFightMode.FightWins > 1)
            {
                GameManager.Instance.ISInGameFTUE = false;
                GameManager.Instance.MyFtueManager.FtuePrefData.SetGetIngameFtue = GameManager.Instance.ISInGameFTUE;
            }
        }


        /// <summary>
        /// From FIGHT or one of player 1's special moves, a knockout of player 2 skips the rip-off
        /// QTE and calls SetStatePlayer1Win directly. In other states only the base handling runs.
        /// </summary>
        public override void Player2HealthZero_FightMode()
        {
            base.Player2HealthZero_FightMode();

            if (m_stateMachine.CurrentStateId == eInGameStates.FIGHT ||
                m_stateMachine.CurrentStateId == eInGameStates.PLAYER1_SPMOVE1 ||
                m_stateMachine.CurrentStateId == eInGameStates.PLAYER1_SPMOVE2 ||
                m_stateMachine.CurrentStateId == eInGameStates.PLAYER1_SPMOVE3)
            {
                SetStatePlayer1Win();
            }
        }

        /// <summary>
        /// Only the base handling runs. There is no change to RIP_OFF_QTE_FAIL, since this class
        /// does not enter the rip-off QTE itself.
        /// </summary>
        public override void Player1FinishingKnockDown1_FightMode()
        {
            base.Player1FinishingKnockDown1_FightMode();
        }

        public override void Player1FinishingKnockDown2_FightMode()
        {
            base.Player1FinishingKnockDown2_FightMode();
        }

        public override void Player1RipOff_FightMode()
        {
            base.Player1RipOff_FightMode();
        }

        /// <summary>
        /// Same pairing as the other modes: each player has its own manager, built with itself
        /// first and the opponent second, and shared with that player's boost manager.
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
        /// Same wiring as the regular mode, except that RegisterFightObjectivesSpecificCallbacks is
        /// not called. The objectives manager still receives both players' event managers.
        /// </summary>
        public override void AddObjectivesScoringAndTextHandlers()
        {

            base.AddObjectivesScoringAndTextHandlers();

            SecObjMgr.Player1InGameEvtMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
            SecObjMgr.Player2InGameEvtMgr = LvlController.P2Controller.MyControlScript.InGameEvtMgr;

            //Score Handler
            ScoreMgr.ResetAllScores();
            ScoreMgr.CurrentFightMode = LvlController.GameMgr.CurrentFightMode;
            ScoreMgr.SecObjMgr = LvlController.GameMgr.SecObjMgr;
            ScoreMgr.InGameEventMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
            ScoreMgr.RegisterCallbacks(true);

            //Text Handler            
            GameObject objGame = GameObject.Find("(Game)");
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
            base.CalculateFightInitSecondaryObjectivesResults();
        }


        /// <summary>
        /// Both players get FightEnd, but no objective callbacks are unregistered and no objective
        /// rewards are calculated. A win updates the win stats, unlocks and saves the next fight,
        /// saves the current fight, and then runs the league check. A loss only saves the current
        /// fight's stats.
        /// </summary>
        public override void CalculateRemainingSecondaryObjectivesResults()
        {
            base.CalculateRemainingSecondaryObjectivesResults();

            LvlController.P1Controller.MyControlScript.InGameEvtMgr.FightEnd();
            LvlController.P2Controller.MyControlScript.InGameEvtMgr.FightEnd();

            GameMgr.CurrentFightMode.MamageFightEndStats();

            if (LvlController.P1Controller.HealthMgr.IsAlive)
            {
                LvlController.P2Controller.MyControlScript.InGameEvtMgr.FightLose();
                LvlController.P1Controller.MyControlScript.InGameEvtMgr.FightWin();

                GameMgr.CurrentFightMode.ManageFightWinStats();
                // As in the league mode, the next fight's unlock is saved.
                GameMgr.CurrentGameMode.GetNextFight().CanBeUnLocked = true;
                GameMgr.CurrentGameMode.GetNextFight().SaveFightStats();
                GameMgr.CurrentFightMode.SaveFightStats();
                ManageLeagueUnlock();
            }
            else
            {
                LvlController.P1Controller.MyControlScript.InGameEvtMgr.FightLose();
                LvlController.P2Controller.MyControlScript.InGameEvtMgr.FightWin();

                GameMgr.CurrentFightMode.SaveFightStats();
            }
        }

        /// <summary>
        /// Runs only when the finished fight is the last of the mode, for example Index 2 of 3
        /// fights. In that case the next league is unlocked outright and also marked unlockable,
        /// and the current league is marked finished. The current league is saved before the next
        /// one.
        /// </summary>
        private void ManageLeagueUnlock()
        {
            if (GameMgr.CurrentFightMode.Index == GameMgr.CurrentGameMode.AllFights.Count - 1)
            {
                LeagueMode nextLeagueMode = GameMgr.CurrentGameModeManager.GetNextLeague();
                nextLeagueMode.IsLocked = false;
                nextLeagueMode.CanBeUnLocked = true;

                // The cast requires the current game mode to be a LeagueMode.
                LeagueMode currentLeagueMode = (LeagueMode)GameMgr.CurrentGameMode;
                currentLeagueMode.IsFinished = true;
                currentLeagueMode.SaveStatus();

                nextLeagueMode.SaveStatus();
            }
        }

        private void SetCurrentLeague()
        {

        }

        /// <summary>
        /// Same order as the other modes, but without both challenge-bonus steps. Four calculations
        /// run, with the win or loss step second, and the base call comes last.
        /// </summary>
        public override void CalculateScoringResults()
        {
            ScoreMgr.RegisterCallbacks(false);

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

            base.CalculateScoringResults();
        }
    }
}
