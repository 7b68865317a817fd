/*
 * Shows the rip-off prompt and then starts the rip-off QTE. After a 0.1-second delay the message
 * appears. The frame its animation 1 finishes, the level controller is asked, once, to display the
 * FTUE QTE. The phase does not end on its own: End, reached through RipPopFtueManager.EndPhase,
 * clears the rip-off tutorial flag in the saved preferences and on GameManager before ending the
 * phase.
 */
using Custom.UFE;
using UnityEngine;

public class RipPopPhase2: FtuePhaseBase {
    [SerializeField]
    private RipPopFtueManager       m_RipPopMgr;
    [SerializeField]
    private MessageWith2Label       m_message;

    /// <summary>
    /// Keeps DisplayRipOffQTE_FTUE to a single call, since the animation-finished check stays true
    /// on every later frame.
    /// </summary>
    private bool                    m_bIsRipOffQTEStart = false;

    #region Unity 函數
    protected override void Start() {
        Invoke("ShowMessageWithLabel",0.1f);
    }

    // Update is called once per frame
    protected override void Update() {
        if(m_bIsRipOffQTEStart==false && m_message.GetAnimation.ISAnimationFinish(1)) {
            // Uses the manager's LvlController, which must be assigned by the time the message
            // animation finishes.
            m_RipPopMgr.LvlController.DisplayRipOffQTE_FTUE();
            m_bIsRipOffQTEStart = true;
        }
    }

    protected override void EndPhase() {
        base.EndPhase();
    }

    protected override void OnDestroy() {
        base.OnDestroy();
    }
    #endregion

    #region 衍生類別
    protected override void OnDisable() {
        base.OnDisable();
    }

    protected override void OnEnable() {
        base.OnEnable();
    }

    public override void OnLeave() {
        base.OnLeave();
    }

    public override void OnResetDefault() {
        base.OnResetDefault();
    }

    public override void SetThisPhase() {
        base.SetThisPhase();
    }
    #endregion

    #region public function
    public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd) {
        m_onEnd = a_onEnd;
    }

    /// <summary>
    /// The saved flag and the runtime flag are cleared before EndPhase, so they are already off
    /// when the next phase starts.
    /// </summary>
    public void End() {
        GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetRipOffFtue = false;
        GalneLin.GameManager.Instance.ISRipOffFTUE=  false;
        EndPhase();
    }
    #endregion

    #region Private function
    /// <summary>
    /// Sets both labels first, then resets the message, activates it and plays it, so it never
    /// shows stale text.
    /// </summary>
    private void ShowMessageWithLabel() {
        m_message.SetMessageLabel2 = I2.Loc.ScriptLocalization.Get("RIPOFF_FTUE_01");
        m_message.SetMessageLabel1 = I2.Loc.ScriptLocalization.Get("RIPOFF_FTUE");
        m_message.OnReset();
        m_message.gameObject.SetActive(true);
        m_message.PlayAnimation();
    }
    #endregion
}
