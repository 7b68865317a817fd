/*
 * Runs the opening dialog of the in-game tutorial, in which an NPC offers to teach the player.
 * Update drives a small state machine through setState. The first message offers one OK button. OK
 * then leads to a second message with teach-me and I-got-this buttons. Choosing I-got-this calls
 * InGameFtueManager.OnFtueSkip, choosing teach-me keeps the tutorial, and both paths close the
 * message and end this phase. When the manager reports a dialog pop, Escape acts like OK. The
 * first message appears 0.5 seconds after Start.
 */
using UnityEngine;
using System;

public class LucreziPhase : FtuePhaseBase {
    #region 變數
    [SerializeField]
    private InGameFtueManager m_inGameFtue;
    [SerializeField]
    private FTUEMessage m_displayMessage;
    [SerializeField]
    private GameObject m_OkButton;
    [SerializeField]
    private GameObject m_cancelButton;
    [SerializeField]
    private UILabel m_okLabel;
    [SerializeField]
    private UILabel m_cancelLable;
    [SerializeField]
    private GameObject m_colliderBox;

    /// <summary>
    /// Starts at none, the first enum member, so setState does nothing until stateSet runs.
    /// </summary>
    private Phase1_State _state;
    /// <summary>
    /// Records which prompt is on screen, and Click and the Escape handling branch on it.
    /// </summary>
    private Decision_State m_buttonState;
    private int count;
    /// <summary>
    /// Animation indices passed to playForward to show the OK and cancel buttons.
    /// </summary>
    private  int m_okIndex=3;
    private int m_cancelIndex=4;
    #endregion

    #region Function
    protected override void Start() {
        m_OkButton.SetActive(false);
        m_cancelButton.SetActive(false);
        count = 0;
        m_displayMessage.SetTapLabel = false;
        // Invoke looks the method up by its string name, so renaming stateSet breaks this call
        // without any compile error.
        Invoke("stateSet", 0.5f);
        base.Start();
    }

    private void stateSet() {
        _state = Phase1_State.FtueMessage_1;
    }

    /// <summary>
    /// Turns off player 1 input while the dialog is up. OnDisable removes the same handlers, so
    /// enabling the phase again does not add Click twice.
    /// </summary>
    protected override void OnEnable() {
        m_inGameFtue.LvlController.P1Controller.MyInputController.EnableDisableAllInputs(false);
        UIEventListener.Get(m_OkButton).onClick += Click;
        UIEventListener.Get(m_cancelButton).onClick += Click;
        base.OnEnable();
    }

    protected override void OnDisable() {
        UIEventListener.Get(m_OkButton).onClick -= Click;
        UIEventListener.Get(m_cancelButton).onClick -= Click;
        base.OnDisable();
    }

    /// <summary>
    /// setState runs before the Escape check, so a state set by Escape is handled on the next
    /// frame.
    /// </summary>
    protected override void Update() {
        setState();
        if (Input.GetKeyUp(KeyCode.Escape)) {
            if (m_inGameFtue.ISDialogPop) {
                if (m_buttonState == Decision_State.NONO) {
                    _state = Phase1_State.FtueMessage_2;
                    AnalyticsEventHandler.Ftue_Lucrezia_Tap("Ok");
                }
                else if (m_buttonState == Decision_State.TEACH_OR_NOT) {
                    _state = Phase1_State.FtueMessage_Disable;
                     AnalyticsEventHandler.FtueLearn();
                }
            }
        }
        base.Update();
    }

    protected override void OnDestroy() {
        base.OnDestroy();
    }

    /// <summary>
    /// Detaches Click from the collider box before the base class ends the phase.
    /// </summary>
    protected override void EndPhase() {
        UIEventListener.Get(m_colliderBox).onClick -= Click;
        base.EndPhase();
    }

    /// <summary>
    /// The message states show their text and move on to a button-wait state. That state waits
    /// until animation 1 has finished, plays the button animations and then drops to none, where
    /// nothing happens until input arrives. For example: FtueMessage_1, then One_button, then none
    /// once the animation ends, and finally FtueMessage_2 after OK.
    /// </summary>
    private void setState() {
        switch (_state) {
            #region キビ・マイrr
            case Phase1_State.FtueMessage_1: {
                    m_displayMessage.SetMessage = I2.Loc.ScriptLocalization.Get("KEY_FTUE_POPUP_TEXT1");
                    m_displayMessage.SetCharacter = "npc1_Lucrezia";
                    m_displayMessage.ShowMessage();
                    _state = Phase1_State.One_button;
                    m_buttonState = Decision_State.NONO;

                    m_okLabel.text = I2.Loc.ScriptLocalization.Get("KEY_FTUE_OKAY");
                    break;
            }

            case Phase1_State.FtueMessage_2: {
                    m_displayMessage.SetTapLabel = false;
                    m_displayMessage.SetMessage = I2.Loc.ScriptLocalization.Get("KEY_FTUE_POPUP_TEXT2");
                    m_displayMessage.ShowMessage();
                    _state = Phase1_State.Two_Button;
                    m_buttonState = Decision_State.TEACH_OR_NOT;

                    m_okLabel.text = I2.Loc.ScriptLocalization.Get("KEY_FTUE_TEACHME");
                    m_cancelLable.text = I2.Loc.ScriptLocalization.Get("KEY_FTUE_IGOTTHIS");
                AnalyticsEventHandler.Ftue_Lucrezia_Tap("Ok");
                    break;
            }

            case Phase1_State.FtueMessage_3: {
                    m_displayMessage.SetTapLabel = false;
                    m_displayMessage.SetMessage = I2.Loc.ScriptLocalization.Get("KEY_FTUE_POPUP_TEXT3");
                    m_displayMessage.ShowMessage();
                    _state = Phase1_State.One_button;
                    m_buttonState = Decision_State.NO_TEACH;
                    m_okLabel.text = I2.Loc.ScriptLocalization.Get("KEY_FTUE_OKAY");
                    break;
            }
            #endregion
            // Calls itself again so that the Finish state runs EndPhase in the same frame the
            // message closes.
            case Phase1_State.FtueMessage_Disable: {
                    m_displayMessage.OnClose();
                    _state = Phase1_State.Finish;
                    setState();
                    break;
            }
            case Phase1_State.One_button: {
                    // Polled once per frame, so the button animations start only after the message
                    // animation has finished.
                    if(m_displayMessage.GetAnimation.ISAnimationFinish(1)) {
                        m_displayMessage.GetAnimation.playForward(m_okIndex,true);
                        _state = Phase1_State.none;
                    }
                    break;
            }

            case Phase1_State.Two_Button: {
                    if(m_displayMessage.GetAnimation.ISAnimationFinish(1)) {
                        m_displayMessage.GetAnimation.playForward(m_okIndex,true);
                        m_displayMessage.GetAnimation.playForward(m_cancelIndex,true);
                        _state = Phase1_State.none;
                    }
                    break;
            }

            case Phase1_State.Finish: {
                    EndPhase();
                    break;
            }

            default: break;
        }
    }

    public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd) {
        m_onEnd = a_onEnd;
    }

    public override void OnTap() {
        base.OnTap();
    }

    /// <summary>
    /// Clicks are ignored while this object is inactive. Buttons are identified by GameObject name,
    /// so the two buttons need different names. Both buttons are hidden after any click, even one
    /// that changes no state.
    /// </summary>
    private void Click(GameObject _obj) {
        if (!gameObject.activeSelf) { return; }
        // Cancel has an effect only on the teach-or-not prompt, where it skips the tutorial and
        // closes the dialog.
        if (_obj.name.Equals(m_cancelButton.name)) {
            if (m_buttonState == Decision_State.TEACH_OR_NOT) {
                m_inGameFtue.OnFtueSkip();
                _state = Phase1_State.FtueMessage_Disable;
                AnalyticsEventHandler.FtueSkip();
            }
        }
        else if (_obj.name.Equals(m_OkButton.name)) {
            if (m_buttonState == Decision_State.NONO) {
                _state = Phase1_State.FtueMessage_2;
                AnalyticsEventHandler.FtueDual("Lucrezia_Tap", "Ok");
            }
            else if (m_buttonState == Decision_State.TEACH_OR_NOT) {
                _state = Phase1_State.FtueMessage_Disable;
                AnalyticsEventHandler.FtueLearn();
            }
        }
        m_OkButton.SetActive(false);
        m_cancelButton.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Tells which question the dialog is currently asking.
    /// </summary>
    private enum Decision_State {
        NONO,
        TEACH_OR_NOT,
        NO_TEACH,
        FINISH
    }

    private enum Phase1_State {
        none,
        FtueMessage_1,
        FtueMessage_2,
        FtueMessage_3,
        FtueMessage_Disable,
        message_top_down,
        One_button,
        Two_Button,
        Finish
    }
}
