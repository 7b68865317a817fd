/*
 * Shows the opening rip-off message 0.1 seconds after Start. Once the message's animation 1 has
 * finished, the phase waits END_TIME seconds and then ends itself.
 */
using Custom.UFE;
using UnityEngine;

public class RipPopPhase1: FtuePhaseBase {
    [SerializeField]
    private float                   END_TIME = 2.5f;
    [SerializeField]
    private RipPopFtueManager       m_RipPopMgr;
    [SerializeField]
    private MessageWith2Label       m_message;

    /// <summary>
    /// Makes sure the delayed EndPhase is scheduled only once, although the animation-finished
    /// check passes on every later frame.
    /// </summary>
    private bool isCallEndPhase=false;


    #region Unity 函數
    protected override void Start() {
        Invoke("ShowMessageWithLabel",0.1f);
    }

    // Update is called once per frame
    protected override void Update() {
        // Checked every frame. The flag is set before Invoke, so a second EndPhase is never
        // queued.
        if(isCallEndPhase==false && m_message.GetAnimation.ISAnimationFinish(1)) {
            isCallEndPhase = true;
            Invoke("EndPhase",END_TIME);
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

    public void End() {
        EndPhase();
    }
    #endregion

    #region Private function
    /// <summary>
    /// Both labels are set before the reset and the activation, so the message first appears with
    /// its final text and then plays its animation.
    /// </summary>
    private void ShowMessageWithLabel() {
        m_message.SetMessageLabel1 = I2.Loc.ScriptLocalization.Get("KEY_FTUE_RIP_PHASE1_TEXT1");
        m_message.SetMessageLabel2 = I2.Loc.ScriptLocalization.Get("KEY_FTUE_RIP_PHASE1_TEXT2");
        m_message.OnReset();
        m_message.gameObject.SetActive(true);
        m_message.PlayAnimation();
    }
    #endregion
}
