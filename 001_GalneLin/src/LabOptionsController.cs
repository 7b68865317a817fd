/*
 * Drives the row of lab tab buttons: a click toggles the chosen tab on and the previous one off,
 * then tells the lab manager to change state. m_currentSelectedLab starts at Max, meaning nothing
 * is selected, and is used as an index into m_labButtons, so the button array's order must match
 * the eStoreTab values. SetOptionsScreen selects a tab without notifying the manager. It shows the
 * next button only when the parent state machine came from league selection.
 */
using UnityEngine;
using ZalreLia;
using GalneLin;

public class LabOptionsController : MonoBehaviour
{
    [SerializeField] private LabTabButton[] m_labButtons;
    [SerializeField] private GameObject m_nextBtn;
    [SerializeField] private UIGrid m_btnGrid;
    private eStoreTab m_currentSelectedLab = eStoreTab.Max;
    [SerializeField] private LabManagerController m_labMgrController;

	// Use this for initialization
	void Awake ()
    {
		// Every button starts untoggled, so the toggle states agree with m_currentSelectedLab
		// being Max.
		for (int i = 0; i < m_labButtons.Length; i++)
        {
            UIEventListener.Get(m_labButtons[i].gameObject).onClick = OnLabItemClick;
            if (m_labButtons[i].Toggled)
            {
                m_labButtons[i].Toggle();
            }
        }
	}
	
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnEnable()
    {
        m_btnGrid.Reposition();
    }

    void OnDestroy()
    {
        for (int i = 0; i < m_labButtons.Length; i++)
        {
            UIEventListener.Get(m_labButtons[i].gameObject).onClick = null;
        }
    }

    public void OnLabItemClick(GameObject a_obj)
    {
        LabTabButton tempBtn = a_obj.GetComponent<LabTabButton>();
        // Clicking the tab that is already selected does nothing, so no repeated state change is
        // sent.
        if (m_currentSelectedLab != tempBtn.StoreTab)
        {
            m_labButtons[(int)m_currentSelectedLab].Toggle();
            tempBtn.Toggle();
            m_currentSelectedLab = tempBtn.StoreTab;
            m_labMgrController.ChangeState(m_currentSelectedLab);
        }
    }

    public void SetOptionsScreen(eStoreTab a_tab)
    {
        SetStoresNextBtnVisibility();
        if (m_currentSelectedLab != eStoreTab.Max)
        {
            m_labButtons[(int)m_currentSelectedLab].Toggle();
        }
        m_currentSelectedLab = a_tab;
        if (!m_labButtons[(int)m_currentSelectedLab].Toggled)
        {
            m_labButtons[(int)m_currentSelectedLab].Toggle();
        }
    }

    private void SetStoresNextBtnVisibility()
    {
        if (m_labMgrController.ParentStateMachine.PreviousState == (uint)eMenuStates.LEAGUE_SELECTION)
        {
            m_nextBtn.SetActive(true);
        }
        else
        {
            m_nextBtn.SetActive(false);
        }
		m_btnGrid.Reposition();
    }
}
