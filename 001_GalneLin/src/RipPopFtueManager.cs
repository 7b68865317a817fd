/*
 * Runs the rip-off tutorial phases. The current phase is activated 0.2 seconds after Start; when a
 * phase ends, the manager advances the index and activates the next one. EndPhase finishes the
 * current phase only when it is a RipPopPhase2, and its optional GameObject argument allows it to
 * be called without an argument as well as with an object passed in.
 */
using Custom.UFE;
using UnityEngine;

public class RipPopFtueManager : FtueManagerBase {
    #region 變數
    private LevelController m_LvlController;

    #endregion

    #region 變數
    public LevelController LvlController {
        get {
            return m_LvlController;
        }
        set {
            m_LvlController = value;
        }
    }
    #endregion

    #region Function
    #region MonoBehaivers
    // Use this for initialization
    protected override void Start() {
        // The delay is started by method name through Invoke, and base.Start is not called here.
        Invoke("SetPhaseToCurrent",0.2f);
    }

    // Update is called once per frame
    protected override void Update() {
    }

    protected override void OnDestroy() {
        base.OnDestroy();
    }
    #endregion

    #region Base class Method
    public override void OnReset() {
        base.OnReset();
    }

    public override void NextPhase() {
        base.NextPhase();
    }

    public override void OnCurrentPhaseEnd() {

        NextPhase();

        SetPhaseToCurrent();
    }

    public override void SetPhaseToCurrent() {
        base.SetPhaseToCurrent();
    }
    #endregion

    #region アニメーション
    public override void MyAnimationStarted(eAnimationMovesState _AnimState) {

    }

    public override void MyActionMoveCompleted(eAnimationMovesState _AnimState) {

    }

    #endregion

    /// <summary>
    /// Reads m_phaseList at m_currentPhase without a bounds check, so it relies on a phase still
    /// being current. Any other phase type is left running.
    /// </summary>
    public void EndPhase(GameObject _obj= null) {
        FtuePhaseBase phase = m_phaseList[m_currentPhase];
        if(phase is RipPopPhase2) {
            RipPopPhase2 Phase2 = (RipPopPhase2)phase;
            Phase2.End();
        }
    }
    #endregion
}
