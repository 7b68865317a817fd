/*
 * Takes over the tutorial after the player chooses to skip it. InGameFtueManager.OnFtueSkip fills
 * in LvlController and GetAnimation and then activates this object. Start resets the hidden
 * objects and the animation, activates the current phase and then runs the base Start. Both
 * animation callbacks are empty, so fighter moves no longer drive any phase. OnFtueSkip restores
 * gauge calculation for both players and health calculation for player 2, enables player 1 input
 * and sets the AI brain to WORKING.
 */
using Custom.UFE;
using UnityEngine;

public class InGameFtueSkip: FtueManagerBase {
    #region Private variables
    [SerializeField]
    private GameObject                          m_PlayerBoost;
    [SerializeField]
    private GameObject                          m_EnemyBoost;
    [SerializeField]
    private GameObject                          m_sunshineObj;

    /// <summary>
    /// Not serialized. It is set only through GetAnimation, and Start dereferences it, so it must
    /// be injected before this object is activated.
    /// </summary>
    private PlayAnimationSet                    m_Animation;
    private LevelController                     m_LvlController;
    #endregion

    #region Public function
    public LevelController LvlController {
        get {
            return m_LvlController;
        }
        set {
            m_LvlController = value;
        }
    }

    public PlayerHUDManager PlayerHud {
        get {
            return m_LvlController.UIManager.HUDController.PlayerHud;
        }
    }

    public PlayAnimationSet GetAnimation { get { return m_Animation; }
        set { m_Animation = value; }
    }
    #endregion

    #region função de Unity

    protected override void Start () {
        OnReset();
        m_Animation.OnReset();
        SetPhaseToCurrent();
        base.Start();
    }

    protected override void Update () {
        base.Update();
    }

    public override void OnReset() {
        m_sunshineObj.SetActive(false);
        m_PlayerBoost.SetActive(false);
        m_EnemyBoost.SetActive(false);
        base.OnReset();
    }

    protected override void OnDestroy () {
        base.OnDestroy();
    }
    #endregion

    #region Base de la clase
    public override void NextPhase () {
        base.NextPhase();
    }

    /// <summary>
    /// Advances the phase index first and then activates the phase at the new index.
    /// </summary>
    public override void OnCurrentPhaseEnd   () {
        NextPhase ();
        SetPhaseToCurrent ();
    }

    public override void SetPhaseToCurrent   () {
        base.SetPhaseToCurrent ();
    }
    #endregion

    #region Movimiento de animación実装関数
    public override void MyActionMoveCompleted(eAnimationMovesState _AnimState) {
    }

    public override void MyAnimationStarted(eAnimationMovesState _AnimState) {
    }
    #endregion

    /// <summary>
    /// Health and gauge are toggled separately: player 1 health stays off, while the other three
    /// calculations are switched on.
    /// </summary>
    public void OnFtueSkip() {
        LvlController.P1Controller.HealthMgr.ShouldCalculate = false;
        LvlController.P2Controller.HealthMgr.ShouldCalculate = true;

        m_LvlController.P1Controller.GaugeMgr.ShouldCalculate = true;
        m_LvlController.P2Controller.GaugeMgr.ShouldCalculate = true;
        LvlController.P1Controller.MyInputController.EnableDisableAllInputs(true);

        LvlController.AIBrain.ChangeBrainState(Brain.eBrainState.WORKING);
    }
}
