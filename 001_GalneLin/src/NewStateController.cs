/*
 * Switches the lab New tab between four sub-screens: selection, zombie detail, zombie bio and
 * equipment detail. Their GameObjects sit in m_newScreens in the enum's order. ChangeState hides
 * the current screen, records the new state and tab, then sets up the target screen and starts its
 * transition animation. SetInitialState hides every screen and reopens the remembered state.
 * ChangeToPreviousState maps back navigation to the parent screen.
 */
using UnityEngine;
using GalneLin;

public class NewStateController : UIControllerBase
{
    public enum eNewTabtates
    {
        SelectionScreen,
        ZombieDetail,
        BioScreen,
        EquipmentDetail,
        /// <summary>
        /// Max marks that there is no current screen, so nothing is hidden for it.
        /// </summary>
        Max
    }

    [SerializeField] private GameObject[] m_newScreens;
    /// <summary>
    /// Defaults to SelectionScreen as the enum's first value, so the first SetInitialState opens
    /// the selection screen.
    /// </summary>
    eNewTabtates m_currentNewLabState;

    [SerializeField] LabManagerController m_labMgrController;
    [SerializeField] NewSelectionController m_labSelectionScreenController;
    [SerializeField] LabZombieStatsController m_labStatsScreenController;
    [SerializeField] ZombieDetailTransitionController m_zombieDetailTransition;
    [SerializeField] LabZombieBioController m_labBioController;
    [SerializeField] ZombieBioTransitionController m_zombieBioTransition;
    [SerializeField] LabEquipmentStatsScreenController m_labEquipDetailController;
    [SerializeField] EquipmentTransitionController m_equipmentTransition;

    /// <summary>
    /// The tab of the item last shown, which SetInitialState passes back to ChangeState.
    /// </summary>
    [SerializeField] eStoreTab m_tabOfSelectedObject;
    
    public LabManagerController LabMgrController { set { m_labMgrController = value; } }
    public eNewTabtates NewTabState { get { return m_currentNewLabState; } }

    public void ChangeState(eNewTabtates a_newState,eStoreTab a_tab)
    {
        if (m_currentNewLabState != eNewTabtates.Max)
        {
            m_newScreens[(int)m_currentNewLabState].SetActive(false);
        }
        m_currentNewLabState = a_newState;
        m_tabOfSelectedObject = a_tab;
        // Each case shows its screen by a fixed index from 0 to 3, which matches the enum order.
        switch (a_newState)
        {
            case eNewTabtates.SelectionScreen:
                {
                    m_newScreens[0].SetActive(true);
                    m_labSelectionScreenController.LabController = m_labMgrController;
                    m_labSelectionScreenController.SetScreen();
                    break;
                }

            case eNewTabtates.ZombieDetail:
                {
                    m_newScreens[1].SetActive(true);
                    m_labStatsScreenController.LabController = m_labMgrController;
                    m_labStatsScreenController.SetScreen();
                    // The detail animation is reset first, and it plays only after the screen is
                    // set up and shown.
                    m_zombieDetailTransition.InitialiseTransition();
                    m_newScreens[1].SetActive(true);
                    m_zombieDetailTransition.PlayTransitionAnimation();
                    break;
                }

            case eNewTabtates.BioScreen:
                {
                    m_newScreens[2].SetActive(true);
                    m_labBioController.LabController = m_labMgrController;
                    m_labBioController.SetScreen();
                    m_zombieBioTransition.InitialiseTransition();
                    break;
                }

            case eNewTabtates.EquipmentDetail:
                {
                    m_newScreens[3].SetActive(true);
                    m_labEquipDetailController.LabController = m_labMgrController;
                    // Only the equipment detail screen takes the tab as an argument.
                    m_labEquipDetailController.SetScreen(a_tab);
                    m_equipmentTransition.InitialiseTransition(m_labEquipDetailController);
                    break;
                }
        }
    }

    public void LeaveState()
    {
        // Max does nothing here; only the selection screen's GameObject is hidden, and the other
        // screens stay active.
        switch (m_currentNewLabState)
        {
            case eNewTabtates.SelectionScreen:
                {
                    m_labSelectionScreenController.LeaveScreen();
                    m_newScreens[0].SetActive(false);
                    break;
                }

            case eNewTabtates.ZombieDetail:
                {
                    m_labStatsScreenController.LeaveScreen(true);
                    break;
                }

            case eNewTabtates.BioScreen:
                {
                    m_labBioController.LeaveScreen();
                    break;
                }

            case eNewTabtates.EquipmentDetail:
                {
                    m_labEquipDetailController.LeaveScreen();
                    break;
                }
        }
    }

    public void Init()
    {
        // Hides all four screens without calling their LeaveScreen methods.
        m_newScreens[(int)eNewTabtates.SelectionScreen].SetActive(false);
        m_newScreens[(int)eNewTabtates.ZombieDetail].SetActive(false);
        m_newScreens[(int)eNewTabtates.BioScreen].SetActive(false);
        m_newScreens[(int)eNewTabtates.EquipmentDetail].SetActive(false);
    }

    public void SetInitialState()
    {
        Init();
        // Reopening the stored state sets up the screen as if it were newly chosen.
        ChangeState(m_currentNewLabState,m_tabOfSelectedObject);
    }

    public void OnBioSelected()
    {
        // Uses LeaveScreen(false), unlike the true that LeaveState passes, when moving from detail
        // to bio.
        m_labStatsScreenController.LeaveScreen(false);
        ChangeState(eNewTabtates.BioScreen, eStoreTab.Zombies);
    }

    public bool ChangeToPreviousState()
    {
        // Returns true when it handled the back step; the selection screen hides itself and
        // returns false, leaving further handling to the caller.
        switch(m_currentNewLabState)
        {
            case eNewTabtates.SelectionScreen:
                {
                    m_newScreens[0].SetActive(false);
                    break;
                }
            case eNewTabtates.ZombieDetail:
            case eNewTabtates.EquipmentDetail:
                {
                    // Both detail screens go back to selection under the New tab.
                    ChangeState(eNewTabtates.SelectionScreen, eStoreTab.New);
                    return true;
                }
            case eNewTabtates.BioScreen:
                {
                    // Bio goes back to zombie detail, which replays its transition.
                    ChangeState(eNewTabtates.ZombieDetail, eStoreTab.Zombies);
                    return true;
                }
        }
        return false;
    }
}
