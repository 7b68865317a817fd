/*
 * Runs the lab screen for the selected equipment item: its 3D preview, name and level labels,
 * class icon, buy and equip buttons, and two upgrade bars. SetScreen works out the item's store
 * state from LabManager and passes it to the toggle buttons and to the damage and battle-use
 * controllers. Those controllers call back into OnUpgradeSelected or OnBattleSlotsSelected, so
 * that selecting one bar resets the other. For armor, the preview puts the item on its zombie's
 * config and keeps the previous armor in m_prevEquipment; LeaveScreen and RefreshCompleteScreen
 * write it back.
 */
using UnityEngine;
using GalneLin;

public class LabEquipmentStatsScreenController : MonoBehaviour {

	/// <summary>
	/// Which upgrade bar is selected; Max means none.
	/// </summary>
	public enum eEquipmentUpgrades {
		Durability,
		Damage,
		
		Max
	}
	[SerializeField] protected GameObject						m_itemNameLabGO											= null;
	[SerializeField] protected GameObject						m_itemInfoLabGO											= null;
	[SerializeField] private GameObject 						m_classRoot 											= null;
	[SerializeField] private UISprite 							m_classIcon 											= null;
	[SerializeField] private GameObject							m_3dRoot												= null;
	[SerializeField] private Player3DController					m_playerController										= null;
	[SerializeField] private EquipmentScreenToggleController	m_taggleScreenController								= null;
	[SerializeField] private LabEquipmentDamageUpgradeController 	m_damageController									= null;
	[SerializeField] private LabEquipmentBattleUseUpgradeController m_battleUseController								= null;
	[SerializeField] private GameObject 						m_commonRoot 											=null;


	protected LabManagerController								m_labMgrController										= null;
	/// <summary>
	/// Armor to restore on the zombie config. It is noted when the preview starts, replaced on
	/// equip or on a buy that also equips, and cleared on unequip.
	/// </summary>
	private Equipment															m_prevEquipment			= null;
	/// <summary>
	/// Weapons always count as equipped. For armor it is true when the player's equipped zombie
	/// already wears this armor, or after OnEquipClicked.
	/// </summary>
	private bool																			m_isEquipped			= false;
	
	private eStoreTab															m_equipmentType;
	/// <summary>
	/// Stays Max until SetEquipmentState runs.
	/// </summary>
	private eStoreItemState														m_currentState									= eStoreItemState.Max;
	
	private eEquipmentUpgrades													m_currentUpgrade								= eEquipmentUpgrades.Max;

	public System.Action NonPurchaseClick;


	public eEquipmentUpgrades CurrentUpgradeButton {
		get { return m_currentUpgrade; }
		set { m_currentUpgrade = value; }
	}

	public LabManagerController LabController {
		get { return m_labMgrController; }
		set { m_labMgrController = value; }
	}

	public eStoreTab Type {
		get { return m_equipmentType; }
	}

	#region monobehaviour_callbacks


	void OnDestroy() {

	}
	#endregion monobehaviour_callbacks

	/// <summary>
	/// Unloads the preview, clears the bar selection and returns both upgrade controllers to the
	/// unselected bar with the bottom panel hidden.
	/// </summary>
	public void LeaveScreen() {
		m_playerController.UnloadAll			();

		m_3dRoot.SetActive						(false);
		
		// Reverts the preview armor that Set3DWeapon put on the zombie config. If the armor was
		// not equipped, the armor noted at entry is put back. Otherwise the armor noted at entry
		// or on equip is put back.
		if (m_equipmentType == eStoreTab.Armors) {
			AbstractZombieConfig zConfig	= m_labMgrController.LabManager.GetZombieConfig(m_labMgrController.LabManager.SelectedEquipment.ZombieKey);

			if (!m_isEquipped) {
				zConfig.MyArmor	= m_prevEquipment;
			} else {
				zConfig.MyArmor	= m_prevEquipment;
			}
		}

		m_playerController.SetVisible			= false;
		m_currentUpgrade						= eEquipmentUpgrades.Max;
		m_battleUseController.ResetUpgradePanelOnLeaving	();		
		m_damageController.ResetUpgradePanelOnLeaving		();
	}

	/// <summary>
	/// Locked wins over purchase state. A purchased item is Equiped only when it matches the
	/// equipped item for this tab and m_isEquipped is true. Otherwise compatibility with the
	/// equipped zombie picks the state; for example, a bought armor that is compatible but not worn
	/// becomes OwnedCompatible.
	/// </summary>
	private void SetEquipmentState() {

        

        if (m_labMgrController.LabManager.SelectedEquipment.IsLocked) {
			m_currentState									= eStoreItemState.Locked;

		} else if (m_labMgrController.LabManager.SelectedEquipment.IsPurchased) {
			if (m_labMgrController.LabManager.GetEquippedZombiesSelectedEquippment	(m_equipmentType) == m_labMgrController.LabManager.SelectedEquipment.Key 
					&& m_isEquipped) 
            {
				m_currentState								= eStoreItemState.Equiped;
			}else if (m_labMgrController.LabManager.IsSelectedEquipmentCompatibilityWithEquippedZombie(m_labMgrController.LabManager.SelectedEquipment.Key, m_equipmentType)) 
            {
				m_currentState								= eStoreItemState.OwnedCompatible;
            }else
            {
				m_currentState								= eStoreItemState.OwnedNonCompatible;
			}
			
		} else if (!m_labMgrController.LabManager.SelectedEquipment.IsPurchased) {
			m_currentState									= eStoreItemState.NonPurchased;
		}

	}

	/// <summary>
	/// Order matters: Set3DWeapon sets m_isEquipped, which SetEquipmentState reads, and the state
	/// must exist before the buttons and upgrade panels are set up. RefreshCompleteScreen calls
	/// this again to rebuild everything.
	/// </summary>
	public void SetScreen(eStoreTab a_equipmentType) {
        m_commonRoot.SetActive(false);
        m_equipmentType									= a_equipmentType;
		Set3DWeapon										();
		SetEquipmentState								();
		SetNameInfoLabel								();
		SetClassIcon									();

		m_taggleScreenController.SetButton				(m_currentState, m_labMgrController.LabManager.SelectedEquipment);
		m_taggleScreenController.SetButtonPricesText	(m_currentState, m_labMgrController.LabManager.SelectedEquipment);

		m_taggleScreenController.RegisterEvent			(m_currentState, 
																OnSoftBuyClicked,
																OnHardBuyClicked,
																OnEquipClicked,
																OnUnEquipClicked
															);
		m_damageController.SetPanel						(m_currentState, this, OnUpgradeSelected);
		m_battleUseController.SetPanel					(m_currentState, this, OnBattleSlotsSelected);
	}

	/// <summary>
	/// Weapons are loaded straight onto the player; armor is previewed by putting it on its
	/// zombie's config and loading that zombie.
	/// </summary>
	private void Set3DWeapon() {
         GalneLin.eZombieType a_zombieType				= m_labMgrController.LabManager.SelectedEquipment.ZombieType;

         if (m_equipmentType == eStoreTab.Weapons) {
			m_isEquipped								= true;
			m_playerController.LoadWeapon				(m_labMgrController.LabManager.SelectedEquipment);

		} else {
			Equipment armor								= m_labMgrController.LabManager.SelectedEquipment;
			
			if (m_labMgrController.LabManager.PlayerEquippedZombieConfig != null 
					&& m_labMgrController.LabManager.PlayerEquippedZombieConfig.MyArmor == armor) {
				m_isEquipped							= true;
			} else {
				m_isEquipped							= false;
			}
			
			AbstractZombieConfig config					= m_labMgrController.LabManager.GetZombieConfig(armor.ZombieKey);
			// Notes the armor the zombie wore so that leaving or refreshing can put it back.
			m_prevEquipment								= config.MyArmor;
			config.MyArmor								= armor;

			m_playerController.LoadZombie				(config, pelroTixCharLocation.Store);
			m_playerController.SetVisible				= true;
		}

		if (m_playerController.Weapon != null) {
			m_playerController.Weapon.SetActive			(true);
		}

		m_3dRoot.SetActive 								(true);
	}

	private void SetLabel(GameObject a_labelGO, string a_text) {
		a_labelGO.GetComponent<UILabel>().text	= a_text;
		a_labelGO.SetActive						(true);
	}

	private void SetNameInfoLabel() {
		SetLabel(m_itemNameLabGO, I2.Loc.ScriptLocalization.Get(m_labMgrController.LabManager.SelectedEquipment.Name).ToUpper());
		// LevelIndex is zero-based, so index 0 shows level 1.
		SetLabel(m_itemInfoLabGO, I2.Loc.ScriptLocalization.Get("KEY_LVL").ToUpper() + " " + (m_labMgrController.LabManager.SelectedEquipment.CurrentUpgrade.LevelIndex + 1));
	}

	/// <summary>
	/// The upgrade controller calls this after purchases and deliveries to redraw only the level
	/// label.
	/// </summary>
	public void UpdateEquipmentLevel() {
		SetLabel(m_itemInfoLabGO, I2.Loc.ScriptLocalization.Get("KEY_LVL").ToUpper() + " " + (m_labMgrController.LabManager.SelectedEquipment.CurrentUpgrade.LevelIndex + 1));
	}

	private void SetClassIcon() {
		if (m_equipmentType == eStoreTab.Weapons) {
			m_classRoot.SetActive		(true);
			// The zombie type's enum value is used as the index into the sprite-name array.
			m_classIcon.spriteName		= StringIdentifier.SPRITE_CLASS_ICON[(int)m_labMgrController.LabManager.SelectedEquipment.ZombieType];
		} else {
			m_classRoot.SetActive		(false);
		}
	}

	/// <summary>
	/// Compatible items are bought at once. Otherwise a warning popup is created, and SoftBuy runs
	/// only through its CallBackOnBuy.
	/// </summary>
	protected void OnSoftBuyClicked(GameObject a_clickedObject) {
        if (m_labMgrController.LabManager.IsSelectedEquipmentCompatibilityWithEquippedZombie(m_labMgrController.LabManager.SelectedEquipment.Key, m_equipmentType)) 
		{
			SoftBuy();
		} else
		{
			NonCompatibleEquipmentBuyAlert tmpPopup = (NonCompatibleEquipmentBuyAlert)m_labMgrController.PopUpManager.CreatePop("NonCompatibleEquipmentBuyAlert", ePopupType.BYGAME, true);
			tmpPopup.SetPopup(this);
			tmpPopup.CallBackOnBuy			= SoftBuy;
		}
	}

	protected void OnHardBuyClicked(GameObject a_clickedObject) {
        if (m_labMgrController.LabManager.IsSelectedEquipmentCompatibilityWithEquippedZombie(m_labMgrController.LabManager.SelectedEquipment.Key, m_equipmentType))
		{
			HardBuy();
		} else
		{
			NonCompatibleEquipmentBuyAlert tmpPopup = (NonCompatibleEquipmentBuyAlert)m_labMgrController.PopUpManager.CreatePop("NonCompatibleEquipmentBuyAlert", ePopupType.BYGAME, true);
			tmpPopup.SetPopup(this);
			tmpPopup.CallBackOnBuy			= HardBuy;
		}
	}

	/// <summary>
	/// After a successful silver purchase, a compatible item is equipped at once and becomes the
	/// armor to restore; the whole screen is then rebuilt.
	/// </summary>
	private void SoftBuy () {
		if (m_labMgrController.LabManager.BuyEquipment(GalneLin.eCurrencyType.CURRENCY_SILVER_COINS)) {
            if(m_labMgrController.LabManager.IsSelectedEquipmentCompatibilityWithEquippedZombie(m_labMgrController.LabManager.SelectedEquipment.Key, m_equipmentType))
            {
                m_prevEquipment = m_labMgrController.LabManager.SelectedEquipment;
                m_labMgrController.LabManager.EquipEquipment(m_equipmentType);
            }
			RefreshCompleteScreen			();
		}
	}

	/// <summary>
	/// Gold counterpart of SoftBuy, with the same equip-then-rebuild steps.
	/// </summary>
	private void HardBuy () {
		if (m_labMgrController.LabManager.BuyEquipment(GalneLin.eCurrencyType.CURRENCY_GOLD_COINS)) {
            if (m_labMgrController.LabManager.IsSelectedEquipmentCompatibilityWithEquippedZombie(m_labMgrController.LabManager.SelectedEquipment.Key, m_equipmentType))
            {
                m_prevEquipment = m_labMgrController.LabManager.SelectedEquipment;
                m_labMgrController.LabManager.EquipEquipment(m_equipmentType);
            }
			RefreshCompleteScreen			();
		}
	}

	protected void OnEquipClicked(GameObject a_clickedObject=null) {
		Debug.Log("Equip.....");
		// Equipping proceeds only when the durability check returns true; weapons also get
		// EquipWeapon on the 3D player.
		if (m_labMgrController.LabManager.CheckForEquipmentDurabilityPopup (m_labMgrController.LabManager.SelectedEquipment, m_equipmentType)) {
			m_isEquipped								= true;
			m_prevEquipment								= m_labMgrController.LabManager.SelectedEquipment;

			m_labMgrController.LabManager.EquipEquipment(m_equipmentType);
			// Recomputed now that m_isEquipped is true, so the state can become Equiped.
			SetEquipmentState							();

			if (m_labMgrController.LabManager.SelectedTab == eStoreTab.Weapons) {
				m_playerController.EquipWeapon			();
			}
			
			RefreshEquipmnet							();
		}
	}

	/// <summary>
	/// RefreshEquipmnet updates m_currentState before the handlers are registered again, so the
	/// buttons match the unequipped state.
	/// </summary>
	private void OnUnEquipClicked(GameObject a_clickedObject=null) {
		Debug.Log("Un..Equip.....");
		m_isEquipped										= false;
		m_prevEquipment										= null;
		m_labMgrController.LabManager.UnEquipEquipment			(m_labMgrController.LabManager.SelectedTab);
		RefreshEquipmnet									();
        m_taggleScreenController.RegisterEvent(m_currentState,
                                                            OnSoftBuyClicked,
                                                            OnHardBuyClicked,
                                                            OnEquipClicked,
                                                            OnUnEquipClicked
                                                            );
    }

	/// <summary>
	/// Damage bar chosen: the battle-use bar is reset and Damage marked as the selection.
	/// </summary>
	private void OnUpgradeSelected() {
		m_battleUseController.ResetUpgradePanelOnLeaving();
		m_currentUpgrade	= eEquipmentUpgrades.Damage;
	}

	private void OnBattleSlotsSelected() {
		m_damageController.ResetUpgradePanelOnLeaving();
		m_currentUpgrade	= eEquipmentUpgrades.Durability;
	}

	/// <summary>
	/// For armor, the remembered armor goes back on the zombie config before SetScreen previews
	/// again. Otherwise Set3DWeapon would note the preview armor itself as the previous armor.
	/// </summary>
	private void RefreshCompleteScreen() {
		SetEquipmentState		();
		if (m_equipmentType == eStoreTab.Armors) {
			m_labMgrController.LabManager.GetZombieConfig(m_labMgrController.LabManager.SelectedEquipment.ZombieKey).MyArmor = m_prevEquipment;
		}
		SetScreen				(m_equipmentType);
		SetNameInfoLabel		();
	}

	/// <summary>
	/// Lighter refresh that only updates the state and the main button, leaving the upgrade panels
	/// and the 3D view untouched.
	/// </summary>
	private void RefreshEquipmnet() {
		SetEquipmentState									();
		m_taggleScreenController.SetButton					(m_currentState,m_labMgrController.LabManager.SelectedEquipment);
	}
}
