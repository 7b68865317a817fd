/*
 * Drives the special-move (SP) part of a zombie's lab screen. SetSPPanel stores the stats
 * controller, lab manager and zombie, then either shows the three circular SP bars with a
 * clickable aggregate progress bar (owned zombie) or hides them (not owned). Clicking a circular
 * bar or the aggregate bar sets m_currentSP, highlights that bar, previews the next boost on the
 * progress bar and opens the upgrade, maxed or lock panel. A successful upgrade purchase refreshes
 * the panel, animates the rating gain and re-checks the lock state of later specials. m_currentSP
 * equal to Max means no special is selected.
 */
using I2.Loc;
using GalneLin;
using UnityEngine;


using eCurrencyType = GalneLin.eCurrencyType;

public class LabZombieSpecialHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject m_lockUpgradeRoot;
    [SerializeField]
    private UILabel m_labUpgradeLockMsg;
    [SerializeField]
    private UILabel m_labUnlockBtnMsg;
    [SerializeField]
    private GameObject m_upgradeFull;
    [SerializeField]
    private GameObject m_BG;
    [SerializeField]
    private GameObject m_spRoot;
    [SerializeField]
    private UILabel m_spName;
    [SerializeField]
    private UIBuyBtnHandler m_spUpgradeBtn;
    [SerializeField]
    private Color m_borderNormalColor;
    [SerializeField]
    private Color m_borderHighlightColor;
    [SerializeField]
    private Color m_bgNormalColor;
    [SerializeField]
    private Color m_bgHightLightColor;
    [SerializeField]
    private Color m_spFillNormalColor;
    [SerializeField]
    private Color m_spFillHightlightColor;
    [SerializeField]
    private Color m_spEmptyNormalColor;
    [SerializeField]
    private Color m_spEmptyHightlightColor;
    [SerializeField]
    private Color m_LockColor;
    [SerializeField]
    private Color m_unlockColor;
    [SerializeField]
    private Color m_textNormalColor;
    [SerializeField]
    private Color m_textHighlightColor;
    [SerializeField]
    private GameObject m_circularSPRoot;
    /// <summary>
    /// Indexed by eSpecialsID, in the same order as m_zombie.SpecialList, so index i of both arrays
    /// describes the same special.
    /// </summary>
    [SerializeField]
    private LabSpecialStructure[] m_specials;
    [SerializeField]
    private UpgradeBarStructure m_spUpgrade;
    /// <summary>
    /// Set by SetSpBarUpgradeEventState and read right after by ToggleSPEventPanel to choose which
    /// sub-panel to show.
    /// </summary>
    private UpdateStates m_currentUpgradeEventState;
    private eStoreItemState m_zombieStoreState;
    private Zombie m_zombie;
    private LabManager m_labManager;
    private LabZombieStatsController m_statsController;
    /// <summary>
    /// Max is the "nothing selected" value. Methods that index with it first check for Max or run
    /// only after a click has set it.
    /// </summary>
    private eSpecialsID m_currentSP = eSpecialsID.Max;

    public System.Action SpecialUpGrade;
    public System.Action SpecialClick;

    public enum eSpecialStates
    {
        locked,
        unlocked,
        highlighted
    }

    public enum eSpecialsID
    {
        Sp1,
        Sp2,
        Sp3,
        Max
    }

    /// <summary>
    /// Supplied by SetSPPanel and invoked after each SP click, so the stats controller can close
    /// the health and brain panels.
    /// </summary>
    private MyDelegates.DelegateVoid m_onUpgradeSelected;

    // Use this for initialization
    void Start()
    {
        // Relies on SetSPPanel having already set m_zombie, since the loop reads
        // m_zombie.SpecialList.
        SetAllCircularSpBars();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDisable()
    {
        DeActiveUpgradeEventPanel();
    }

    void OnDestroy()
    {
        // Clears the click handler that RegisterEventForSP put on the upgrade button.
        DeleteEvent(m_spUpgradeBtn.gameObject);
    }

    /// <summary>
    /// Hides every sub-panel and drops the highlight on the selected bar by recomputing its locked
    /// or unlocked state. m_currentSP itself is kept.
    /// </summary>
    public void ResetUpgradePanelOnLeaving()
    {
        DeActiveUpgradeEventPanel();
        if (m_currentSP != eSpecialsID.Max)
        {
            SpecialMove spMove = m_zombie.SpecialList[(int)m_currentSP];
            SetCircularSpBarState(spMove, m_specials[(int)m_currentSP]);
            SetColorTheme(m_specials[(int)m_currentSP]);            
        }
    }

    void DeActiveUpgradeEventPanel()
    {
        m_BG.SetActive(false);
        m_lockUpgradeRoot.SetActive(false);
        m_spRoot.SetActive(false);
        m_upgradeFull.SetActive(false);
    }

    /// <summary>
    /// Both boost getters assume m_currentSP is a real index and that the special has a
    /// CurrentUpgrade.
    /// </summary>
    private float GetNextUpgradeValue()
    {
        return m_zombie.SpecialList[(int)m_currentSP].GetNextUpgradeBoost();
    }

    private float GetCurrentUpgradeValue()
    {
        return m_zombie.SpecialList[(int)m_currentSP].CurrentUpgrade.Boost;
    }

    /// <summary>
    /// For each special, sets the bar's locked or unlocked state and colours and registers
    /// OnSPClick. When the special has a current upgrade, it also fills the bar up to that upgrade
    /// index.
    /// </summary>
    void SetAllCircularSpBars()
    {
        for (int i = 0; i < m_zombie.SpecialList.Count; i++)
        {
            SpecialMove spMove = m_zombie.SpecialList[i];
            SetCircularSpBarState(spMove, m_specials[i]);
            SetColorTheme(m_specials[i]);
            m_specials[i].RegisterDelegate(OnSPClick);
            if (spMove.CurrentUpgrade != null)
            {
                m_specials[i].SetSpBar(spMove.CurrentUpgrade.Index, spMove.DefaultSpIndex);
            }
        }
    }

    void SetSelectedCircularBar()
    {
        SpecialMove spMove = m_zombie.SpecialList[(int)m_currentSP];
        m_specials[(int)m_currentSP].SpState = eSpecialStates.highlighted;
        m_specials[(int)m_currentSP].SetSpBar(spMove.CurrentUpgrade.Index, spMove.DefaultSpIndex);
    }

    /// <summary>
    /// Re-evaluates lock state only from index a_id upward. After upgrading Sp1 the caller passes
    /// 1, so Sp2 and Sp3 are rechecked against the zombie's new level.
    /// </summary>
    void SetSpUnlockStatesOnZombieLevelChange(int a_id)
    {
        for (int counter = a_id; counter < m_specials.Length; counter++)
        {
            SetCircularSpBarState(m_zombie.SpecialList[counter], m_specials[counter]);
            SetColorTheme(m_specials[counter]);            
        }       
    }

    void HighLightProgBar(LabSpecialStructure a_spStructure)
    {
        a_spStructure.SetHighlightButton();
    }

    void NormalisedProgressBar(LabSpecialStructure a_spStructure)
    {
        a_spStructure.SetButtonState(true);
    }

    void LockProgBar(LabSpecialStructure a_spStructure)
    {
        a_spStructure.SetButtonState(false);
    }

    /// <summary>
    /// Maps the stored SpState onto the bar's look: unlocked gives an active button, locked an
    /// inactive one, and highlighted the highlight style.
    /// </summary>
    void SetColorTheme(LabSpecialStructure a_special)
    {
        switch (a_special.SpState)
        {
            case eSpecialStates.unlocked:
                NormalisedProgressBar(a_special);
                break;
            case eSpecialStates.locked:
                LockProgBar(a_special);
                break;
            case eSpecialStates.highlighted:
                HighLightProgBar(a_special);
                break;
        }
    }

    /// <summary>
    /// Overwrites any highlighted state, which is how a previously selected bar loses its
    /// highlight.
    /// </summary>
    void SetCircularSpBarState(SpecialMove a_spMove, LabSpecialStructure a_specialStructure)
    {
        if (a_spMove.IsLocked == true)
        {
            a_specialStructure.SpState = eSpecialStates.locked;
        }
        else
        {
            a_specialStructure.SpState = eSpecialStates.unlocked;            
        }
    }

    /// <summary>
    /// A null move leaves m_currentUpgradeEventState unchanged. For an unlocked move, the state
    /// becomes UpdatePossible if a next upgrade exists after the current key, otherwise UpdateFull.
    /// A locked move gives Lock_Msg.
    /// </summary>
    void SetSpBarUpgradeEventState(SpecialMove a_sPMove)
    {
        if (a_sPMove != null)
        {
            if (a_sPMove.IsLocked == false)
            {
                SpecialMoveUpgrade nextSpUpgrade = a_sPMove.GetNextUpgrade(a_sPMove.CurrentUpgrade.Key);

                if (nextSpUpgrade != null)
                {
                    m_currentUpgradeEventState = UpdateStates.UpdatePossible;
                }
                else
                {
                    m_currentUpgradeEventState = UpdateStates.UpdateFull;                    
                }
            }
            else
            {
                m_currentUpgradeEventState = UpdateStates.Lock_Msg;                
            }
        }
    }

    void SetSPScreenPurchasedNonPurchased()
    {
        // States not listed, such as Max, change nothing.
        switch (m_zombieStoreState)
        {
            case eStoreItemState.Equiped:
            case eStoreItemState.OwnedNonCompatible:
            case eStoreItemState.OwnedCompatible:
                SetUnSelectedNormalProgBar();
                m_circularSPRoot.SetActive(true);
                SetAllCircularSpBars();
                break;

            case eStoreItemState.NonPurchased:
            case eStoreItemState.Locked:
                // Non-owned zombies get the aggregate bar with a null click handler, so it cannot
                // open an upgrade.
                SetNonPurchasedProgressBar();
                m_circularSPRoot.SetActive(false);               
                break;
        }
    }

    /// <summary>
    /// The order matters: m_zombie must be assigned before SetSPScreenPurchasedNonPurchased reads
    /// the special list.
    /// </summary>
    public void SetSPPanel(LabZombieStatsController a_statsController, eStoreItemState a_state, MyDelegates.DelegateVoid a_onSelected)
    {
        m_statsController = a_statsController;
        m_labManager = m_statsController.LabController.LabManager;
        m_zombie = m_labManager.SelectedZombieConfigOnScreen.MyZombie;
        m_zombieStoreState = a_state;
        SetSPScreenPurchasedNonPurchased();
        m_onUpgradeSelected = a_onSelected;
    }

    /// <summary>
    /// The progress bar preview is drawn before the event panel is toggled.
    /// </summary>
    void UpdateSPPanel()
    {
        SetHightLightedOnSPPanel(true);
        SetSelectedCircularBar();
        ToggleSPEventPanel();
    }

    /// <summary>
    /// Both branches redraw the selected bar's colours. Only the aggregate progress bar differs:
    /// with a next-upgrade preview, or without one.
    /// </summary>
    void SetHightLightedOnSPPanel(bool a_isSelected)
    {
        if (a_isSelected == true)
        {
            SetSelectedNormalPrgBar();
            SetColorTheme(m_specials[(int)m_currentSP]);            
        }
        else
        {
            SetUnSelectedNormalProgBar();
            SetColorTheme(m_specials[(int)m_currentSP]);
        }
    }

    LabSpecialStructure GetSP(eSpecialsID a_spId)
    {
        return m_specials[(int)a_spId];        
    }

    void ToggleSPEventPanel()
    {
        SpecialMove spMove = m_zombie.SpecialList[(int)m_currentSP];

        SetSpBarUpgradeEventState(spMove);

        // The enum name is shown in upper case, for example Sp2 becomes "SP2".
        m_spName.text = m_currentSP.ToString().ToUpper();


        switch (m_currentUpgradeEventState)
        {
            case UpdateStates.UpdatePossible:
                m_BG.SetActive(true);
                m_spRoot.SetActive(true);
                m_lockUpgradeRoot.SetActive(false);
                m_upgradeFull.SetActive(false);
                // AddEvent assigns rather than adds, so reopening the panel keeps a single upgrade
                // handler on the button.
                RegisterEventForSP(UpgradeCurrentSP);
                SetCostForSPUpgrade(spMove.GetNextUpgrade(spMove.CurrentUpgrade.Key).Cost);   
                break;
            case UpdateStates.UpdateFull:
                m_BG.SetActive(true);
                m_spRoot.SetActive(false);
                m_lockUpgradeRoot.SetActive(false);
                m_upgradeFull.SetActive(true);       
                break;
            case UpdateStates.Lock_Msg:
                m_BG.SetActive(true);
                m_spRoot.SetActive(false);
                m_upgradeFull.SetActive(false);
                m_lockUpgradeRoot.SetActive(true);
                string unlockMsg = ScriptLocalization.Get("KEY_SP_UNLOCK_MSG");
                // The localized template receives the required zombie level as its {0} argument.
                // The button label reads the "KEY_LVL" text followed by the same level.
                m_labUpgradeLockMsg.text = string.Format(unlockMsg, spMove.ReqZombieLevel);
                m_labUnlockBtnMsg.text = ScriptLocalization.Get("KEY_LVL") + " " + spMove.ReqZombieLevel;
                break;
        }
    }    

    /// <summary>
    /// First restores the old selection's normal look, then highlights the new one before
    /// UpdateSPPanel redraws using the updated m_currentSP.
    /// </summary>
    void ToggleSPBar(eSpecialsID a_spId)
    {
        if (m_currentSP != eSpecialsID.Max)
        {
            SpecialMove spMove = m_zombie.SpecialList[(int)m_currentSP];
            SetCircularSpBarState(spMove, m_specials[(int)m_currentSP]);
            SetColorTheme(m_specials[(int)m_currentSP]);
        }

        m_specials[(int)a_spId].SpState = eSpecialStates.highlighted;

        m_currentSP = a_spId;
        UpdateSPPanel();
    }

    void OnSPClick(eSpecialsID a_spId)
    {
        ToggleSPBar(a_spId);

        if (m_onUpgradeSelected != null)
            m_onUpgradeSelected();
    }

    /// <summary>
    /// Called by the upgrade button, which is only registered in the UpdatePossible case, so a next
    /// upgrade is expected to exist here.
    /// </summary>
    void UpgradeCurrentSP(GameObject a_obj)
    {
        eCurrencyType type;
        SpecialMove sPMove = m_zombie.SpecialList[(int)m_currentSP];
        SpecialMoveUpgrade nextSpUpgrade = sPMove.GetNextUpgrade(sPMove.CurrentUpgrade.Key);
        // The gold-coin cost is truncated to int. Any value other than -9 or -8 charges gold;
        // those two values charge silver.
        if ((int)nextSpUpgrade.Cost.GoldCoins != -9 && (int)nextSpUpgrade.Cost.GoldCoins != -8)
        {
            type = eCurrencyType.CURRENCY_GOLD_COINS;
        }
        else
        {
            type = eCurrencyType.CURRENCY_SILVER_COINS;
        }

        CurrencyHolder currency = GameManager.Instance.PlayerProfile.Currency;
        if (currency.ExecutePurchase(type, nextSpUpgrade.Cost) == true)
        {
            sPMove.UpgradeLevel();
            UpdateSPPanel();
            // The rating gain is the difference in cumulative ZombieLevelGained. For example, 12
            // now and 8 for the previous upgrade animates +4. With no previous upgrade the full 12
            // is used, and a gain of 0 plays no animation.
            int ratingAmount = sPMove.CurrentUpgrade.ZombieLevelGained;
            SpecialMoveUpgrade prevSpMove = sPMove.GetPreviousUpgrade(sPMove.CurrentUpgrade.Key);
            if (prevSpMove != null)
                ratingAmount -= prevSpMove.ZombieLevelGained;
            m_statsController.StartRatingAnim(ratingAmount);
            m_statsController.LabController.UpdateTint();
            // Checks only the specials after the upgraded one, because the level gained may unlock
            // them.
            SetSpUnlockStatesOnZombieLevelChange((int)m_currentSP + 1);
            m_statsController.LabController.UpdateTopBar();

            AnalyticsEventHandler.UpgradeZombie(nextSpUpgrade, GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig, type, nextSpUpgrade.Cost);
        }
        else
        {
            m_labManager.CreateInsufficientCoinsPopup(type);
        }

        // Both the FTUE notification here and the one in OnSpBarClick fire only while the upgrade
        // FTUE flag is set, whether or not the purchase succeeded.
        if(SpecialUpGrade != null)
        {
            if(GameManager.Instance.ISZombieUpGradeFTUE == true)
            {
                SpecialUpGrade();
            }
        }
    }

    void SetUnSelectedNormalProgBar()
    {
        // With no selection, the bar shows the summed current SP value against the summed maximum,
        // with a zero preview.
        m_spUpgrade.SetProgressBar(GameManager.Instance.MenuConfigObj.MaxSPProgressBarValue,
                m_zombie.GetCurrentValueForAllSP(),
                m_zombie.GetMaxValueForAllSpecials(),
                0.0f, 0.0f, OnSpBarClick);
    }

    void SetSelectedNormalPrgBar()
    {
        float currentUpgrade = GetCurrentUpgradeValue();
        float nextUpgradeValue = GetNextUpgradeValue();
        float currentValue = m_zombie.GetCurrentValueForAllSP();

        // Converts the selected special's boost increase into a position on the combined bar. For
        // example, current boost 10, next boost 15 and combined value 40 give a preview of 45.
        nextUpgradeValue = (nextUpgradeValue - currentUpgrade) + currentValue;

        m_spUpgrade.SetProgressBar(GameManager.Instance.MenuConfigObj.MaxSPProgressBarValue,
            currentValue,
            m_zombie.GetMaxValueForAllSpecials(),
            nextUpgradeValue,
            0.0f, OnSpBarClick);        
    }

    void SetNonPurchasedProgressBar()
    {
        m_spUpgrade.SetProgressBar(GameManager.Instance.MenuConfigObj.MaxSPProgressBarValue,
               m_zombie.GetCurrentValueForAllSP(),
               m_zombie.GetMaxValueForAllSpecials(),
               0.0f, 0.0f, null);
    }

    /// <summary>
    /// Clicking the aggregate bar always selects Sp1.
    /// </summary>
    void OnSpBarClick(GameObject a_obj = null)
    {
        OnSPClick(eSpecialsID.Sp1);
        if (SpecialClick != null)
        {
            if (GameManager.Instance.ISZombieUpGradeFTUE == true)
            {
                SpecialClick();
            }
        }
    }

    void ResetSpBarOnUpgrdaeChange()
    {
        if (m_currentSP != eSpecialsID.Max)
        {
            SetHightLightedOnSPPanel(false);
        }
    }

    #region EventHandling

    /// <summary>
    /// Both helpers ignore a null object. AddEvent replaces any previous onClick handler instead of
    /// chaining it.
    /// </summary>
    protected void AddEvent(GameObject a_object, UIEventListener.VoidDelegate methodName)
    {
        if (a_object != null)
        {
            UIEventListener.Get(a_object).onClick = methodName;
        }
    }

    protected void DeleteEvent(GameObject a_object)
    {
        if (a_object != null)
        {
            UIEventListener.Get(a_object).onClick = null;
        }
    }

    #endregion

    #region SPPanelRegion

    void RegisterEventForSP(UIEventListener.VoidDelegate a_spUpgrade)
    {
        AddEvent(m_spUpgradeBtn.gameObject, a_spUpgrade);
    }

    void SetCostForSPUpgrade(CurrencyHolder a_currency)
    {
        m_spUpgradeBtn.SetPrice(a_currency);
    }

    #endregion
}
