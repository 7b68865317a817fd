/*
 * Shows a tutorial popup over the pause screen. After 0.3 s, Update opens the HUD pause screen and
 * lets time run for m_TimerPopUP seconds. It then shows a localized character message and, once
 * its animation ends, freezes time with timeScale 0. The OK click, or Escape while a dialog is up,
 * moves the Excellent_State machine to DISABLE_MESSAGE. That state re-enables the pause screen's
 * call to action and closes the message, and the phase then ends.
 */
using UnityEngine;

public class ExcellentFtueMessage : FtuePhaseBase
{
    #region EXCELLENT_STATE
    enum Excellent_State
    {
        NONE,
        PAUSE_SCREEN,
        MESSAGE,
        BUTTON,
        DISABLE_MESSAGE,
        FINISH
    }
    #endregion
    #region INSPECTOR_VARS
    [SerializeField]
    private IngameHUDController m_hudController = null;

    [SerializeField]
    private InGameFtueManager m_inGameFtue = null;

    [SerializeField]
    private FTUEMessage m_displayMessage = null;

    [SerializeField]
    private GameObject m_OkButton = null;

    [SerializeField]
    private UILabel m_okLabel = null;

    [SerializeField]
    private string m_ftueMessage = null;

    [SerializeField]
    private float m_TimerPopUP = 0f;
    #endregion

    #region MY_VARS
    private float m_timer = 0f;
    private Excellent_State m_state = Excellent_State.NONE;
    #endregion

    protected override void Start()
    {
        // Start sets the manager's pause-popup flag and hides OK, and it does not call the base
        // Start.
        GalneLin.GameManager.Instance.ISFTUESPausePop = true;
        m_OkButton.SetActive(false);
        Invoke("stateSet",0.3f);
    }

    void stateSet()
    {
        m_state = Excellent_State.PAUSE_SCREEN;
    }

    protected override void Update()
    {

        switch (m_state)
        {
            // Runs once. Setting timeScale to 1 keeps Time.deltaTime nonzero, so the popup timer
            // below can advance while the pause screen is open.
            case Excellent_State.PAUSE_SCREEN:
                if (m_hudController != null)
                {
                    m_hudController.OnPauseClicked(null);
                }
            
                m_state = Excellent_State.MESSAGE;
                m_timer = 0;
                Time.timeScale = 1;
                break;
            case Excellent_State.MESSAGE:
                if (m_timer > m_TimerPopUP)
                {
                    m_displayMessage.SetMessage = I2.Loc.ScriptLocalization.Get(m_ftueMessage);
                    m_displayMessage.SetCharacter = "npc1_Lucrezia";
                    m_displayMessage.ShowMessage();
                    m_okLabel.text = I2.Loc.ScriptLocalization.Get("KEY_FTUE_OKAY");
                    m_state = Excellent_State.BUTTON;
                }
                else
                {
                    m_timer += Time.deltaTime;
                }
                break;
            case Excellent_State.BUTTON:

                // After animation 1 finishes, animation 3 plays and time is frozen until the
                // player confirms.
                if (m_displayMessage.GetAnimation.ISAnimationFinish(1))
                {
                    m_displayMessage.GetAnimation.playForward(3, true);
                    m_state = Excellent_State.NONE;
                    Time.timeScale = 0;
                }
                
                break;
            case Excellent_State.DISABLE_MESSAGE:
                // Both the controller and its pause screen are null-checked before the call to
                // action is re-enabled.
                if(m_hudController != null && m_hudController.PauseScreen != null) {
                    m_hudController.PauseScreen.EnabledCallToAction(true);
                }
                m_displayMessage.OnClose();
                m_state = Excellent_State.FINISH;
                break;
            case Excellent_State.FINISH:
                EndPhase();
                break;
        }


        // Escape counts as pressing OK, but only while the manager reports a dialog as shown.
        if (Input.GetKeyUp(KeyCode.Escape) && m_inGameFtue.ISDialogPop)
        {
            OnButtonClick(null);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnEnable()
    {
        UIEventListener.Get(m_OkButton).onClick += OnButtonClick;
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        UIEventListener.Get(m_OkButton).onClick -= OnButtonClick;
        base.OnDisable();
    }

    public override void OnLeave()
    {
        base.OnLeave();
    }

    public override void OnResetDefault()
    {
        base.OnResetDefault();
    }

    public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
    {
        m_onEnd = a_onEnd;
    }

    public override void SetThisPhase()
    {
        base.SetThisPhase();
    }
    public override void OnTap()
    {
        base.OnTap();
    }

    protected override void EndPhase()
    {
        base.EndPhase();
    }

    /// <summary>
    /// The clicked object is not read, so the Escape path can pass null.
    /// </summary>
    private void OnButtonClick(GameObject _obj)
    {
        m_state = Excellent_State.DISABLE_MESSAGE;
        m_OkButton.SetActive(false);
        AnalyticsEventHandler.FtueDual("Pause_Menu", "Ok");
    }
}
