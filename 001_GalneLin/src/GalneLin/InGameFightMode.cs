/*
 * Runs a regular fight. The constructor registers the in-game states with the shared state
 * machine. Each event override calls the base behaviour first and then changes state; for example,
 * a knockout of player 2 during FIGHT leads to the rip-off QTE. AddInGameEventManagers has to run
 * before AddObjectivesScoringAndTextHandlers, because the second reads the event managers that the
 * first stores on each player's control script. At fight end,
 * CalculateRemainingSecondaryObjectivesResults settles objectives, stats and unlocks, and
 * CalculateScoringResults runs the score steps. Both branch on whether player 1 is still alive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GalneLin
{
    /// <summary>
    /// This is the regular-fight variant of InGameFightModeBase. Its state list is identical to the
    /// FTUE and grind variants, so the three differ only in how their overrides react to events and
    /// to fight end.
    /// </summary>
    public class InGameFightMode : InGameFightModeBase
    {
        public InGameFightMode(LevelController a_LvlMgr)
            : base(a_LvlMgr)
        {
            // This registers every state this mode can enter. InitStates follows, so it works on
            // the complete list. FTUE_LUCREZIA_POPUP is registered here as well, although no code
            // in this class changes to it.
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

        ~InGameFightMode()
        {

        }

        public override void Player1IntroStart()
        {
            base.Player1IntroStart();
        }

        /// <summary>
        /// The base update runs first, and then the game timer is advanced on every call. The FTUE
        /// mode leaves out the timer call.
        /// </summary>
        public override void OnUpdate()
        {
            base.OnUpdate();
            UpdateGameTimer();
        }


        /// <summary>
        /// A knockout of player 2 leads to the rip-off QTE only from FIGHT or one of player 1's
        /// three special moves. In any other state, such as PLAYER2_SPMOVE1 or PAUSED, only the
        /// base handling runs and the current state is kept.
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
        /// state. Knockdown 2 below does the same.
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
        /// The voice line is fired only when a handler exists. The current state must be an
        /// InGameStatePlayer1RipOff object when this runs, otherwise the cast throws
        /// InvalidCastException before the animation starts.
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
        /// Each player gets a new event manager, built with that player first and the opponent
        /// second. The player's boost manager is given the same instance, so boost code and control
        /// code for one player share one manager.
        /// </summary>
        public override void AddInGameEventManagers()
        {
            base.AddInGameEventManagers();

            LvlController.P1Controller.MyControlScript.InGameEvtMgr = new InGameEventManager(LvlController.P1Controller, LvlController.P2Controller);
            LvlController.P2Controller.MyControlScript.InGameEvtMgr = new InGameEventManager(LvlController.P2Controller, LvlController.P1Controller);

            LvlController.P1Controller.MyBoostMgr.InGameEventMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
            LvlController.P2Controller.MyBoostMgr.InGameEventMgr = LvlController.P2Controller.MyControlScript.InGameEvtMgr;
        }

        public override void AddObjectivesScoringAndTextHandlers()
        {

            base.AddObjectivesScoringAndTextHandlers();

            // The objectives manager receives both players' managers. These are the ones just
            // created by AddInGameEventManagers, so calling this method first would hand over old
            // or unset managers.
            SecObjMgr.Player1InGameEvtMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
            SecObjMgr.Player2InGameEvtMgr = LvlController.P2Controller.MyControlScript.InGameEvtMgr;

            //Objectives Handler
            SecObjMgr.RegisterFightObjectivesSpecificCallbacks(true);

            //Score Handler
            ScoreMgr.ResetAllScores();
            // The score manager is tied to the current fight and the shared objectives manager. It
            // listens to player 1's event manager only.
            ScoreMgr.CurrentFightMode = LvlController.GameMgr.CurrentFightMode;
            ScoreMgr.SecObjMgr = LvlController.GameMgr.SecObjMgr;
            ScoreMgr.InGameEventMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
            ScoreMgr.RegisterCallbacks(true);

            //Text Handler            
            GameObject objGame = GameObject.Find("(Game)");
            // AddComponent puts a new text controller on the scene object named "(Game)" on every
            // call. That controller becomes the level's shared text controller.
            LvlController.InGameTextController = objGame.AddComponent<InGameTextSystemController>();
            LvlController.InGameTextController.P1EventMgr = LvlController.P1Controller.MyControlScript.InGameEvtMgr;
            LvlController.InGameTextController.P2EventMgr = LvlController.P2Controller.MyControlScript.InGameEvtMgr;
            // Callbacks are registered only after both event managers are assigned, so the
            // controller hooks into the managers of this fight.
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

        /// <summary>
        /// After the base step, the objectives that are judged at the start of the fight are
        /// rewarded.
        /// </summary>
        public override void CalculateFightInitSecondaryObjectivesResults()
        {
            base.CalculateFightInitSecondaryObjectivesResults();
            SecObjMgr.CalculateRewardGameInitObjectives();
        }


        /// <summary>
        /// Objective callbacks are unregistered and both players get FightEnd before fight-end
        /// objectives are rewarded. The outcome is then decided by player 1 alone: the loser's
        /// FightLose fires before the winner's FightWin. A win also rewards three more objective
        /// groups and saves the current fight's stats. The current fight is saved between the
        /// next-fight unlock and the league, zombie and crown steps. A loss only saves the stats.
        /// </summary>
        public override void CalculateRemainingSecondaryObjectivesResults()
        {
            base.CalculateRemainingSecondaryObjectivesResults();

            SecObjMgr.RegisterFightObjectivesSpecificCallbacks(false);
            LvlController.P1Controller.MyControlScript.InGameEvtMgr.FightEnd();
            LvlController.P2Controller.MyControlScript.InGameEvtMgr.FightEnd();
            SecObjMgr.CalculateRewardFightEndTypeSecondaryObjectives();

            GameMgr.CurrentFightMode.MamageFightEndStats();

            // Only player 1's IsAlive decides the outcome. Player 2's health is not read here.
            if (LvlController.P1Controller.HealthMgr.IsAlive)
            {
                LvlController.P2Controller.MyControlScript.InGameEvtMgr.FightLose();
                LvlController.P1Controller.MyControlScript.InGameEvtMgr.FightWin();

                GameMgr.CurrentFightMode.ManageFightWinStats();
                SecObjMgr.CalculateRewardFightWinTypeSecondaryObjectives();
                SecObjMgr.CalculateRewardFinishingMoveTypeObjectives();
                SecObjMgr.CalculateRewardWinConditionTypeObjectives();
                ManageNextFightUnlock();
                GameMgr.CurrentFightMode.SaveFightStats();
                ManageLeagueUnlock();
                ManageZombieUnlockOnDefeat();
                ManageCrownInfo();
            }
            else
            {
                LvlController.P1Controller.MyControlScript.InGameEvtMgr.FightLose();
                LvlController.P2Controller.MyControlScript.InGameEvtMgr.FightWin();

                GameMgr.CurrentFightMode.SaveFightStats();
            }
        }

        /// <summary>
        /// Marks the next fight of the current game mode as unlockable and saves it. Then every
        /// grind fight whose FightUnlockKey matches the finished fight's key is opened and saved
        /// the same way, so two grind fights naming the same key both open. The cast requires
        /// GetNextFight to return a FightMode.
        /// </summary>
        private void ManageNextFightUnlock()
        {
            FightMode nextFight = (FightMode)GameMgr.CurrentGameMode.GetNextFight();
            Debug.Log("In manage next fight unlock" + nextFight.Key);
            nextFight.CanBeUnLocked = true;
            
            nextFight.SaveFightStats();

            // A grind fight opens when the fight its FightUnlockKey names is won.
            foreach (FightModeBase grindFight in GameMgr.CurrentGameMode.GrindFights)
            {
                if (grindFight.FightUnlockKey == GameMgr.CurrentFightMode.Key)
                {
                    grindFight.CanBeUnLocked = true;
                    grindFight.SaveFightStats();
                }
            }
        }

        /// <summary>
        /// The league step applies only after the last fight of the mode. With 5 fights, Index 4
        /// equals Count - 1 and the next league is marked unlockable and saved, while Index 0 to 3
        /// do nothing. This version leaves IsLocked and the current league's IsFinished untouched.
        /// </summary>
        private void ManageLeagueUnlock()
        {
            if (GameMgr.CurrentFightMode.Index == GameMgr.CurrentGameMode.AllFights.Count - 1)
            {
                //CurrentGameMode is the league at the moment
                LeagueMode CurrentLeagueMode = GameMgr.CurrentGameModeManager.GetNextLeague();
                
                CurrentLeagueMode.CanBeUnLocked = true;
                CurrentLeagueMode.SaveStatus();
            }
        }

        private void SetCurrentLeague()
        {
            
        }

        /// <summary>
        /// Score callbacks are switched off first. Both outcomes then run the same six steps in the
        /// same order, except the fourth, which is FightWinCalculations or FightLoseCalculations.
        /// The base call comes last.
        /// </summary>
        public override void CalculateScoringResults()
        {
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

        /// <summary>
        /// Crown info changes only for boss fights. It is keyed by the current league's key and the
        /// key of the zombie selected in the player's profile. The casts require the current
        /// manager and mode to be league types.
        /// </summary>
        private void ManageCrownInfo()
        {
            if (GameMgr.CurrentFightMode.FightType == eFightType.BOSS_FIGHT)
            {
                string defeatedZombieKey = GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Key;
                ((LeagueManager)GameMgr.CurrentGameModeManager).CrownInfoManager.SetUnLockStatus(((LeagueMode)GameMgr.CurrentGameMode).Key, defeatedZombieKey);
            }
        }

        /// <summary>
        /// Looks up the player's own config for the opponent zombie's key. If that zombie is
        /// flagged to unlock on defeat, it is added to the monitor unlock list and the flag is
        /// cleared and saved. A later win over the same zombie therefore adds nothing.
        /// </summary>
        private void ManageZombieUnlockOnDefeat()
        {
            Zombie currentDefeatedZombie = GameMgr.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey(GameMgr.CurrentFightMode.OppZombieConfig.MyZombie.Key).MyZombie;

            if (currentDefeatedZombie.IsToUnlockOnDefeat)
            {
                AddZombieUnlockOnDefeatInMonitorSystem(currentDefeatedZombie);
                currentDefeatedZombie.IsToUnlockOnDefeat = false;
                currentDefeatedZombie.SaveUnlockOnDefeatStatus();
            }
           
        }

        /// <summary>
        /// The main unlock list is read into a local so it can be passed by ref. The entry is made
        /// from the zombie's key, the flag true and the zombie's entity type.
        /// </summary>
        private void AddZombieUnlockOnDefeatInMonitorSystem(Zombie a_currentDefeatedZombie)
        {
            Dictionary<string, MonitorStructure> memMainUnlockList = GameMgr.MonitorSys.MainUnlockList;

            GameMgr.MonitorSys.AddItemUnlockInfo
            (
                ref memMainUnlockList,
                a_currentDefeatedZombie.Key,
                true,
                a_currentDefeatedZombie.EntityType
            );
        }

    }
}
