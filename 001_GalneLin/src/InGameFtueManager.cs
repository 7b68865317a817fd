/*
 * Runs the in-game fighting tutorial on top of a live match. Start freezes health and gauge
 * calculation for both fighters, hides the sunshine and boost objects, promotes the tutorial stage
 * to FTUE_INGAME when none has been reached, and then activates the current phase. While the
 * tutorial flag is on, the two animation callbacks turn each fighter move into a swipe direction,
 * a canonical attack state and a tap count, and hand them to the current phase when it is a
 * BasicAttack. They also notify a SpecialAttackFtue phase when sp3 starts and ends. OnFtueSkip
 * hands the same LevelController and animation set to an InGameFtueSkip and switches the level
 * over to it. LvlController must be assigned before Start runs, because Start dereferences it
 * right away.
 */
using Custom.UFE;
using UnityEngine;

public class InGameFtueManager: FtueManagerBase {
    [SerializeField]
    private InGameFtueSkip                      m_SkipFtue;
    [SerializeField]
    private GameObject                          m_PlayerBoost;
    [SerializeField]
    private GameObject                          m_EnemyBoost;
    [SerializeField]
    private GameObject                          m_sunshineObj;
    [SerializeField]
    private PlayAnimationSet                    m_Animation;

    /// <summary>
    /// Set from outside through LvlController. Start, PlayerHud and OnFtueSkip all dereference it,
    /// so it has to be assigned before this component's Start.
    /// </summary>
    private LevelController                     m_LvlController;

    // public ,set function அமைக்கலும்..
    #region Public function
    public LevelController LvlController {
        get {
            return m_LvlController;
        }
        set {
            m_LvlController = value;
        }
    }

    /// <summary>
    /// Walks the LevelController → UIManager → HUDController chain on every read and caches
    /// nothing, so each link must exist whenever it is read.
    /// </summary>
    public PlayerHUDManager PlayerHud {
        get {
            return m_LvlController.UIManager.HUDController.PlayerHud;
        }
    }

    public PlayAnimationSet GetAnimation { get { return m_Animation; } }
    #endregion

    #region función de Unity
    /// <summary>
    /// Health and gauge calculation are switched off for both players first, so tutorial hits
    /// cannot change the bars. OnReset runs before SetPhaseToCurrent so the scene objects are
    /// hidden before the first phase becomes active.
    /// </summary>
    protected override void Start() {
        Debug.Log("ftue manager start");
        GalneLin.GameManager.Instance.ISFTUESPausePop = false;
        m_LvlController.P1Controller.HealthMgr.ShouldCalculate =false;
        m_LvlController.P2Controller.HealthMgr.ShouldCalculate = false;

        m_LvlController.P1Controller.GaugeMgr.ShouldCalculate = false;
        m_LvlController.P2Controller.GaugeMgr.ShouldCalculate = false;

        onDisableInputControl();
        OnReset();
        // Only a stage at or below FTUE_NONE is raised. A stage further along is kept, so a later
        // tutorial stage is not rolled back.
        if (GalneLin.GameManager.Instance.MyFtueManager.CurrentStage <= GalneLin.eFtuePhases.FTUE_NONE) {
            GalneLin.GameManager.Instance.MyFtueManager.CurrentStage = GalneLin.eFtuePhases.FTUE_INGAME;
        }
        m_Animation.OnReset();
        SetPhaseToCurrent ();
    }

    public void Init() {
    }
   
    protected override void Update() {
       

    }
    protected override void OnDestroy() {
        base.OnDestroy();
    }

    public override void NextPhase() {
        base.NextPhase();
    }

    /// <summary>
    /// The order matters: NextPhase advances the phase index, and SetPhaseToCurrent then activates
    /// the phase at that new index.
    /// </summary>
    public override void OnCurrentPhaseEnd() {
        NextPhase ();

        SetPhaseToCurrent ();
    }

    public override void SetPhaseToCurrent() {
        base.SetPhaseToCurrent ();
    }

    /// <summary>
    /// Hides the sunshine and both boost objects before the base reset, so every restart begins
    /// with them off.
    /// </summary>
    public override void OnReset() {
        m_sunshineObj.SetActive(false);
        m_PlayerBoost.SetActive(false);
        m_EnemyBoost.SetActive(false);
        base.OnReset();
    }

    public void EnabledSp(int index) {

    }

    /// <summary>
    /// This object is deactivated first, then the skip manager receives the level controller and
    /// animation set before it is activated. Its Start calls m_Animation.OnReset, so the animation
    /// must already be set by then. Setting CurrentFTUEMgr sends later level callbacks to the skip
    /// manager instead of this one.
    /// </summary>
    public void OnFtueSkip() {
        gameObject.SetActive(false);
        GalneLin.GameManager.Instance.ISInGameFTUE = false;
        GalneLin.GameManager.Instance.ISInGameFTUESkip = true;
        m_SkipFtue.LvlController = LvlController;
        LvlController.CurrentFTUEMgr = m_SkipFtue;
        m_SkipFtue.GetAnimation = m_Animation;
        m_SkipFtue.gameObject.SetActive (true);
    }



    public void onDisableInputControl() {
    }
    #endregion

    #region Movimiento de animación実装関数
    /// <summary>
    /// Does nothing unless the in-game tutorial flag is set. A blocking pose makes the AI throw a
    /// basic attack at the player. Although every attack case computes a direction, only
    /// TAP_2FINGER is passed on from here. For example, blockingLowHit sets TAP_2FINGER, and a
    /// BasicAttack phase then receives (TAP_2FINGER, blockingHighHit, 0), whichever blocking-hit
    /// state actually occurred.
    /// </summary>
    public override void MyAnimationStarted(eAnimationMovesState _AnimState) {
        if (!GalneLin.GameManager.Instance.ISInGameFTUE) { return; }
        SWIP_ARROW_DIRCTION Direction = SWIP_ARROW_DIRCTION.NONE;
        switch (_AnimState) {
            case eAnimationMovesState.blockingCrouchingPose:
            case eAnimationMovesState.blockingHighPose:
            case eAnimationMovesState.blockingAirPose:
                m_LvlController.AIBrain.DoAction(AIOutputHandler.eAIMoveState.BASIC_ATTACK);
                break;
            case eAnimationMovesState.blockingCrouchingHit:
            case eAnimationMovesState.blockingHighHit:
            case eAnimationMovesState.blockingLowHit:
            case eAnimationMovesState.blockingAirHit: Direction = SWIP_ARROW_DIRCTION.TAP_2FINGER; break;
            case eAnimationMovesState.basicAttack_1:
            case eAnimationMovesState.basicAttack_1_weapon: Direction = SWIP_ARROW_DIRCTION.LEFT; break;
            case eAnimationMovesState.basicAttack_3:
            case eAnimationMovesState.basicAttack_3_weapon: Direction = SWIP_ARROW_DIRCTION.UP; break;
            case eAnimationMovesState.comboAttack_4:
            case eAnimationMovesState.comboAttack_4_weapon: Direction = SWIP_ARROW_DIRCTION.DOWN_DOWN; break;
            case eAnimationMovesState.comboAttack_5_ShortCinematic:
            case eAnimationMovesState.comboAttack_5_ShortCinematic_weapon: Direction = SWIP_ARROW_DIRCTION.RIGTH_LEFT; break;
            case eAnimationMovesState.comboAttack_6_Projectile:
            case eAnimationMovesState.comboAttack_6_Projectile_weapon: Direction = SWIP_ARROW_DIRCTION.RIGTH_LEFT; break;
            case eAnimationMovesState.comboAttack_7_CinematicBite:
            case eAnimationMovesState.comboAttack_7_CinematicBite_weapon: break;
            case eAnimationMovesState.comboAttack_8_KnockDown:
            case eAnimationMovesState.comboAttack_8_KnockDown_weapon: break;
            case eAnimationMovesState.comboAttack_10:
            case eAnimationMovesState.comboAttack_10_weapon: Direction = SWIP_ARROW_DIRCTION.DOWN_LEFT; break;
            case eAnimationMovesState.sp3_noweapon:
            case eAnimationMovesState.sp3_weapon: {
                    // The bounds check keeps the index safe once m_currentPhase has moved past the
                    // last phase, for example after the final phase has ended.
                    if (m_currentPhase < m_phaseList.Count) {
                        FtuePhaseBase phase = m_phaseList[m_currentPhase];
                        if (phase is SpecialAttackFtue) {
                            SpecialAttackFtue Sp3Phase = (SpecialAttackFtue)phase;
                            Sp3Phase.OnSp3Start();
                        }
                    }
                break;
            }
            default: break;
        }

        // The same bounds guard applies here; phases other than BasicAttack ignore the gesture.
        if (m_currentPhase < m_phaseList.Count) {
            FtuePhaseBase phase = m_phaseList[m_currentPhase];
            if (phase is BasicAttack) {
                BasicAttack Action = (BasicAttack)phase;
                if (Direction == SWIP_ARROW_DIRCTION.TAP_2FINGER) {
                    Action.CompleteGestureInput(Direction, eAnimationMovesState.blockingHighHit, 0);
                }
            }
        }
    }

    /// <summary>
    /// Maps a finished move to a direction, the non-weapon attack state and a tap count. Weapon and
    /// non-weapon variants collapse to the same values: basicAttack_3_weapon gives LEFT,
    /// basicAttack_3 and 4 taps. comboAttack_10 and comboAttack_11 to 14 keep the tap count at 0,
    /// and 11 to 14 also keep the standUp state. A state not listed still reaches a BasicAttack
    /// phase as NONE, standUp and 0.
    /// </summary>
    public override void MyActionMoveCompleted(eAnimationMovesState _AnimState) {

        int noOfTap = 0;
        if (!GalneLin.GameManager.Instance.ISInGameFTUE) { return; }

        SWIP_ARROW_DIRCTION Direction = SWIP_ARROW_DIRCTION.NONE;
        eAnimationMovesState m_attackState = eAnimationMovesState.standUp;
        switch (_AnimState) {
            case eAnimationMovesState.basicAttack_1:
            case eAnimationMovesState.basicAttack_1_weapon: {
                noOfTap = 2;
                Direction = SWIP_ARROW_DIRCTION.LEFT;
                m_attackState = eAnimationMovesState.basicAttack_1;
                break;
            }

            case eAnimationMovesState.basicAttack_2:
            case eAnimationMovesState.basicAttack_2_weapon: {
                noOfTap = 3;
                Direction = SWIP_ARROW_DIRCTION.LEFT;
                m_attackState = eAnimationMovesState.basicAttack_2;
                break;
            }

            case eAnimationMovesState.basicAttack_3:
            case eAnimationMovesState.basicAttack_3_weapon: {
                noOfTap = 4;
                Direction = SWIP_ARROW_DIRCTION.LEFT;
                m_attackState = eAnimationMovesState.basicAttack_3;
                break;
            }

            case eAnimationMovesState.basicAttack_4:
            case eAnimationMovesState.basicAttack_4_weapon: {
                noOfTap = 5;
                Direction = SWIP_ARROW_DIRCTION.LEFT;
                m_attackState = eAnimationMovesState.basicAttack_4;
                break;
            }

            case eAnimationMovesState.basicAttack_6:
            case eAnimationMovesState.basicAttack_6_weapon: {
                noOfTap = 6;
                m_attackState = eAnimationMovesState.basicAttack_6;
                Direction = SWIP_ARROW_DIRCTION.LEFT;
                break;
            }

            case eAnimationMovesState.comboAttack_4:
            case eAnimationMovesState.comboAttack_4_weapon: {
                noOfTap = 5;
                Direction = SWIP_ARROW_DIRCTION.DOWN_DOWN;
                m_attackState = eAnimationMovesState.comboAttack_4;
                break;
            }

            case eAnimationMovesState.comboAttack_1:
            case eAnimationMovesState.comboAttack_1_weapon: {
                noOfTap = 2;
                Direction = SWIP_ARROW_DIRCTION.DOWN_DOWN;
                m_attackState = eAnimationMovesState.comboAttack_1;
                break;
            }

            case eAnimationMovesState.comboAttack_2:
            case eAnimationMovesState.comboAttack_2_weapon: {
                noOfTap = 3;
                Direction = SWIP_ARROW_DIRCTION.DOWN_DOWN;
                m_attackState = eAnimationMovesState.comboAttack_2;
                break;
            }

            case eAnimationMovesState.comboAttack_3:
            case eAnimationMovesState.comboAttack_3_weapon: {
                noOfTap = 4;
                Direction = SWIP_ARROW_DIRCTION.DOWN_DOWN;
                m_attackState = eAnimationMovesState.comboAttack_3;
                break;
            }

            case eAnimationMovesState.comboAttack_9:
            case eAnimationMovesState.comboAttack_9_weapon: {
                noOfTap = 6;
                Direction = SWIP_ARROW_DIRCTION.DOWN_DOWN;
                m_attackState = eAnimationMovesState.comboAttack_9;
                break;
            }

            case eAnimationMovesState.comboAttack_6_Projectile:
            case eAnimationMovesState.comboAttack_6_Projectile_weapon: {
                noOfTap = 3;
                Direction = SWIP_ARROW_DIRCTION.RIGTH_LEFT;
                m_attackState = eAnimationMovesState.comboAttack_6_Projectile;
                break;
            }

            case eAnimationMovesState.comboAttack_5_ShortCinematic:
            case eAnimationMovesState.comboAttack_5_ShortCinematic_weapon: {
                noOfTap = 2;
                Direction = SWIP_ARROW_DIRCTION.RIGTH_LEFT;
                m_attackState = eAnimationMovesState.comboAttack_5_ShortCinematic;
                break;
            }

            case eAnimationMovesState.comboAttack_7_CinematicBite:
            case eAnimationMovesState.comboAttack_7_CinematicBite_weapon: {
                noOfTap = 4;
                Direction = SWIP_ARROW_DIRCTION.RIGTH_LEFT;
                m_attackState = eAnimationMovesState.comboAttack_7_CinematicBite;
                break;
            }

            case eAnimationMovesState.comboAttack_8_KnockDown:
            case eAnimationMovesState.comboAttack_8_KnockDown_weapon : {
                noOfTap = 5;
                Direction = SWIP_ARROW_DIRCTION.RIGTH_LEFT;
                m_attackState = eAnimationMovesState.comboAttack_8_KnockDown;
                break;
            }



            case eAnimationMovesState.comboAttack_10:
            case eAnimationMovesState.comboAttack_10_weapon: {
                Direction = SWIP_ARROW_DIRCTION.DOWN_LEFT;
                m_attackState = eAnimationMovesState.comboAttack_10;
                break;
            }


            case eAnimationMovesState.comboAttack_11:
            case eAnimationMovesState.comboAttack_12:
            case eAnimationMovesState.comboAttack_13:
            case eAnimationMovesState.comboAttack_14:
            case eAnimationMovesState.comboAttack_11_weapon:
            case eAnimationMovesState.comboAttack_12_weapon:
            case eAnimationMovesState.comboAttack_13_weapon:
            case eAnimationMovesState.comboAttack_14_weapon: {
                Direction = SWIP_ARROW_DIRCTION.DOWN_LEFT;
                break;
            }

            case eAnimationMovesState.sp3_noweapon:
            case eAnimationMovesState.sp3_weapon: {
                    if (m_currentPhase < m_phaseList.Count) {
                        FtuePhaseBase phase = m_phaseList[m_currentPhase];
                        if (phase is SpecialAttackFtue) {
                            SpecialAttackFtue Sp3Phase = (SpecialAttackFtue)phase;
                            Sp3Phase.OnSp3End();
                        // The SP3 analytics event is sent only when the sp3 end lands while a
                        // SpecialAttackFtue phase is current.
                        AnalyticsEventHandler.FtueSingle("SP3");
                        }
                    }
                break;
            }
        }

        if(m_currentPhase<m_phaseList.Count) {
            FtuePhaseBase phase = m_phaseList[m_currentPhase];
            if (phase is BasicAttack) {
                BasicAttack Action = (BasicAttack)phase;
                // No case in this switch sets TAP_2FINGER. Blocking-hit taps reach the phase from
                // MyAnimationStarted instead.
                if (Direction != SWIP_ARROW_DIRCTION.TAP_2FINGER) {
                    Action.CompleteGestureInput(Direction, m_attackState, noOfTap);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Activates phase 0 directly, whatever the value of m_currentPhase. The List indexer throws if
    /// the phase list is empty.
    /// </summary>
    public void StartPhase1() {
        m_phaseList[0].SetThisPhase();
    }
}
