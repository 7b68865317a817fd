/*
 * Drives the battle-use (durability) part of the lab equipment stats screen. SetPanel must run
 * first: it stores the stats screen controller, the lab manager and an upgrade-selected callback.
 * It then shows or hides the slot progress meter according to the item's store state, and hooks
 * the equipment refill timer and the level-up popup. Clicking the meter reveals the bottom panel,
 * which shows a recharge offer, a level-lock message or a full notice. m_brainPowerSelected
 * records that the panel has been opened, so later refill and level-up events redraw the panel as
 * well as the meter. ResetUpgradePanelOnLeaving undoes the hooks and hides the panel.
 */
using UnityEngine;
using ZalreLia;
using ZalreLia.ADS;

public class LabEquipmentBattleUseUpgradeController : MonoBehaviour
{
    [SerializeField]private Color m_borderHightLightColor;
    [SerializeField]private Color m_borderNormalColor;
    [SerializeField] private BattleUseStructure m_upgradeBarStructure;
    [SerializeField] private GameObject m_energyEventRoot;
    [SerializeField] private UIBuyBtnHandler m_rechargeBtnEnergy;
    public UISprite m_durabilityIcon;
    [SerializeField]private GameObject m_lockUpgradeRoot;
    [SerializeField]private UILabel m_labUpgradeLockMsg;
    [SerializeField] private UILabel m_labLockMsgOnBtn;
    [SerializeField]private GameObject m_upgradeFull;
    [SerializeField]private GameObject m_bg;
    private LabManager m_manager;
    private LabManagerController m_uiCOntroller;
    private GalneLin.BattleUseBase m_currentUpgrade;
    private LabEquipmentStatsScreenController m_statsScreenController;
    private eStoreItemState m_equipStoreState;

    /// <summary>
    /// Supplied by SetPanel and invoked before each redraw in OnClicked; cleared on destroy so the
    /// caller is not called back afterwards.
    /// </summary>
    private MyDelegates.DelegateVoid m_onUpgradeSelected;
    /// <summary>
    /// True only after the meter has been clicked since the last SetPanel or reset; it decides
    /// whether refreshes also rebuild the bottom panel.
    /// </summary>
    private bool m_brainPowerSelected = false;

    /// <summary>
    /// Optional listener, raised at the end of OnClicked after the panel has been redrawn.
    /// </summary>
    public System.Action WeaponDurabilty ;
    void Start () 
	{

    }

    void OnDestroy()
    {
        m_onUpgradeSelected = null;
    }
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

    /// <summary>
    /// a_controller must have a LabController with a LabManager, because both are dereferenced here
    /// and every later method reads m_manager.
    /// </summary>
    public void SetPanel(eStoreItemState a_state, LabEquipmentStatsScreenController a_controller, MyDelegates.DelegateVoid a_onUpgradeSelected)
    {
        m_equipStoreState = a_state;
        m_statsScreenController = a_controller;
        m_uiCOntroller = a_controller.LabController;
        m_manager = a_controller.LabController.LabManager;
        m_onUpgradeSelected = a_onUpgradeSelected;        

        SetUpgradeScreenPurchasedNonPurchased();
        // Max matches no case in SetBottomPanel, so this call leaves the bottom panel objects as
        // they are.
        SetBottomPanel(UpdateStates.Max);        
        SetBattleUseRefillTimerCallBack();
        m_brainPowerSelected = false;
        // Replaces any earlier level-up handler; ResetUpgradePanelOnLeaving sets it back to null.
        m_uiCOntroller.MenuUIController.OnWranglerLvlUP = new MyDelegates.DelegateVoidSingleParam<RG.POPUP.PopUp>(OnWranglerLvlUP);
    }

    public void ResetUpgradePanelOnLeaving()
    {
        RemoveBattleUseRefillTimerCallBack();
        m_uiCOntroller.MenuUIController.OnWranglerLvlUP = null;
        DeActiveUpgradeEventPanel();
        m_brainPowerSelected = false;
    }

    public void ResetScreenOnSelection()
    {        
          SetPurchaseProgressBar();
          SetUpgradeEventPanel();
    }

    /// <summary>
    /// Owned and equipped items get the live slot meter; non-purchased and locked items have it
    /// hidden. Any other state changes nothing.
    /// </summary>
    private void SetUpgradeScreenPurchasedNonPurchased()
    {
        switch (m_equipStoreState)
        {
           case eStoreItemState.OwnedCompatible:
           case eStoreItemState.OwnedNonCompatible:
           case eStoreItemState.Equiped:
                {
                    SetPurchaseProgressBar();
                }
                break;
            case eStoreItemState.NonPurchased:
            case eStoreItemState.Locked:
                {
                    SetNonPurchasedProgressBar();
                }
                break;
        }
    }
    private void SetNonPurchasedProgressBar()
    {
        m_upgradeBarStructure.SetBattleUseVisibility = false;
    }
    private void SetPurchaseProgressBar()
    {
        m_upgradeBarStructure.SetBattleUseVisibility = true;
        // Passes unlocked and filled slot counts plus OnClicked, so a click on the meter opens the
        // bottom panel.
        m_upgradeBarStructure.SetBattleUseProgressMeter(m_manager.TotalUnlockBattleSlotsEquipment, m_manager.TotalFilledBattleSlotsEquipment, OnClicked);
        if (m_manager.SelectedTab == eStoreTab.Weapons)
        {
            // The weapon icon is used only on the Weapons tab; every other tab falls back to the
            // armor icon.
            m_durabilityIcon.spriteName = "icon_weapon_durability";   
        }
        else
        {
            m_durabilityIcon.spriteName = "icon_armor_durability";  
        }
        m_durabilityIcon.MakePixelPerfect();
    }

    /// <summary>
    /// The callback is attached only to purchased equipment, and the remove method uses the same
    /// test, so registration and removal stay paired.
    /// </summary>
    private void SetBattleUseRefillTimerCallBack()
    {
        if (m_manager.SelectedEquipment.IsPurchased)
        {
            m_manager.SelectedEquipment.RefillTimerCallback = BattleUseRefilledCallBack;
        }        
    }
    private void RemoveBattleUseRefillTimerCallBack()
    {
        if (m_manager.SelectedEquipment.IsPurchased)
        {
            m_manager.SelectedEquipment.RefillTimerCallback = null;
        }
    }

    /// <summary>
    /// Called by the equipment's refill timer. The key argument is ignored because the callback
    /// always refreshes the currently selected equipment.
    /// </summary>
    public void BattleUseRefilledCallBack(string a_equipKey)
    {
        if (m_brainPowerSelected)
        {
            ResetScreenOnSelection();
        }
        else
        {
            SetPurchaseProgressBar();
        }    
    }

    /// <summary>
    /// Any empty slot means a recharge is possible, priced at the current battle-use level's
    /// RefilTimerCost. With no empty slots, a null next level means fully upgraded; otherwise the
    /// next level's wrangler requirement is shown as the lock.
    /// </summary>
    private void SetUpgradeEventPanel()
    {
        GalneLin.BattleUseBase l_currentBattleUseEquipment = m_manager.CurrentBattleUseEquipment;
        if (m_manager.TotalEmptyBattleSlotsEquipment > 0)
        {
            SetBottomPanel(UpdateStates.UpdatePossible, false);
            SetBattleUseUpgradeBtnPrices(l_currentBattleUseEquipment.RefilTimerCost);
        }
        else
        {
            if (m_manager.NextLevelEquipmentBattleUse == null)
            {
                SetBottomPanel(UpdateStates.UpdateFull);                
            }
            else
            {
                SetBottomPanel(UpdateStates.Lock_Msg);   
            }
        }
    }

    private void OnClicked(GameObject a_obj)
    {
        if(m_onUpgradeSelected != null)
        {
            m_onUpgradeSelected();
        }        

        // The caller is notified first, then the meter and panel are rebuilt, and only then is the
        // flag set, so later refreshes keep the panel in sync.
        SetPurchaseProgressBar();
        SetUpgradeEventPanel();
        m_brainPowerSelected = true;
        if(WeaponDurabilty != null)
        {
            WeaponDurabilty();
        }
    }

    public void OnBattleUseRechargeClicked()
    {        
        // The equipment level on the stats screen is refreshed only when the manager reports a
        // successful recharge, but the panel is redrawn either way.
        if (m_manager.RechargeEquipmentBattleUse())
        {
            m_statsScreenController.UpdateEquipmentLevel();
        }
        ResetScreenOnSelection();
    }

    public enum UpdateStates
    {
        UpdatePossible = 0,
        Lock_Msg,
        UpdateFull,
        Max

    }
  

    private void SetBottomPanel(UpdateStates a_currentState, bool a_nextUpgradePossible = true)
    {
        switch (a_currentState)
        {
            case UpdateStates.UpdatePossible:
                if(m_bg != null)
                {
                    m_bg.SetActive(true);
                }                
                m_energyEventRoot.SetActive(true);
                m_lockUpgradeRoot.SetActive(false);
                m_upgradeFull.SetActive(false);
                break;
            // The localized text is used as a format string with the required level as argument 0;
            // for a requirement of 12, the button reads the localized level word, a space and
            // "12".
            case UpdateStates.Lock_Msg:
                if (m_bg != null)
                {
                    m_bg.SetActive(true);
                }
                m_energyEventRoot.SetActive(false);
                m_upgradeFull.SetActive(false);                
                m_lockUpgradeRoot.SetActive(true);
                string l_msg = I2.Loc.ScriptLocalization.Get("KEY_UPGRADE_LOCK_MSG");
                l_msg = string.Format(l_msg, m_manager.NextLevelEquipmentBattleUse.WranglerLevelReq);
                m_labUpgradeLockMsg.text = l_msg;
                m_labLockMsgOnBtn.text = I2.Loc.ScriptLocalization.Get("KEY_LVL") + " " + m_manager.NextLevelEquipmentBattleUse.WranglerLevelReq;
                break;
            case UpdateStates.UpdateFull:
                if (m_bg != null)
                {
                    m_bg.SetActive(true);
                }
                m_upgradeFull.SetActive(true);
                m_energyEventRoot.SetActive(false);                
                m_lockUpgradeRoot.SetActive(false);
                break;            
        }
    }

    /// <summary>
    /// Hides every bottom-panel object, including the optional background, which is null-checked
    /// throughout.
    /// </summary>
    private void DeActiveUpgradeEventPanel()
    {
        if (m_bg != null)
        {
            m_bg.SetActive(false);
        }
        m_energyEventRoot.SetActive(false);
        m_lockUpgradeRoot.SetActive(false);
        m_upgradeFull.SetActive(false);
    }

    private void SetBattleUseUpgradeBtnPrices(GalneLin.CurrencyHolder a_refillSlot)
    {
        m_rechargeBtnEnergy.SetPrice(a_refillSlot);
    }

    /// <summary>
    /// Waits for the level-up popup to close before refreshing, so the new level's slots and lock
    /// state are read after the popup finishes.
    /// </summary>
    private void OnWranglerLvlUP(RG.POPUP.PopUp a_popup)
    {
        a_popup.OnClosed += UpdateBattleUseOnLvlUpPopupClose;
    }

    private void UpdateBattleUseOnLvlUpPopupClose()
    {
        if (m_brainPowerSelected)
        {
            ResetScreenOnSelection();
        }
        else
        {
            SetPurchaseProgressBar();
        }   
    }  
}
