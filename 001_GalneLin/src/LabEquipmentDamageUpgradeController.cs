/*
 * Drives the damage upgrade bar (protection, for armor) and the bottom purchase panel on the lab
 * equipment stats screen. LabEquipmentStatsScreenController calls SetPanel with the item's store
 * state, which picks the bar variant and, for owned items, opens the upgrade panel. The button
 * handlers then buy upgrades through LabManager with silver or gold, or skip a delivery timer.
 * While an upgrade is purchased but not yet delivered, Update polls the selected equipment each
 * frame to refresh the countdown and skip price, and rebuilds the panel once delivery lands.
 * SetBottomPanel shows one of four roots: buy buttons, fully upgraded, locked, or timer.
 */
using UnityEngine;
using System;

public class LabEquipmentDamageUpgradeController : MonoBehaviour {

	/// <summary>
	/// Bar widget that SetProgressBar fills and SetBarLabel names; it also formats the delivery
	/// countdown text that Update shows.
	/// </summary>
	[SerializeField] private LabEquipmentUpgradeStructure	 	m_damageBarStructure			= null;

	[SerializeField] private GameObject						 	m_upgradeRoot 					= null;

	/// <summary>
	/// Silver-priced buy button; SetUpgradeBtnPrices fills it with the upgrade's SilverCoins.
	/// </summary>
	[SerializeField] private UIBuyBtnHandler				 	m_buyBtnSoftDamageProtectionUpgrade		= null;
	/// <summary>
	/// Gold-priced buy button; SetUpgradeBtnPrices fills it with the upgrade's GoldCoins.
	/// </summary>
	[SerializeField] private UIBuyBtnHandler				 	m_buyBtnHardDamageProtectionUpgrade		= null;
	[SerializeField] private UIGrid						 	m_damageUpgradeEventGrid			= null;
	
	/// <summary>
	/// Shown only in the Timer panel state, holding the countdown message and the skip-timer
	/// button.
	/// </summary>
	[SerializeField] private GameObject						 	m_stopTimerRoot				    = null;
	[SerializeField] private GameObject						 	m_stopTimerMessage				= null;
	/// <summary>
	/// Skip-timer button, priced from DeliveryTimerCost when the panel opens and then from the
	/// manager's remaining cost on each Update tick.
	/// </summary>
	[SerializeField] private UIBuyBtnHandler				 	m_stopTimerBtn                    = null;
	
	/// <summary>
	/// Shown only in the Lock_Msg state; both lock labels below receive the required level.
	/// </summary>
	[SerializeField] private GameObject						 	m_lockUpgradeRoot				= null;
	[SerializeField] private UILabel						 	m_labUpgradeLockMsg				= null;
	[SerializeField] private UILabel						 	m_labLockMsgOnBtn				= null;
    [SerializeField]
    private GameObject m_BG = null;

    [SerializeField]
    private GameObject m_upgradeFullRoot = null;


    public TabController m_tabController;
    /// <summary>
    /// Optional callback, raised from OnClicked only while a weapon or armor tutorial flag is set.
    /// </summary>
    public Action WeaponDamage;
    /// <summary>
    /// Copied from the selected equipment in SetPanel and passed as the bar's third argument in
    /// every SetProgressBar call.
    /// </summary>
    private int									m_maxDamageUpgradeValue 		= 0;
	/// <summary>
	/// Set by SetTimer for a purchased but undelivered upgrade; Update does work only while it is
	/// true, and delivery or OnStopTimerClicked clears it.
	/// </summary>
	private bool								m_isTimerOn						= false;
	private LabManager							m_manager						= null;
	private LabEquipmentStatsScreenController 	m_statsScreenController			= null;
	/// <summary>
	/// The upgrade being timed; Update compares it with the equipment's CurrentUpgrade to detect
	/// delivery.
	/// </summary>
	private GalneLin.UpgradeBase			 	m_currentUpgrade				= null;	
	private eStoreItemState						m_storeState;			
	/// <summary>
	/// Chosen in SetProgressBarMaxValue from the menu config, depending on whether the screen shows
	/// armor.
	/// </summary>
	private int									m_progressBarMaxValue			= 0;
	/// <summary>
	/// Stats-screen callback run first when the bar is clicked; OnDestroy drops it.
	/// </summary>
	private MyDelegates.DelegateVoid			m_onUpgradeSelected				= null;
	
	void Start() {

    }

	void Update () {

        if (m_isTimerOn) {
			
            // Delivery counts as done once CurrentUpgrade becomes the timed upgrade, or when no
            // NextUpgrade is left. Until then the countdown text and the skip price are refreshed
            // each frame.
            if (m_currentUpgrade != m_manager.SelectedEquipment.CurrentUpgrade && m_manager.SelectedEquipment.NextUpgrade != null) {
				float timeRemainToDeliver		= m_manager.SelectedEquipment.NextUpgrade.GetDeliveryTimerRemaining();
				string timer					= m_damageBarStructure.UpdateAndGetTimer(m_manager.SelectedEquipment.NextUpgrade.DeliveryTimer, timeRemainToDeliver);
				
				GalneLin.CurrencyHolder currency = m_manager.GetRemainingCost(m_manager.SelectedEquipment.NextUpgrade);
                SetTimerPriceForUpgrade(currency);
				SetUpgradeTimeOnLabel(timer);

			} else {
				// Polling stops before the refresh, so this branch runs once per delivery.
				m_isTimerOn						= false;
				m_statsScreenController.UpdateEquipmentLevel();

				// If the damage bar is the selected one, it is rebuilt with the next-level preview
				// and the bottom panel. Otherwise only the plain clickable bar is redrawn.
				if(m_statsScreenController.CurrentUpgradeButton == LabEquipmentStatsScreenController.eEquipmentUpgrades.Damage)
                {
                    ResetScreenOnPurchase ();
                }
                else
                {
					SetPurchasedProgressBar ();
				}
			}
		}
	}

	/// <summary>
	/// Hides every bottom-panel root, so no purchase panel is left showing when the object is
	/// enabled again.
	/// </summary>
	void OnDisable() {
		DeActiveUpgradeEventPanel();
	}

	void OnDestroy() {
		m_onUpgradeSelected				= null;
	}

	/// <summary>
	/// Must run before the other public methods, because it fills the manager and controller
	/// references that they all dereference. The max values are set before the bar is drawn.
	/// </summary>
	public void SetPanel(eStoreItemState a_state, LabEquipmentStatsScreenController a_controller, MyDelegates.DelegateVoid a_onUpgradeSelected) {
		m_storeState					= a_state;
		m_statsScreenController			= a_controller;
		m_manager						= a_controller.LabController.LabManager;
		m_maxDamageUpgradeValue			= m_manager.SelectedEquipment.MaxUpgradeValue;
		m_onUpgradeSelected				= a_onUpgradeSelected;

		SetProgressBarMaxValue				();
		SetUpgradeScreenPurchasedNonPurchased();
	}

	/// <summary>
	/// Used on leaving the screen and when the battle-use bar is chosen: the bar goes back to the
	/// clickable, non-preview form and the bottom panel is hidden.
	/// </summary>
	public void ResetUpgradePanelOnLeaving() {
		SetPurchasedProgressBar					();
		DeActiveUpgradeEventPanel				();
	}

	/// <summary>
	/// Shows the bar with the next-level preview and picks the bottom panel for the upcoming
	/// upgrade.
	/// </summary>
	public void ResetScreenOnPurchase() {
		SetSelectedProgressBar					();
		SetUpgradeEventPanel					();
	}

	private void DeActiveUpgradeEventPanel() {
		m_BG.SetActive(false);
        m_upgradeRoot.SetActive			(false);
		m_lockUpgradeRoot.SetActive		(false);		
		m_stopTimerRoot.SetActive		(false);
        m_upgradeFullRoot.SetActive(false);
    }

	/// <summary>
	/// Owned or equipped items open with Damage preselected, unless the armor tutorial flag is set;
	/// then only the clickable bar is drawn. Non-purchased and locked items get a bar with no click
	/// handler. Other states leave the bar as it is.
	/// </summary>
	private void SetUpgradeScreenPurchasedNonPurchased() {

		switch(m_storeState) {
			case eStoreItemState.OwnedCompatible:
			case eStoreItemState.OwnedNonCompatible:
			case eStoreItemState.Equiped:
                if (!GalneLin.GameManager.Instance.ISZombieArmorFTUE)
                {
                    // Unity's Invoke finds ResetTab by its string name after 0.05 s, so renaming
                    // that method breaks the call without a compile error.
                    Invoke("ResetTab", 0.05f);
                    m_statsScreenController.CurrentUpgradeButton = LabEquipmentStatsScreenController.eEquipmentUpgrades.Damage;
                    SetSelectedProgressBar();
                    SetUpgradeEventPanel();
                }
                else
                {
                    SetPurchasedProgressBar();
                }
                
                
            break;
			
			case eStoreItemState.NonPurchased:
			case eStoreItemState.Locked:
				SetNonPurchasedProgressBar		();
			break;
		}
    }

    private void ResetTab()
    {
        m_tabController.ChangeTab(1);
    }

	/// <summary>
	/// Armor tabs use the armor bar maximum; every other tab uses the weapon damage maximum.
	/// </summary>
	private void SetProgressBarMaxValue() {
        if (m_statsScreenController.Type == eStoreTab.Armors)
        {
            m_progressBarMaxValue = GalneLin.GameManager.Instance.MenuConfigObj.MaxValueForArmorProgressBar;
        }
        else
        {
            m_progressBarMaxValue = GalneLin.GameManager.Instance.MenuConfigObj.MaxValueForWeaponDamageBar;
        }
        
	}

	/// <summary>
	/// No click callback and a next-level value of 0, so the bar only displays the current value.
	/// </summary>
	private void SetNonPurchasedProgressBar() {
		m_damageBarStructure.SetActive		= true;	
		m_damageBarStructure.SetProgressBar	(m_progressBarMaxValue, m_manager.SelectedEquipment.TotalValue, m_maxDamageUpgradeValue, 0, 0, null);
		SetProgressBarLabel					();
	}

	/// <summary>
	/// Clickable bar without the next-level preview. It also turns the timer back on if a purchase
	/// is still waiting for delivery.
	/// </summary>
	private void SetPurchasedProgressBar() {
        
        m_damageBarStructure.SetActive		= true;
		m_damageBarStructure.SetProgressBar	(m_progressBarMaxValue, m_manager.SelectedEquipment.TotalValue, m_maxDamageUpgradeValue, 0, 0, (a_obj) =>OnClicked(a_obj));

        SetProgressBarLabel					();
		SetTimer							(m_manager.SelectedEquipment.NextUpgrade);
	}	

	/// <summary>
	/// Same as the purchased bar, except that the fourth argument previews
	/// NextLevelEquipmentUpgradeValue.
	/// </summary>
	private void SetSelectedProgressBar() {
		m_damageBarStructure.SetActive						= true;	
		m_damageBarStructure.SetProgressBar					(m_progressBarMaxValue, 
													 			m_manager.SelectedEquipment.TotalValue, 
													 			m_maxDamageUpgradeValue,
													 			m_manager.NextLevelEquipmentUpgradeValue, 
													 			0, (a_obj) =>OnClicked(a_obj));
		
		SetTimer											(m_manager.SelectedEquipment.NextUpgrade);
		SetProgressBarLabel									();
		SetTimer											(m_manager.SelectedEquipment.NextUpgrade);
	}	

	private void SetProgressBarLabel() {
        if (m_statsScreenController.Type == eStoreTab.Armors)
        {
            m_damageBarStructure.SetBarLabel = I2.Loc.ScriptLocalization.Get("KEY_PROTECTION");
        }
        else
        {
            m_damageBarStructure.SetBarLabel = I2.Loc.ScriptLocalization.Get("KEY_DAMAGE");
        }
	}

	/// <summary>
	/// The localized text holds a {0} placeholder that receives the countdown string.
	/// </summary>
	private void SetUpgradeTimeOnLabel(string a_timer) {
		string Labeltext = I2.Loc.ScriptLocalization.Get("KEY_UPGRADE_IMPLEMENTED_IN"); 
        Labeltext = string.Format(Labeltext, a_timer);
		m_stopTimerMessage.GetComponent<UILabel>().text		= Labeltext;
	}

	/// <summary>
	/// Timing starts only for an upgrade that is purchased and not delivered. Any other input, null
	/// included, leaves the timer state as it is, so this never switches a running timer off.
	/// </summary>
	public void SetTimer(GalneLin.UpgradeBase a_upgrade) {
		if (a_upgrade != null && a_upgrade.IsPurchased && !a_upgrade.IsDelivered) {
			
			m_currentUpgrade					= a_upgrade;
			m_damageBarStructure.SetTimerBarActive = true;
			m_isTimerOn							= true;
		}
	}

	/// <summary>
	/// Chooses the panel from NextLevelEquipmentUpgrade. Null means fully upgraded; locked shows
	/// the level requirement; purchased but undelivered shows the skip button priced at
	/// DeliveryTimerCost; anything else shows the buy buttons priced at Cost.
	/// </summary>
	private void SetUpgradeEventPanel() {
		GalneLin.UpgradeBase upgrade				= m_manager.NextLevelEquipmentUpgrade;

		if (upgrade != null && !upgrade.IsLocked) {
			if (upgrade.IsPurchased && !upgrade.IsDelivered) {
                SetBottomPanel(UpdateStates.Timer);
                SetTimerPriceForUpgrade(upgrade.DeliveryTimerCost);
            } else {
                SetBottomPanel(UpdateStates.UpdatePossible);
                SetUpgradeBtnPrices(upgrade.Cost);
			}

		} else if(upgrade == null) {
           SetBottomPanel(UpdateStates.UpdateFull);
        }else {
            SetBottomPanel(UpdateStates.Lock_Msg);
		}

	}

	/// <summary>
	/// Bar click: the stats screen is notified first, which resets the battle-use bar and marks
	/// Damage selected, and then this bar is shown as selected.
	/// </summary>
	void OnClicked(GameObject a_obj) {

        if (m_onUpgradeSelected != null)
        {
            m_onUpgradeSelected();
        }
        SetSelectedProgressBar();
		SetUpgradeEventPanel();
        
        if (WeaponDamage != null)
        {
            if(GalneLin.GameManager.Instance.ISZombieWeaponFTUE || GalneLin.GameManager.Instance.ISZombieArmorFTUE)
            {
                WeaponDamage();
            }
        }   

      Debug.Log("Damage Clik");
    }
	
	/// <summary>
	/// Silver purchase. The panel and level label refresh only if the purchase succeeds and another
	/// upgrade still follows.
	/// </summary>
	public void OnUpgradeClicked() {
		if (m_manager.BuyEquipmentUpgrade(GalneLin.eCurrencyType.CURRENCY_SILVER_COINS)) {
			if (m_manager.SelectedEquipment.NextUpgrade != null) {
				ResetScreenOnPurchase				();
				m_statsScreenController.UpdateEquipmentLevel();
            }	

		}
	}

	/// <summary>
	/// Gold purchase; any successful purchase refreshes the panel and the level label.
	/// </summary>
	public void OnUpgradeNowClicked() {
		if (m_manager.BuyEquipmentUpgrade(GalneLin.eCurrencyType.CURRENCY_GOLD_COINS)) {
			ResetScreenOnPurchase					();
			m_statsScreenController.UpdateEquipmentLevel();
		}
	}

	/// <summary>
	/// The timer is cleared before delivery, so Update does not handle the same delivery a second
	/// time.
	/// </summary>
	public void OnStopTimerClicked() {
		m_isTimerOn							= false;
		m_manager.DeliverEquipmentUpgrade	();
		m_statsScreenController.UpdateEquipmentLevel();
		ResetScreenOnPurchase				();
	}

	/// <summary>
	/// Replaces, rather than adds to, the NGUI click handler; a null object is ignored.
	/// </summary>
	protected void AddEvent(GameObject a_object, UIEventListener.VoidDelegate methodName) {
		if (a_object != null) {
			UIEventListener.Get(a_object).onClick	= methodName;    
		}
	}
	
	protected void DeleteEvent(GameObject a_object) {
		if (a_object != null) {
			UIEventListener.Get(a_object).onClick = null;
		}
	}

	/// <summary>
	/// Both amounts are cast to int, so any fraction is dropped. The grid is then repositioned to
	/// lay the buttons out again after their prices change.
	/// </summary>
	private void SetUpgradeBtnPrices(GalneLin.CurrencyHolder a_currency) {
		m_buyBtnHardDamageProtectionUpgrade.SetPrice((int)a_currency.GoldCoins, GalneLin.eCurrencyType.CURRENCY_GOLD_COINS);
		m_buyBtnSoftDamageProtectionUpgrade.SetPrice((int)a_currency.SilverCoins, GalneLin.eCurrencyType.CURRENCY_SILVER_COINS);
		m_damageUpgradeEventGrid.Reposition();
	}

	private void SetTimerPriceForUpgrade(GalneLin.CurrencyHolder a_currency) {
		m_stopTimerBtn.SetPrice(a_currency);
	}

	/// <summary>
	/// Each known state turns on the background and exactly one of the upgrade, full, lock or timer
	/// roots. Any other value hides everything, as DeActiveUpgradeEventPanel does.
	/// </summary>
	private void SetBottomPanel(UpdateStates a_currentState) {

		switch(a_currentState) {
			case UpdateStates.UpdatePossible:
                m_BG.SetActive(true);
                m_upgradeRoot.SetActive			(true);
				m_lockUpgradeRoot.SetActive		(false);			
				m_stopTimerRoot.SetActive		(false);
                m_upgradeFullRoot.SetActive(false);
                break;

            case UpdateStates.UpdateFull:
                m_BG.SetActive(true);
                m_upgradeRoot.SetActive(false);
                m_lockUpgradeRoot.SetActive(false);
                m_stopTimerRoot.SetActive(false);
                m_upgradeFullRoot.SetActive(true);
                break;

            case UpdateStates.Lock_Msg:
                m_upgradeFullRoot.SetActive(false);
                m_BG.SetActive(true);
                m_upgradeRoot.SetActive			(false);
				m_stopTimerRoot.SetActive		(false);			
				m_lockUpgradeRoot.SetActive		(true);
                m_labLockMsgOnBtn.gameObject.SetActive(true);

                // Both labels show WranglerLevelReq: the message fills a {0} placeholder, and the
                // button reads the localized level key, a space, then the number. This state is
                // reached only when NextLevelEquipmentUpgrade is non-null.
                string Labelnametext = I2.Loc.ScriptLocalization.Get("KEY_UPGRADE_LOCK_MSG");
                Labelnametext = string.Format(Labelnametext, m_manager.NextLevelEquipmentUpgrade.WranglerLevelReq);
                m_labUpgradeLockMsg.GetComponent<UILabel>().text = Labelnametext;
				m_labLockMsgOnBtn.text			= I2.Loc.ScriptLocalization.Get("KEY_LVL") + " " + m_manager.NextLevelEquipmentUpgrade.WranglerLevelReq;
				
                break;

			case UpdateStates.Timer:
                m_BG.SetActive(true);
                m_upgradeRoot.SetActive			(false);
				m_lockUpgradeRoot.SetActive		(false);			
				m_stopTimerRoot.SetActive		(true);
                m_upgradeFullRoot.SetActive(false);
                break;
			default:
                m_BG.SetActive(false);
                m_upgradeRoot.SetActive			(false);
				m_lockUpgradeRoot.SetActive		(false);			
				m_stopTimerRoot.SetActive		(false);
                m_upgradeFullRoot.SetActive(false);
                break;
		}	
	}
}
