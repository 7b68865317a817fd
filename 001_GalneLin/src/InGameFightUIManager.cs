/*
 * Unity component that sets up the fight scene's UI. Start finds the LevelController by object
 * name and registers itself on it. It turns the HUD on and, for a tutorial fight or the rip-off
 * FTUE, hands the matching FTUE manager to the controller before calling LoadArena. It then
 * initializes whichever optional text, gesture and on-screen button handlers are assigned. Reset
 * wires the serialized references by object name in the editor and leaves them disabled, and the
 * FTUE methods later drive the in-game tutorial through the same controller.
 */
using UnityEngine;
using GalneLin;

public class InGameFightUIManager : UIManagerControllerBase
{
    #region RUNTIME_VARIABLE_DECLARATIONS

    /// <summary>
    /// Assigned in Start; until then it is null, so ActivateFtue would throw if called earlier.
    /// </summary>
    private LevelController m_levelController;

    [SerializeField]
    private Camera m_uiCam;
    [SerializeField]
    private IngameHUDController m_hudController;
    [SerializeField]
    private InGameFtueManager m_inGameFtue;
    [SerializeField]
    private RipPopFtueManager m_ripOfFtue;
    [SerializeField]
    private InGameTextHandler m_inGameTextHandler;
    [SerializeField]
    private GestureDisplayHandler m_gestureDisplayHandler;
    [SerializeField]
    private OnScreenButtonController m_onScreenController;

    public UIToggle m_toggle;

    private bool m_shouldMonitorAI = false;
    #endregion RUNTIME_VARIABLE_DECLARATIONS

    #region DATA_ACCESSORS

    public IngameHUDController HUDController
    {
        get
        {
            return m_hudController;
        }

    }
    public LevelController LvlController
    {
        get { return m_levelController; }
    }

    public InGameFtueManager InGameFtueMgr
    {
        get { return m_inGameFtue; }
    }

    public GestureDisplayHandler GestureDispHandler
    {
        get { return m_gestureDisplayHandler; }
    }

    public InGameTextHandler IngameTextHandler
    {
        get { return m_inGameTextHandler; }
    }
    #endregion DATA_ACCESSORS

    #region UNITY_CUSTOM_METHODS
    void Start()
    {
        Utility.PrintDebugMsg("UZF Debug : InGame Fight UI Manager Start Started " + Time.realtimeSinceStartup);

        // GameObject.Find needs the exact name and returns null when no active object has it, and
        // GetComponent would then throw.
        m_levelController = GameObject.Find("(Level Controller)").GetComponent<LevelController>();
        m_levelController.UIManager = this;

        m_hudController.enabled = true;

        // A tutorial fight takes priority; the rip-off FTUE is used only when the fight is not a
        // tutorial. Either way the FTUE manager is assigned before LoadArena is called.
        if (GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            m_inGameFtue.GetAnimation.OnReset();
            m_inGameFtue.LvlController = m_levelController;
            m_inGameFtue.Init();
            m_levelController.CurrentFTUEMgr = m_inGameFtue;
        }
        else if(GameManager.Instance.ISRipOffFTUE)
        {
            m_ripOfFtue.LvlController = m_levelController;
            m_levelController.CurrentFTUEMgr = m_ripOfFtue;
        }
        m_levelController.LoadArena();

        // These three handlers are optional; the null checks use Unity's overloaded comparison, so
        // a destroyed component also counts as missing.
        if (null != m_inGameTextHandler)
        {
            m_inGameTextHandler.Init(m_levelController);
        }

        if (null != m_gestureDisplayHandler)
        {
            m_gestureDisplayHandler.Init(m_levelController);
        }

        if (null != m_onScreenController)
        {
            m_onScreenController.Init(m_levelController);
        }
        Utility.PrintDebugMsg("UZF Debug : InGame Fight UI Manager Start Ended " + Time.realtimeSinceStartup);
    }

    private void MonitorAI()
    {
        m_shouldMonitorAI = true;
    }

    void Update()
    {
        if (m_shouldMonitorAI)
        {
            if (m_levelController.P2Controller.Brain.enabled)
            {
            }
        }
    }

    /// <summary>
    /// Turns on the UI camera that Reset leaves disabled.
    /// </summary>
    public void EnableCamera()
    {
        m_uiCam.enabled = true;
    }

    /// <summary>
    /// Permanently disables the AI on the second player's Brain, and does nothing if Start has not
    /// yet set the level controller.
    /// </summary>
    public void OnEnableAI()
    {
        if (m_levelController != null)
        {
            m_levelController.P2Controller.Brain.PermanentlyDisableAI();
        }
    }

    /// <summary>
    /// Returns to the menu scene through the loading scene.
    /// </summary>
    public void OnExit()
    {
        GameManager.Instance.LoadManager.LoadSceneWithLoading(eScene.MENU_SCENE, eLoadStyle.LOAD_DIRECT,
            eScene.LOADING_SCENE);
    }

    /// <summary>
    /// Reset this instance.
    /// </summary>
    private void Reset()
    {
        // Unity calls Reset in the editor when the component is added or reset. Each Find needs an
        // object with that exact name in the open scene. The camera is left off and set to clear
        // nothing, so when enabled it draws over whatever is already rendered.
        m_uiCam = GameObject.Find("Camera").GetComponent<Camera>();
        m_uiCam.enabled = false;
        m_uiCam.clearFlags = CameraClearFlags.Nothing;

        // The HUD starts disabled here and Start enables it at run time.
        m_hudController = GameObject.Find("HUD").GetComponent<IngameHUDController>();
        m_hudController.enabled = false;

        m_toggle = GameObject.Find("EnableAI").GetComponent<UIToggle>();

        // Both FTUE managers start hidden; ActivateFtue shows the in-game one only when it is
        // needed.
        m_inGameFtue = GameObject.Find("InGameFtueManager").GetComponent<InGameFtueManager>();
        m_inGameFtue.gameObject.SetActive(false);

        m_ripOfFtue = GameObject.Find("RipPopFtueManager").GetComponent<RipPopFtueManager>();
        m_ripOfFtue.gameObject.SetActive(false);

    }
    #endregion UNITY_CUSTOM_METHODS

    #region FTUE

    /// <summary>
    /// Activates the ftue.
    /// </summary>
    public void ActivateFtue()
    {
        // Nothing happens unless the in-game FTUE flag is set. When it is set and not skipped, the
        // manager is shown and the AI brain is switched into its FTUE state. When it is skipped,
        // OnFtueSkip runs and the manager stays hidden.
        if (GameManager.Instance.ISInGameFTUE)
        {
            if (!GameManager.Instance.ISInGameFTUESkip)
            {
                m_inGameFtue.gameObject.SetActive(true);
                m_levelController.AIBrain.ChangeBrainState(Brain.eBrainState.FTUE);
            }
            else
            {
                m_inGameFtue.OnFtueSkip();
            }
        }
    }

    /// <summary>
    /// Starts the ingame FTUE.
    /// </summary>
    public void StartIngameFTUE()
    {
        // Starts phase one with no flag checks, so callers decide when this is valid.
        m_inGameFtue.StartPhase1();
    }
    #endregion
}
