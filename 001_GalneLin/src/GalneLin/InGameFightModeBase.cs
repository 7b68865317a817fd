/*
 * Drives one fight as a state machine of eInGameStates. The constructor starts it in INIT, and the
 * intro, countdown, special-move, QTE, win, lose and result calls move it between states, while
 * OnUpdate, OnLateUpdate and OnFixedUpdate forward frame ticks to it. ContinueToFight and
 * PauseGame choose their action from the current state: they either change state here or hand off
 * to the LevelController. A countdown fight timer runs only between ContinueGameTimer and
 * PauseGameTimer, and once it runs out it stops itself and tells both player controllers. At the
 * end, boost cleanup and the scoring methods report the fight to AnalyticsEventHandler, using a
 * rip-off flag set by the finishing calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GalneLin
{
    [Serializable]
    public class InGameFightModeBase
    {
        /// <summary>
        /// Holds the fight's current eInGameStates; every state change in this class goes through
        /// it, and CurrentStateId and CurrentState read from it.
        /// </summary>
        protected InGameStateMachineBase m_stateMachine;

        protected LevelController m_objLevelController;

        /// <summary>
        /// Remaining fight time in seconds, counted down by UpdateGameTimer; the FightTimer
        /// property is how a starting value gets set.
        /// </summary>
        protected float m_FightTimer;

        protected float m_secondTimer = 1f;

        /// <summary>
        /// True after Player1RipOff_FightMode and false after either finishing knockdown, so it
        /// reflects whichever of those ran last; CalculateScoringResults reports it as Yes or No.
        /// </summary>
        protected bool m_currRIPStatus;

        /// <summary>
        /// Gate for UpdateGameTimer: false until ContinueGameTimer is called, and cleared again by
        /// PauseGameTimer or GameTimerEnded.
        /// </summary>
        private bool m_bUpdateTimer;

        public float FightTimer
        {
            get
            {
                return this.m_FightTimer;
            }
            set
            {
                this.m_FightTimer = value;
            }
        }

        public LevelController LvlController
        {
            get
            {
                return this.m_objLevelController;
            }
        }

        /// <summary>
        /// Reads the GameManager singleton on every access, so this and the SecObjMgr and ScoreMgr
        /// properties built on it need GameManager.Instance to exist.
        /// </summary>
        protected GameManager GameMgr
        {
            get
            {
                return GameManager.Instance;
            }
        }

        protected SecondaryObjectivesManager SecObjMgr
        {
            get
            {
                return this.GameMgr.SecObjMgr;
            }
        }

        protected ScoringManager ScoreMgr
        {
            get
            {
                return this.GameMgr.ScoreMgr;
            }
        }

        /// <summary>
        /// Starts the machine in INIT and clears the current fight mode's won and sunshine flags,
        /// so each new attempt begins with both false; GameManager.Instance must already be set
        /// when this runs.
        /// </summary>
        public InGameFightModeBase(LevelController a_LvlMgr)
        {
            this.m_objLevelController = a_LvlMgr;
            this.m_stateMachine = new InGameStateMachineBase();
            this.m_stateMachine.ChangeState(eInGameStates.INIT);
            this.GameMgr.CurrentFightMode.HasWonThisAttempt = false;
            this.GameMgr.CurrentFightMode.CollectSunShineThisAttempt = false;
        }

        ~InGameFightModeBase()
        {
        }

        public eInGameStates CurrentStateId
        {
            get
            {
                return this.m_stateMachine.CurrentStateId;
            }
        }

        public InGameStateBase CurrentState
        {
            get
            {
                return this.m_stateMachine.CurrentState;
            }
        }

        /// <summary>
        /// The state machine itself skips its update while Time.timeScale is 0, but the late and
        /// fixed hooks are forwarded regardless.
        /// </summary>
        public virtual void OnUpdate()
        {
            this.m_stateMachine.OnUpdate();
        }

        public virtual void OnLateUpdate()
        {
            this.m_stateMachine.OnLateUpdate();
        }

        public virtual void OnFixedUpdate()
        {
            this.m_stateMachine.OnFixedUpdate();
        }

        public void ContinueGameTimer()
        {
            this.m_bUpdateTimer = true;
        }

        public void PauseGameTimer()
        {
            this.m_bUpdateTimer = false;
        }

        /// <summary>
        /// Counts down by frame time only while the gate is open. Below 10 seconds it plays the
        /// timer sound and calls Play(true) on the HUD blink tween on every frame. The zero check
        /// runs before subtracting, so the end is caught one frame after crossing: at 0.01 with
        /// deltaTime 0.016 the timer becomes -0.006, and on the next frame GameTimerEnded runs and
        /// closes the gate, so it does not repeat unless the timer is resumed.
        /// </summary>
        protected void UpdateGameTimer()
        {
            if (this.m_bUpdateTimer)
            {
                if (this.m_FightTimer > 0f)
                {
                    this.m_FightTimer -= Time.deltaTime;
                    if (this.m_FightTimer < 10f)
                    {
                        this.LvlController.AudioInGameController.PlayCustomSound("sfx", "ufz_sfx_timer");
                        this.LvlController.UIManager.HUDController.m_timerBlinkTween.Play(true);
                    }

                }
                else
                {
                    this.GameTimerEnded();
                }

            }

        }

        /// <summary>
        /// Only moves on from INIT, so repeated calls are ignored; on that move it asks the level
        /// controller's current fight mode to compute the fight-start secondary objectives.
        /// </summary>
        public virtual void Player1IntroStart()
        {
            if (this.m_stateMachine.CurrentStateId == eInGameStates.INIT)
            {
                this.m_stateMachine.ChangeState(eInGameStates.PLAYER1_INTRO);
                this.LvlController.CurrentInGameFightMode.CalculateFightInitSecondaryObjectivesResults();
            }

        }

        /// <summary>
        /// Only advances from PLAYER1_INTRO, which keeps the two intros in order.
        /// </summary>
        public virtual void Player2IntroStart()
        {
            if (this.m_stateMachine.CurrentStateId == eInGameStates.PLAYER1_INTRO)
            {
                this.m_stateMachine.ChangeState(eInGameStates.PLAYER2_INTRO);
            }

        }

        /// <summary>
        /// Coroutine form of Player2IntroStart that first waits for the end of the current frame;
        /// if the state has left PLAYER1_INTRO by then, it does nothing.
        /// </summary>
        public IEnumerator Player2IntroStartOnSkipEarlier()
        {
            yield return new WaitForEndOfFrame();
            if (this.m_stateMachine.CurrentStateId == eInGameStates.PLAYER1_INTRO)
            {
                this.m_stateMachine.ChangeState(eInGameStates.PLAYER2_INTRO);
            }

            yield break;
        }

        public virtual void Start321CountDown()
        {
            this.m_stateMachine.ChangeState(eInGameStates.COUNTDOWN321);
        }

        /// <summary>
        /// Resumes play according to the current state. During an intro, the flag passed to
        /// LevelController.ContinueToFight is false when that player's control script reports
        /// IsInRalletecCinematicIntro, and true otherwise. COUNTDOWN321 and PAUSED enter FIGHT
        /// directly, as does any state not listed, such as INIT or PLAYER1_COMBO4_QTE.
        /// </summary>
        public virtual void ContinueToFight()
        {
            switch (this.CurrentStateId)
            {
                case eInGameStates.PLAYER1_INTRO:
                    if (this.LvlController.P1Controller.MyControlScript.IsInRalletecCinematicIntro())
                    {
                        this.LvlController.ContinueToFight(false);
                    }
                    else
                    {
                        this.LvlController.ContinueToFight(true);
                    }
                    break;
                case eInGameStates.PLAYER2_INTRO:
                    if (this.LvlController.P2Controller.MyControlScript.IsInRalletecCinematicIntro())
                    {
                        this.LvlController.ContinueToFight(false);
                    }
                    else
                    {
                        this.LvlController.ContinueToFight(true);
                    }
                    break;
                case eInGameStates.COUNTDOWN321:
                    this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
                    break;
                case eInGameStates.PLAYER1_SPMOVE1:
                case eInGameStates.PLAYER1_SPMOVE2:
                case eInGameStates.PLAYER1_SPMOVE3:
                case eInGameStates.PLAYER2_SPMOVE1:
                case eInGameStates.PLAYER2_SPMOVE2:
                case eInGameStates.PLAYER2_SPMOVE3:
                    // While either player is still in a special move action, the state is kept and
                    // the level controller continues; only when both are out does the state return
                    // to FIGHT.
                    if (this.LvlController.P1Controller.MyControlScript.IsInSpecialMoveAction() || this.LvlController.P2Controller.MyControlScript.IsInSpecialMoveAction())
                    {
                        this.LvlController.ContinueToFight(true);
                    }
                    else
                    {
                        this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
                    }
                    break;
                case eInGameStates.PLAYER1_RIP_OFF_QTE:
                case eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL:
                case eInGameStates.PLAYER1_WIN_FIGHT:
                case eInGameStates.PLAYER1_LOSE_FIGHT:
                    this.LvlController.ContinueToFight(false);
                    break;
                // Clears voice-over events, then shows the result screen directly when results are
                // already calculated, or through ShowResultScreen otherwise.
                case eInGameStates.RESULT_SCREEN:
                    this.LvlController.ContinueToFight(false);
                    this.LvlController.VoiceOverHandler.ClearAssignedEvents();
                    if (this.LvlController.ResultCalcDone)
                    {
                        this.LvlController._ShowResultScreen();
                    }
                    else
                    {
                        this.LvlController.ShowResultScreen();
                    }
                    break;
                case eInGameStates.FIGHT:
                    this.LvlController.ContinueToFight(true);
                    break;
                case eInGameStates.PAUSED:
                    this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
                    break;
                case eInGameStates.FTUE_LUCREZIA_POPUP:
                    this.LvlController.ContinueToFight(false);
                    break;
                default:
                    this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
                    break;
            }

        }

        /// <summary>
        /// Pauses according to the current state. INIT, the intros, special moves, rip-off, win,
        /// lose, result and FTUE states keep their state and call LevelController.PauseGame. FIGHT
        /// enters PAUSED, but hands off to the level controller instead when either player is in a
        /// short cinematic, projectile combo or cinematic bite action, or when the fight is a
        /// tutorial. Unlisted states such as COUNTDOWN321 and PLAYER1_COMBO4_QTE enter PAUSED.
        /// </summary>
        public virtual void PauseGame()
        {
            switch (this.CurrentStateId)
            {
                case eInGameStates.INIT:
                    this.LvlController.PauseGame();
                    break;
                case eInGameStates.PLAYER1_INTRO:
                case eInGameStates.PLAYER2_INTRO:
                    this.LvlController.PauseGame();
                    break;
                case eInGameStates.PLAYER1_SPMOVE1:
                case eInGameStates.PLAYER1_SPMOVE2:
                case eInGameStates.PLAYER1_SPMOVE3:
                case eInGameStates.PLAYER2_SPMOVE1:
                case eInGameStates.PLAYER2_SPMOVE2:
                case eInGameStates.PLAYER2_SPMOVE3:
                case eInGameStates.PLAYER1_RIP_OFF_QTE:
                case eInGameStates.PLAYER1_RIP_OFF_QTE_FAIL:
                case eInGameStates.PLAYER1_WIN_FIGHT:
                case eInGameStates.PLAYER1_LOSE_FIGHT:
                case eInGameStates.RESULT_SCREEN:
                    this.LvlController.PauseGame();
                    break;
                case eInGameStates.FIGHT:
                    if (this.LvlController.P1Controller.MyControlScript.IsInShortCinematicAction() || this.LvlController.P1Controller.MyControlScript.IsInProjectileComboAction() || this.LvlController.P1Controller.MyControlScript.IsInCinematicBiteAction() || this.LvlController.P2Controller.MyControlScript.IsInShortCinematicAction() || this.LvlController.P2Controller.MyControlScript.IsInProjectileComboAction() || this.LvlController.P2Controller.MyControlScript.IsInCinematicBiteAction())
                    {
                        this.LvlController.PauseGame();
                    }
                    else if (this.LvlController.GameMgr.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
                    {
                        this.LvlController.PauseGame();
                    }
                    else
                    {
                        this.m_stateMachine.ChangeState(eInGameStates.PAUSED);
                    }
                    break;
                case eInGameStates.FTUE_LUCREZIA_POPUP:
                    this.LvlController.PauseGame();
                    break;
                default:
                    this.m_stateMachine.ChangeState(eInGameStates.PAUSED);
                    break;
            }

        }

        /// <summary>
        /// Stops the timer before notifying both player controllers, so UpdateGameTimer does not
        /// call this again on the next frame.
        /// </summary>
        public virtual void GameTimerEnded()
        {
            Debug.Log("In Game Fight Mode Game Timer Ended");
            this.m_bUpdateTimer = false;
            this.m_objLevelController.P1Controller.GameTimerEnded();
            this.m_objLevelController.P2Controller.GameTimerEnded();
        }

        /// <summary>
        /// Each special-move start enters the state for its player and move; the matching End and
        /// Cancelled methods below both return to FIGHT without checking the current state.
        /// </summary>
        public virtual void Player1SpecialMove1Start_FightMode()
        {
            this.m_stateMachine.ChangeState(eInGameStates.PLAYER1_SPMOVE1);
        }

        public virtual void Player1SpecialMove1End_FightMode()
        {
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void Player1SpecialMove1Cancelled_FightMode()
        {
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void Player2SpecialMove1Start_FightMode()
        {
            this.m_stateMachine.ChangeState(eInGameStates.PLAYER2_SPMOVE1);
        }

        public virtual void Player2SpecialMove1End_FightMode()
        {
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void Player2SpecialMove1Cancelled_FightMode()
        {
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void Player1SpecialMove2Start_FightMode()
        {
            this.m_stateMachine.ChangeState(eInGameStates.PLAYER1_SPMOVE2);
        }

        public virtual void Player1SpecialMove2End_FightMode()
        {
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void Player1SpecialMove2Cancelled_FightMode()
        {
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void Player2SpecialMove2Start_FightMode()
        {
            this.m_stateMachine.ChangeState(eInGameStates.PLAYER2_SPMOVE2);
        }

        public virtual void Player2SpecialMove2End_FightMode()
        {
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void Player2SpecialMove2Cancelled_FightMode()
        {
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void Player1SpecialMove3QTEStart()
        {
            this.m_stateMachine.ChangeState(eInGameStates.PLAYER1_SPMOVE3);
        }

        public virtual void Player1SpecialMove3QTEEnd()
        {
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void Player1SpecialMove3Cancelled()
        {
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void Player2SpecialMove3QTEStart()
        {
            this.m_stateMachine.ChangeState(eInGameStates.PLAYER2_SPMOVE3);
        }

        public virtual void Player2SpecialMove3QTEEnd()
        {
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void Player2SpecialMove3Cancelled()
        {
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void Player2HealthZero_FightMode()
        {
        }

        public virtual void Player1FinishingKnockDown1_FightMode()
        {
            this.m_currRIPStatus = false;
        }

        public virtual void Player1FinishingKnockDown2_FightMode()
        {
            this.m_currRIPStatus = false;
        }

        public virtual void Player1RipOff_FightMode()
        {
            this.m_currRIPStatus = true;
        }

        /// <summary>
        /// Player1SpecialWin and SetStatePlayer1Win make the same transition, as do
        /// Player1SpecialLose and SetStatePlayer1Lose.
        /// </summary>
        public virtual void Player1SpecialWin()
        {
            this.m_stateMachine.ChangeState(eInGameStates.PLAYER1_WIN_FIGHT);
        }

        public virtual void Player1SpecialLose()
        {
            this.m_stateMachine.ChangeState(eInGameStates.PLAYER1_LOSE_FIGHT);
        }

        public virtual void SetStatePlayer1Win()
        {
            this.m_stateMachine.ChangeState(eInGameStates.PLAYER1_WIN_FIGHT);
        }

        public virtual void SetStatePlayer1Lose()
        {
            this.m_stateMachine.ChangeState(eInGameStates.PLAYER1_LOSE_FIGHT);
        }

        public virtual void SetStateResultScreen()
        {
            this.m_stateMachine.ChangeState(eInGameStates.RESULT_SCREEN);
        }

        /// <summary>
        /// Enters PLAYER1_COMBO4_QTE before the level controller shows the next input;
        /// QTE_HideNextInputDirn works in the reverse order, hiding the input first and then
        /// returning to FIGHT.
        /// </summary>
        public virtual void QTE_ShowNextInputDirn(Custom.UFE.InputReferences a_inputRef, float a_disableDur)
        {
            this.m_stateMachine.ChangeState(eInGameStates.PLAYER1_COMBO4_QTE);
            this.m_objLevelController.QTEShowNextInput.StartQTE_ShowInput(a_inputRef, a_disableDur);
        }

        public virtual void QTE_HideNextInputDirn()
        {
            this.m_objLevelController.QTEShowNextInput.QTE_HideInput();
            this.m_stateMachine.ChangeState(eInGameStates.FIGHT);
        }

        public virtual void AddInGameEventManagers()
        {
        }

        public virtual void AddObjectivesScoringAndTextHandlers()
        {
        }

        /// <summary>
        /// Player 1 boosts are unequipped through UnEquipPlayerBoost only when set and flagged as
        /// consumed. Player 2 boosts are unequipped through UnequipThisBoost whenever set, whatever
        /// their consumed flag.
        /// </summary>
        public virtual void UnequipConsumedBoostsFightEnd()
        {
            if (this.LvlController.P1Controller.MyBoostMgr.CurrentNormalBoost != null && this.LvlController.P1Controller.MyBoostMgr.CurrentNormalBoost.BoostConsumed)
            {
                Debug.Log("Player 1 Normal Boost Consumed But Not UnEquipped. Unequip at end of fight");
                this.LvlController.P1Controller.MyBoostMgr.CurrentNormalBoost.UnEquipPlayerBoost();
            }

            if (this.LvlController.P1Controller.MyBoostMgr.CurrentSPBoost != null && this.LvlController.P1Controller.MyBoostMgr.CurrentSPBoost.BoostConsumed)
            {
                Debug.Log("Player 1 Special Boost Consumed But Not UnEquipped. Unequip at end of fight");
                this.LvlController.P1Controller.MyBoostMgr.CurrentSPBoost.UnEquipPlayerBoost();
            }

            if (this.LvlController.P2Controller.MyBoostMgr.CurrentNormalBoost != null)
            {
                Debug.Log("Player 2 Normal Boost Consumed But Not UnEquipped. Unequip at end of fight");
                this.LvlController.P2Controller.MyBoostMgr.CurrentNormalBoost.UnequipThisBoost();
            }

            if (this.LvlController.P2Controller.MyBoostMgr.CurrentSPBoost != null)
            {
                Debug.Log("Player 2 Special Boost Consumed But Not UnEquipped. Unequip at end of fight");
                this.LvlController.P2Controller.MyBoostMgr.CurrentSPBoost.UnequipThisBoost();
            }

        }

        public virtual void CalculateFightInitSecondaryObjectivesResults()
        {
        }

        public virtual void CalculateRemainingSecondaryObjectivesResults()
        {
            int num = 0;
            string a_metaData = string.Empty;
            // Totals the objective values and joins the keys whose value is nonzero, each followed
            // by an underscore: a=1, b=0, c=2 gives 3 and a_c_.
            foreach (KeyValuePair<string, int> keyValuePair in this.GameMgr.CurrentFightMode.ObjCollection)
            {
                num += keyValuePair.Value;
                if (keyValuePair.Value != 0)
                {
                    a_metaData = a_metaData + keyValuePair.Key + "_";
                }

            }

            // Reports the light, medium, heavy combo and class secret combo counts from the
            // scoring manager for the selected zombie config.
            AnalyticsEventHandler.FightAction(this.GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, this.ScoreMgr.GetLightAttacksCount, this.ScoreMgr.GetMediumAttackCount, this.ScoreMgr.GetHeavyComboAttackCount, this.ScoreMgr.GetClassSecretComboCount);
        }

        /// <summary>
        /// Builds the boost id from the profile inventory's boost manager, not the in-fight player
        /// boost managers. The id is the normal id, an underscore, then the special id, with NULL
        /// for an empty slot, so a lone normal boost X gives X_NULL and no boosts give NULL_NULL.
        /// </summary>
        public virtual void CalculateScoringResults()
        {
            string a_boostId = "NULL";
            if (GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost != null)
            {
                a_boostId = GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost.BoostStringID;
            }
            a_boostId += "_";
            if (GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost != null)
            {
                a_boostId += GameManager.Instance.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost.BoostStringID;
            }
            else
            {
                a_boostId += "NULL";
            }
            // Elapsed time is truncated to whole seconds, so 45.9 is sent as 45; the win and
            // rip-off flags are sent as Won or Lost and Yes or No.
            AnalyticsEventHandler.FightResult((LeagueMode)this.GameMgr.CurrentGameMode, this.GameMgr.CurrentFightMode, this.GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, a_boostId, (int)this.GameMgr.ScoreMgr.FightTimeElapsed, (!this.GameMgr.ScoreMgr.IsWin) ? "Lost" : "Won", GameManager.Instance.PlayerProfile.Inventory.ZombieMgr.GetPurchasedItemCount(), (!this.m_currRIPStatus) ? "No" : "Yes");
            AnalyticsEventHandler.FightAction(this.GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, this.ScoreMgr.GetLightAttacksCount, this.ScoreMgr.GetMediumAttackCount, this.ScoreMgr.GetHeavyComboAttackCount, this.ScoreMgr.GetClassSecretComboCount);
        }
    }
}
