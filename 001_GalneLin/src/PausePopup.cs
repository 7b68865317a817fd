/*
 * In-fight pause menu. Start pauses audio, fires the controls-checked event, fills the move list
 * and syncs the music, SFX and move-feedback toggles with current state. It also hides buttons by
 * fight type and pauses Kamcord recording. Tutorial fights use the mixer-only pause and unpause,
 * and other fights use the pause-everything forms; Start, OnApplicationPause, ClosePop and Resume
 * all keep that split. Resume and ClosePop set timeScale to 1 and close. MainMenu leaves the
 * fight. ShowChallenges hides this popup until the challenge popup closes.
 */
using UnityEngine;
using RG.POPUP;
using GalneLin;

public class PausePopup : PopUp
{
    public SettingsOnOffBtnController m_musicToggleBtn = null;
    public SettingsOnOffBtnController m_sfxToggleBtn = null;
    public SettingsOnOffBtnController m_moveToggleBtn = null;
    public UIButton m_quitBtn = null;
    public UIButton m_controlsBtn = null;
    public MoveControlsController m_moveList;

    public UIGrid m_btnGrid = null;
    private ChallengePopup m_challengePopup = null;
    [SerializeField]
    private CallToAction m_callToAction = null;
    /// <summary>
    /// Mirrors the saved move-feedback flag: true means the gesture display is off.
    /// </summary>
    private bool m_isMovesDisabled = false;
    /// <summary>
    /// Volume restored when SFX is switched back on. It holds the last master volume before muting,
    /// or the config's Sfx value if the popup opened already muted.
    /// </summary>
    private float _prevVal;

    /// <summary>
    /// Must be set before Start for the move toggle to sync and before ShowChallenges; while null,
    /// ToggleMoveFeedback does nothing.
    /// </summary>
    public LevelController LevelControllerRef { get; set; }

    public override void Start()
    {
        IsIngamePause = true;
        if (GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            MasterAudio.PauseMixer();

        }
        else
        {
            MasterAudio.PauseEverything();
        }

        ClickControl();

        if (null != m_musicToggleBtn)
        {
            m_musicToggleBtn.IsToSetBtnOn = !MasterAudio.PlaylistsMuted;
            m_musicToggleBtn.DelBtnToggled = new MyDelegates.DelegateVoidSingleParam<bool>(ToggleMusic);
        }

        if (null != m_sfxToggleBtn)
        {
            // A master volume of 0 is read as SFX off. For example, opening at 0 with a config Sfx
            // of 0.8 makes turning SFX on restore 0.8.
            if (MasterAudio.MasterVolumeLevel == 0)
            {
                _prevVal = GameManager.Instance.CurrentGameConfig.Sfx;
                m_sfxToggleBtn.IsToSetBtnOn = false;

            }
            else
            {
                _prevVal = MasterAudio.MasterVolumeLevel;
                m_sfxToggleBtn.IsToSetBtnOn = true;
            }

            m_sfxToggleBtn.DelBtnToggled = new MyDelegates.DelegateVoidSingleParam<bool>(ToggleSFX);
        }

        if (null != m_moveToggleBtn)
        {
            if (null != LevelControllerRef)
            {
                // The saved flag stores "disabled", so the handler gets its inverse and the button
                // shows the handler's state.
                m_isMovesDisabled = DataSaveUtility.Instance.GetBool(DataConstants.KEY_MOVE_FEEDBACK_FLAG);

                LevelControllerRef.UIManager.GestureDispHandler.IsEnabled = !m_isMovesDisabled;
                m_moveToggleBtn.IsToSetBtnOn = LevelControllerRef.UIManager.GestureDispHandler.IsEnabled;

            }
            m_moveToggleBtn.DelBtnToggled = new MyDelegates.DelegateVoidSingleParam<bool>(ToggleMoveFeedback);
        }

        // Wrangler fights hide the controls button. Tutorial fights hide it too, and also hide
        // quit when SetGetResultFtue is set. The grid is repositioned afterwards to close the
        // gaps.
        if (GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.WRANGLER_FIGHT)
        {
            m_controlsBtn.gameObject.SetActive(false);
        }
        else if (GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            if (GameManager.Instance.MyFtueManager.FtuePrefData.SetGetResultFtue)
            {
                m_controlsBtn.gameObject.SetActive(false);
                m_quitBtn.gameObject.SetActive(false);
            }
            else
            {
                m_controlsBtn.gameObject.SetActive(false);
            }
        }
        m_btnGrid.Reposition();

        EnabledCallToAction(false);

        Kamcord.Pause();
        base.Start();
    }
    /// <summary>
    /// When the app returns to the foreground (_pause false), the same audio pause as Start is
    /// applied again while this popup exists.
    /// </summary>
    void OnApplicationPause(bool _pause)
    {
        if (!_pause)
        {
            if (GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
            {
                MasterAudio.PauseMixer();
            }
            else
            {
                MasterAudio.PauseEverything();
            }
        }
    }
    void PauseAll()
    {
        MasterAudio.PauseEverything();
    }

    void Update()
    {
    }

    public void ClickControl()
    {
        // Fires m_ControlListChecked only if it has a subscriber. The cast throws unless the popup
        // manager's UI manager is an InGameFightUIManager.
        if (((InGameFightUIManager)PopUpManagerInstance.MyUIMgr).LvlController.P1Controller.MyControlScript.InGameEvtMgr.m_ControlListChecked != null) { ((InGameFightUIManager)PopUpManagerInstance.MyUIMgr).LvlController.P1Controller.MyControlScript.InGameEvtMgr.m_ControlListChecked(); }
        m_moveList.SetPopup(GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie);
    }

    void OnDestroy()
    {
    }


    /// <summary>
    /// Unpauses audio the same way Resume does and sets timeScale to 1 instead of restoring an
    /// earlier value.
    /// </summary>
    private void ClosePop(GameObject _ob)
    {
        if (GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            MasterAudio.UnpauseMixer();

        }
        else
        {
            MasterAudio.UnpauseEverything();
        }
        Time.timeScale = 1f;
        Close();
    }

    public void MainMenu()
    {
        // In a tutorial with at least one win, the in-game FTUE flag is cleared and stored. Audio
        // is unpaused with the pause-everything form for every fight type, consumed boosts are
        // unequipped, and the menu scene loads through the loading scene at league selection.
        Close();
        Kamcord.StopRecording();
        if (GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT && GameManager.Instance.CurrentFightMode.FightWins >= 1)
        {
            GameManager.Instance.ISInGameFTUE = false;
            GameManager.Instance.MyFtueManager.FtuePrefData.SetGetIngameFtue = GameManager.Instance.ISInGameFTUE;
        }
        MasterAudio.UnpauseEverything();
        ((InGameFightUIManager)PopUpManagerInstance.MyUIMgr).LvlController.CurrentInGameFightMode.UnequipConsumedBoostsFightEnd();
        GalneLin.GameManager.Instance.MenuConfigObj.StartStateForMenu = eMenuStates.LEAGUE_SELECTION;
         GalneLin.GameManager.Instance.LoadManager.LoadSceneWithLoading(eScene.MENU_SCENE, eLoadStyle.LOAD_DIRECT, eScene.LOADING_SCENE);

        if (GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            AnalyticsEventHandler.FtueDual("Paused","Quit");
        }
    }

    public void Resume()
    {
        if (GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            MasterAudio.UnpauseMixer();
           

        }
        else
        {
            MasterAudio.UnpauseEverything();
        }
        Time.timeScale = 1f;
        Kamcord.Resume();
        if (GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT)
        {
            AnalyticsEventHandler.FtueDual("Paused", "Resume");
        }
        Close();
    }

    /// <summary>
    /// Button on means playlists are unmuted.
    /// </summary>
    public void ToggleMusic(bool _toggle)
    {
        MasterAudio.PlaylistsMuted = !_toggle;
    }

    /// <summary>
    /// Off stores the current volume and sets it to 0; on restores the stored value. For example,
    /// 0.6 goes off to 0 and back on to 0.6.
    /// </summary>
    public void ToggleSFX(bool _toggle)
    {
        if (!_toggle)
        {
            _prevVal = MasterAudio.MasterVolumeLevel;
            MasterAudio.MasterVolumeLevel = 0;
        }
        else
        {
            MasterAudio.MasterVolumeLevel = _prevVal;
        }
    }

    /// <summary>
    /// Stores the inverse of the toggle as the disabled flag; switching off also clears any
    /// gestures already shown.
    /// </summary>
    public void ToggleMoveFeedback(bool _toggle)
    {
        if (null != LevelControllerRef)
        {
            LevelControllerRef.UIManager.GestureDispHandler.IsEnabled = _toggle;
            m_isMovesDisabled = !_toggle;

            DataSaveUtility.Instance.SetBool(DataConstants.KEY_MOVE_FEEDBACK_FLAG, m_isMovesDisabled);

            if (!_toggle)
            {
                LevelControllerRef.UIManager.GestureDispHandler.ClearAll();
            }
        }
    }

    /// <summary>
    /// Acts only when a BoxCollider is present. The collider is disabled while the object is
    /// briefly deactivated, and the button stays visible afterwards.
    /// </summary>
    private void DisableBtn(UIButton a_btn)
    {
        BoxCollider l_clld = a_btn.GetComponent<BoxCollider>();

        if (l_clld != null)
        {
            a_btn.gameObject.SetActive(false);
            l_clld.enabled = false;
            a_btn.gameObject.SetActive(true);
        }
    }

    #region Challenges
    /// <summary>
    /// Hides this popup after the challenge status is updated. OnChallengeClose shows it again when
    /// the challenge popup raises OnClosed, and the checked event fires last, only if subscribed.
    /// </summary>
    public void ShowChallenges()
    {
        m_challengePopup = (ChallengePopup)LevelControllerRef.UIManager.HUDController.PopupManagerRef.CreatePop("ChallengesPopup", ePopupType.BYUSER, true);

        m_challengePopup.OnClosed += OnChallengeClose;

        m_challengePopup.UpdateChallengeStatus();

        this.gameObject.SetActive(false);

        if (((InGameFightUIManager)PopUpManagerInstance.MyUIMgr).LvlController.P1Controller.MyControlScript.InGameEvtMgr.m_ChallengesChecked != null) { ((InGameFightUIManager)PopUpManagerInstance.MyUIMgr).LvlController.P1Controller.MyControlScript.InGameEvtMgr.m_ChallengesChecked(); }
    }
    #endregion

    /// <summary>
    /// Sets the object's active state and StartCallToAction to the same flag; Start passes false.
    /// </summary>
    public void EnabledCallToAction(bool flag)
    {
        m_callToAction.gameObject.SetActive(flag);
        m_callToAction.StartCallToAction = flag;
    }

    public void OnChallengeClose()
    {
        this.gameObject.SetActive(true);
    }
}
