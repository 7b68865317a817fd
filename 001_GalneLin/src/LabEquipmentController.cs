/*
 * Switches the lab equipment view between a selection screen and a stats screen. Each state's
 * screen object sits at the array index equal to the enum value. ChangeState hides the current
 * screen, shows and initialises the new one, and notifies OnClickBackButton only during the weapon
 * or armor tutorials. ChangeToPreviousState handles back navigation, and LeaveState lets the
 * active screen clean up.
 */
using UnityEngine;

public class LabEquipmentController : GalneLin.UIControllerBase
{
    public enum eEquipmentStates
    {
        SelectionScreen = 0,
        StatsScreen,
        Max
    }
    [SerializeField]
    private GameObject[] m_EquipmentScreens;
    /// <summary>
    /// Defaults to SelectionScreen (0) until set through EquipState or ChangeState.
    /// </summary>
    eEquipmentStates m_currentEquipmentState;

    [SerializeField]
    LabManagerController m_labMgrController;
    [SerializeField]
    LabEquipmentselectionScreen m_labEquipmentSelectionScreenController;
    [SerializeField]
    LabEquipmentStatsScreenController m_labStatsScreenController;
    [SerializeField]
    EquipmentTransitionController m_statsTransitionController;

    public System.Action<LabEquipmentController.eEquipmentStates>  OnClickBackButton;

    public LabManagerController LabMgrController
    {
        set 
        {
            m_labMgrController = value;
        }
    }
    public eEquipmentStates EquipState
	{
		get 
		{	
				return m_currentEquipmentState;	
		}
		set 
		{	
			m_currentEquipmentState = value;	
		}
	}

    void Start()
    {
    }

    public void ChangeState(eEquipmentStates a_newState)
    {
        // Max has no screen, so the array is indexed only for real states.
        if (m_currentEquipmentState != eEquipmentStates.Max)
        {
            m_EquipmentScreens[(int)m_currentEquipmentState].SetActive(false);
        }
        m_currentEquipmentState = a_newState;
        switch (a_newState)
        {
            case eEquipmentStates.SelectionScreen:
                {
                        // During the armor tutorial on the Armors tab, the zombie config with key
                        // "stalker_1" is selected before the selection screen is built.
                        if (m_labMgrController.LabManager.SelectedTab == eStoreTab.Armors && GalneLin.GameManager.Instance.ISZombieArmorFTUE)
                        {
                            GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig = GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1");
                        }
                        m_EquipmentScreens[0].SetActive(true);
                        m_labEquipmentSelectionScreenController.SetSelectionTab(true);
                        m_labEquipmentSelectionScreenController.LabController = m_labMgrController;
                        m_labEquipmentSelectionScreenController.SetEquipmentScreen();                    
                }
                break;
            case eEquipmentStates.StatsScreen:
                {
                    m_EquipmentScreens[1].SetActive(true);
                    m_labStatsScreenController.LabController = m_labMgrController;
                    m_labStatsScreenController.SetScreen(m_labMgrController.LabManager.SelectedTab);
                    m_statsTransitionController.InitialiseTransition(m_labStatsScreenController);                    
                }
                break;
        }
        // The listener hears about state changes only while a weapon or armor tutorial flag is
        // set.
        if (OnClickBackButton != null)
        {
            if (GalneLin.GameManager.Instance.ISZombieWeaponFTUE || GalneLin.GameManager.Instance.ISZombieArmorFTUE)
            {
                OnClickBackButton(a_newState);
            }
        }
    }
    public void LeaveState()
    {
        switch (m_currentEquipmentState)
        {
            case eEquipmentStates.SelectionScreen:
                {
                    m_EquipmentScreens[0].SetActive(false);
                    m_labEquipmentSelectionScreenController.LeaveScreen();
                }
                break;
            // The stats screen is told to leave, but its GameObject is left active here.
            case eEquipmentStates.StatsScreen:
                {
                    m_labStatsScreenController.LeaveScreen();
                }
                break;
        }
    }



    /// <summary>
    /// Hides both screens, then re-enters the stored state so its screen is shown and rebuilt from
    /// scratch.
    /// </summary>
    public void SetInitialState()
    {
        Init();
        ChangeState(m_currentEquipmentState);                
    }
    public void Init()
    {
        m_EquipmentScreens[0].SetActive(false);
        m_EquipmentScreens[1].SetActive(false);
    }
    /// <summary>
    /// Returns true when the back press was handled by moving from stats to selection, and false on
    /// the selection screen so the caller can handle it.
    /// </summary>
    public bool ChangeToPreviousState()
    {
        switch (m_currentEquipmentState)
        {
            case eEquipmentStates.SelectionScreen:
                {

                }
                break;
            case eEquipmentStates.StatsScreen:
                {
                    ChangeState(eEquipmentStates.SelectionScreen);
                return true;
                }
        }
        return false;
    }
    
}
