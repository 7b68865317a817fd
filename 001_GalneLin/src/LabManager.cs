/*
 * Backs a lab screen where the player views zombies, weapons and armor, and buys, upgrades,
 * equips, delivers or refills them. It keeps the current on-screen choices (m_selectedEquipment,
 * m_selectedZombieConfig, m_selectedTab), which the controller sets through the public properties;
 * most getters and purchase methods read these fields directly, so a choice must be set before
 * they are used. Player data is fetched from GameManager.Instance.PlayerProfile on each access.
 * Purchases share one pattern: call CurrencyHolder.ExecutePurchase, and on true update the item,
 * refresh the controller's top bar and log analytics. On false, show the insufficient-currency
 * popup, whose store button switches to the in-app purchase state.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using GalneLin;

/// <summary>
/// Built with the controller it calls back into for popups, sounds, currency-type choice, melee
/// packs and screen refreshes.
/// </summary>
public class LabManager:UIManagerbase
{
	//selected equipment in weaponlist and armorlist
	private Equipment m_selectedEquipment = null;

	/// <summary>
	/// Zombie shown on screen, separate from the equipped zombie held by the profile's
	/// ZombieConfigMgr; every zombie getter and zombie purchase below acts on this one.
	/// </summary>
	private AbstractZombieConfig m_selectedZombieConfig;
	/// <summary>
	/// Starts on Zombies; GetEquipmentForClassInEquippedOwnedNonPurchasedOrder reads it to choose
	/// between the weapon and armor lists.
	/// </summary>
	private eStoreTab m_selectedTab = eStoreTab.Zombies;

	/// <summary>
	/// Set by CreateInsufficientCoinsPopup so that OnPopupStoreClicked can open the matching store
	/// tab; only one value is kept, so the latest popup decides.
	/// </summary>
	private eCurrencyType m_currencyTypeForPurchasing;
	private LabManagerController m_uiController = null;

	public LabManager (LabManagerController a_controller)
	{

		m_uiController = a_controller;
	}

	//Getting players coin ----------
	public CurrencyHolder PlayerCurrency {
		
		get{return GameMgr.PlayerProfile.Currency;}
	
	}

//Getting Player Xp -------------

	public string PlayerXPProgress
	{
		get
		{
			// Joins XP and XPStep with a slash, e.g. XP 120 and XPStep 500 give "120/500".
			return(GameMgr.PlayerProfile.XpInfo.XP+"/"+GameMgr.PlayerProfile.XpInfo.XPStep);
		}
	}

	//Getting Player wrangler level-------------------
	
	public int PlayerWranglerLvl {
		
		// Uses the same int cast as the unlock checks, so this value compares directly with
		// WranglerLevelReq.
		get{return (int)GameMgr.PlayerProfile.WranglerInfo.WranglerLevel;}
		}
	

	//get game manager of galnelin
	private GameManager GameMgr {
		get { return GameManager.Instance; }
	}

	//Getting weapon tab selected
	public eStoreTab SelectedTab
	{
		get{ return m_selectedTab;}
		
		set{m_selectedTab = value; }
	}
	
	//All zombie classes--------------

	public Dictionary<string,AbstractZombieConfig> AllZombieConfigList {
		get {return GameMgr.PlayerProfile.ZombieConfigMgr.ZombieConfigCollection; }
		}

	public AbstractZombieConfig PlayerEquippedZombieConfig{
		
			get {
				
				// The equipped zombie, used for equip and compatibility checks, as opposed to
				// SelectedZombieConfigOnScreen.
				return GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;
			}

	}

	//TryOut Zombie
	public ZombieConfigManager TryOutPlayerZombie
	{
		get{
			// Reaches the same ZombieConfigMgr as the other properties, but through
			// GameManager.Instance directly instead of GameMgr.
			return GameManager.Instance.PlayerProfile.ZombieConfigMgr;
		}
	}




public AbstractZombieConfig SelectedZombieConfigOnScreen
	{
		get{
			
			return m_selectedZombieConfig;
		}
		set{
			m_selectedZombieConfig = value;
		}
	}

	public int MaxBattleSlotsZombie
	{
		get{
			// This and the zombie getters that follow read m_selectedZombieConfig.MyZombie, so
			// SelectedZombieConfigOnScreen must be set first.
			return m_selectedZombieConfig.MyZombie.MaxBattleSlots;
		}
	
	}

	public int TotalPurchaseBattleSlotsZombie{

		get{
		
			return m_selectedZombieConfig.MyZombie.CurrentLevelTotalSlots;
		}
	}

	public int TotalFilledBattleSlotsZombie
	{
		get{
			return m_selectedZombieConfig.MyZombie.BrainPowerFilledSlots;
		}
		set{
			// Writes through to the zombie itself, not to a field of this class.
			m_selectedZombieConfig.MyZombie.BrainPowerFilledSlots = value;
		}
	}

	public int TotalBattleUseEmptyForZombie
	{

		get{
			// Empty slots are purchased minus filled, e.g. 5 purchased and 3 filled leave 2.
			return TotalPurchaseBattleSlotsZombie - TotalFilledBattleSlotsZombie;
		}
	}



//Public getter for next upgrades --------------------
	public UpgradeBase NextHealthUpgradeZombies
	{
		get{
			return m_selectedZombieConfig.MyZombie.NextHealthUpgrade;
		}
	}
	
	public UpgradeBase NextDamageUpgradeZombies
	{
		get{
			return m_selectedZombieConfig.MyZombie.NextDamageUpgrade;
		}
	}

	 public int MaxDamageAllZombies
	{

		get{
			// Taken over every zombie in the inventory's ZombieMgr, not only the selected one.
			return GameMgr.PlayerProfile.Inventory.ZombieMgr.GetMaxDamageValueForZombies();
		}
	}

	 
	public int  MaxDamageUpgradeValue{

		get {
			return m_selectedZombieConfig.MyZombie.MaxDamageUpgradeValue;
		}
	}


	
	public int CurrentLevelDamageUpgradeValue{
		
		get {
			return m_selectedZombieConfig.MyZombie.Damage;
		}
	}

	
	public int NextLevelDamageUpgradeValue{
		
		get {
			return m_selectedZombieConfig.MyZombie.NextDamageUpgradeValue;
		}
	}

	//All weapon classes--------------------
	public Dictionary<string,EquipmentBase> WeaponList {
			get{
			return GameMgr.PlayerProfile.Inventory.WeaponMgr.WeaponCollection;
		}
	}


	
	//All armor classes--------------------
	public Dictionary<string,EquipmentBase> ArmorList {
			get{
			return GameMgr.PlayerProfile.Inventory.ArmorMgr.ArmorCollection;
		}
	}


	public Equipment SelectedEquipment
	{
		get{
			return m_selectedEquipment;
		}
		set{
			m_selectedEquipment = value;
		}
	}


	public UpgradeBase CurrentUpgradeEquipment
	{
			get{
			// This and the equipment getters that follow dereference m_selectedEquipment, so
			// SelectedEquipment must be set first.
			return m_selectedEquipment.CurrentUpgrade;
		}
	}


	public BattleUseBase CurrentBattleUseEquipment
	{
			get{
			return m_selectedEquipment.CurrentBattleUse;
		}
	}

		
	public bool IsEquipmentPurchased
	{
			get{
			return m_selectedEquipment.IsPurchased;
		}
	}


	
	public bool IsEquipmentLocked
	{
			get{
			return m_selectedEquipment.IsLocked;
		}
	}
		
	public int MaxBattleSlotsEquipment
	{
			get{
			return m_selectedEquipment.MaxBattleSlots;
		}
	}

	public int TotalUnlockBattleSlotsEquipment
	{
			get{
			return m_selectedEquipment.CurrentLevelTotalSlots;
		}
	}


	public int NextLevelTotalSlotsEquipment
	{
			get{
			return m_selectedEquipment.NextLevelTotalSlots;
		}
	}

	public int TotalFilledBattleSlotsEquipment
	{
			get{
			return m_selectedEquipment.BattleSlots;
		}
		set{
			m_selectedEquipment.BattleSlots = value;
		}
	}


	public BattleUseBase NextLevelEquipmentBattleUse
	{
			get{
			// Looks up the battle use that follows the current key, so the result is one tier
			// above CurrentBattleUse.
			return m_selectedEquipment.GetNextBattleUse( m_selectedEquipment.CurrentBattleUseKey);
		}
	}

	public int TotalEmptyBattleSlotsEquipment
	{
			get{
			return m_selectedEquipment.TotalEmptyBattleSlots;
		}
	}

	
	public int MaxEquipmentUpgradeValue{
	
		get {
			return m_selectedEquipment.MaxUpgradeValue;
		}
	}

	

	public int CurrentLevelEquipmentUpgradeValue{
	
		get {
			return m_selectedEquipment.TotalValue;
		}
	}


	public int NextLevelEquipmentUpgradeValue{
		
		get {
			return m_selectedEquipment.NextUpgradeValue;
		}
	}

//public getter for NextUpgrade
	public UpgradeBase NextLevelEquipmentUpgrade
	{
		get{
			return m_selectedEquipment.NextUpgrade;
		}
	}

	~LabManager() 
	{
	}

	//checking for upgrade wrangler level
	public bool CheckForUpgradeUnlock(UpgradeBase a_upgrade)
	{
		// Unlocked when the requirement is at or below the player's level: a requirement of 5 is
		// unlocked at level 5 but not at level 4.
		if(a_upgrade.WranglerLevelReq <= (int)GameMgr.PlayerProfile.WranglerInfo.WranglerLevel)
			return true;
		return false;
	}
	 
	//checking for battleuse wrangler level
	public bool CheckForBattleUseUnlock(BattleUseBase a_battleUse)
	{
		// Same rule as CheckForUpgradeUnlock, applied to a battle use's requirement.
		if(a_battleUse.WranglerLevelReq <= (int)GameMgr.PlayerProfile.WranglerInfo.WranglerLevel)
			return true;
		return false;
	}
	

//Checking is locked----

	public bool EquipmentLocked(ref string a_weaponArmorKey, eStoreTab a_labItemId)
	{
		// The key is only read here, even though it is passed by ref. If no item is found for the
		// key, it counts as not locked.
		Equipment equipment = GetEquipment(a_weaponArmorKey,a_labItemId);
		if (equipment != null)
		{
			return equipment.IsLocked;
		}
		return false;
	}


	
//Getting weapon texture---------------------
	public string GetSelectedEquipmentTexture(Equipment a_equipment , eStoreTab a_tab)
	{
		// Any tab other than Weapons, Zombies included, takes the armor path.
		if (a_tab == eStoreTab.Weapons)
		{
			return StringIdentifier.GetWeaponTexturePath(a_equipment);
		}
		//get armor texture path
		else
		{
			return StringIdentifier.GetArmorTexturePath(a_equipment);
		}
	}


	
	

	public Equipment GetEquipment(string a_key, eStoreTab a_tab)
	{
		//get weapon
		if (a_tab == eStoreTab.Weapons)
		{
			// As in GetSelectedEquipmentTexture, every tab other than Weapons looks in the armor
			// manager.
			return GameMgr.PlayerProfile.Inventory.WeaponMgr.GetWeaponFromKey(a_key);
		}
		//get armor
		else
		{
			return GameMgr.PlayerProfile.Inventory.ArmorMgr.GetArmorFromKey(a_key);
		}
	}
	


/*Checking for is popup required when durabilities of weapons/armors is zero
*/ 
	public bool CheckForEquipmentDurabilityPopup(Equipment a_equipment , eStoreTab a_tab)
	{
		// True means the item still has battle slots and can be used; at zero or below, the alert
		// is shown and false is returned.
		if( a_equipment.BattleSlots>0 )
		{

			return true;
		}

		//show alert popup or direct message displayed to player to buy slots from inventory
		CreateEquipmentDurabilityAlert(a_tab);
		return false;
	}
	

	/*
	 * Getting selected equipment is compatible with the equipped zombie equipped zombie key
	* check selected equipment zombie key/type and playerEquippedzombieconfig key/type
	*/
	public bool IsSelectedEquipmentCompatibilityWithEquippedZombie(string a_equipmentKey,eStoreTab a_tab)
	{
		Equipment equipment = GetEquipment(a_equipmentKey,a_tab);
		//weapons
		if (a_tab == eStoreTab.Weapons)
		{
			// Weapons match on zombie type, so a weapon fits every zombie of that type. Armor
			// matches on the exact zombie key, so it fits only one zombie.
			if( equipment.ZombieType == PlayerEquippedZombieConfig.MyZombie.Type)
			{
				return true;
			}

		}

		//armors
		else
		{
			if( equipment.ZombieKey == PlayerEquippedZombieConfig.MyZombie.Key)
			{
				return true;
			}
		}

		return false;

	}


	//Getting seletected zombies equipment of weapons or armors----------
	public string GetEquippedZombiesSelectedEquippment( eStoreTab a_tab)
	{
		//trying to equip weapon
		if (a_tab == eStoreTab.Weapons)
		{
			// Returns null when the equipped zombie has nothing in that slot, so callers must
			// handle null.
			if( PlayerEquippedZombieConfig.MyWeapon== null)
			{
				return null;
			}
			return PlayerEquippedZombieConfig.MyWeapon.Key;
		}

		//trying to equip armor
		else
		{
	
			if (PlayerEquippedZombieConfig.MyArmor == null)
			{
				return null;
			}

			return PlayerEquippedZombieConfig.MyArmor.Key;
		}

	}

	/// <summary>
	/// Builds the scroll list for the current tab in display order: the equipped item first, then
	/// the other purchased items, then the unpurchased ones. The order comes from insertion into
	/// equipmentForZombie. For example, with W2 equipped, W3 purchased and W1 not purchased, all of
	/// type a_type, the result is W2, W3, W1.
	/// </summary>
	public Dictionary<string,EquipmentBase> GetEquipmentForClassInEquippedOwnedNonPurchasedOrder(eZombieType a_type)
	{

		Dictionary<string,EquipmentBase> equipmentDefault = new Dictionary<string, EquipmentBase>();
		Dictionary<string,EquipmentBase> equipmentForZombie = new Dictionary<string, EquipmentBase>();
		// Left null when the tab is Zombies, which makes the method return null.
		Dictionary<string,EquipmentBase> equipmentForScroll = null;

		//as per the tabs selection of weapon or armor getting respective list
		if (m_selectedTab == eStoreTab.Armors)
		{
			equipmentForScroll = ArmorList;

			// The equipped armor goes first only when the equipped zombie is of the requested type
			// and is wearing armor.
			if(GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Type ==a_type &&
			   GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyArmor!=null)
			{
				string equippedArmorKey = GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyArmor.Key;
				equipmentForZombie.Add(equippedArmorKey,GetEquipment(equippedArmorKey,m_selectedTab));
			
			}
		}
		else if (m_selectedTab == eStoreTab.Weapons)
		{
			equipmentForScroll = WeaponList;
		
			// Same rule as the armor branch, applied to the equipped weapon.
			if(GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Type ==a_type &&
			   GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyWeapon!=null)
			{
				string equippedWeaponKey = GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyWeapon.Key;
				equipmentForZombie.Add(equippedWeaponKey,GetEquipment(equippedWeaponKey,m_selectedTab));
			}
		}

		//arranging ---- equipped - owned - not owned
		if (equipmentForScroll != null)
		{

		foreach (var equipment in equipmentForScroll)
		{
				
			// Each entry is cast to Equipment and filtered by zombie type; other types are left
			// out entirely.
			if( ((Equipment)equipment.Value).ZombieType == a_type)
			{
					//already added
					if( equipmentForZombie.ContainsKey(equipment.Key))
					{
						// Skips the equipped item already added, since a second Dictionary.Add
						// with the same key would throw ArgumentException.
						continue;
					}
					//new purchased ones
				if( ((Equipment)equipment.Value).IsPurchased)
				{
				
					equipmentForZombie.Add(equipment.Key,equipment.Value);
				}
				//equipments not purchased list
				else
				{
					equipmentDefault.Add(equipment.Key,equipment.Value);
				}
			}

				}


			//looping default ones
		   
		    foreach (var equipment in equipmentDefault)
				{
					// Unpurchased items are appended only after every purchased one has been
					// added, which puts them at the end.
					equipmentForZombie.Add(equipment.Key,equipment.Value);
				}
			
			return equipmentForZombie;
		}

		return null;	
	}


	//Buy Equipment	 with gold or silver coins
	public bool BuyEquipment(eCurrencyType a_currencyType)
	{
		/* if selected equipment is not null then only proceed */
		 
		if (m_selectedEquipment!=null)
		{

		CurrencyHolder playerCoins = GameMgr.PlayerProfile.Currency;

		CurrencyHolder costToBeDeducted;
		// A locked item is bought outright at DirectCost; an unlocked one costs Cost.
		if (m_selectedEquipment.IsLocked)
		{
			costToBeDeducted = m_selectedEquipment.DirectCost;
		}
		else
		{
			costToBeDeducted = m_selectedEquipment.Cost;
		}

		if (playerCoins.ExecutePurchase(a_currencyType,costToBeDeducted))
		{
			// On success the item is both unlocked and marked purchased, so a direct purchase of a
			// locked item also unlocks it. The flags are saved next.
			m_selectedEquipment.IsLocked = false;
			m_selectedEquipment.IsPurchased = true;


			m_selectedEquipment.SavePurchaseStatus();

			m_uiController.UpdateTopBar();

			//Check Achievements for weapon or armour
			if(SelectedEquipment.EntityType == eEntityType.TYPE_WEAPON)
			{
				GameManager.Instance.AchievementMgr.CheckAchievementsForWeapon(SelectedEquipment.Key);
			}
			else if(SelectedEquipment.EntityType == eEntityType.TYPE_ARMOR)
			{
				GameManager.Instance.AchievementMgr.CheckAchievementsForArmor(SelectedEquipment.Key);
			}


			// Analytics treat every non-armor entity as a weapon.
			if(m_selectedEquipment.EntityType ==eEntityType.TYPE_ARMOR)
			{
				AnalyticsEventHandler.BuyArmor(m_selectedEquipment,a_currencyType,  costToBeDeducted);
			}
			else
				{
				AnalyticsEventHandler.BuyWeapon(m_selectedEquipment,a_currencyType,  costToBeDeducted);
				}

			return true;

		}
		else
		{
			CreateInsufficientCoinsPopup(a_currencyType);
		}
		
		}

		// Reached with no selection, where no popup is shown, or after a failed purchase, where
		// the popup was already shown.
		return false;
	}

	//Equip selected equipment for the selected zombie ----------
	public void EquipEquipment(eStoreTab a_tab)
	{
		// equip armor
		if (a_tab == eStoreTab.Armors)
		{

			// Equips onto the equipped zombie (SelectedZombieConfig), not the zombie shown on
			// screen, and then saves that choice.
			GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.SetEquippedArmorFromKey(SelectedEquipment.Key);
			;
			GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.SaveEquippedArmor();
		}

		//equip weapon
		else
		{
			GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.SetEquippedWeaponFromKey(SelectedEquipment.Key);
			;
			// Only the weapon branch sends an equip analytics event.
			GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.SaveEquippedWeapon();

			AnalyticsEventHandler.EquipWeapon(m_selectedEquipment);

		}

		// The equip sound plays for both tabs.
		m_uiController.EquipmentSoundHandler.PlayEquipSound(a_tab);

	}

	//Removing equipment
	public void UnEquipEquipment(eStoreTab a_tab)
	{
		//un equip armor
		if (a_tab == eStoreTab.Armors)
		{
			GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.UnEquipArmor();
		}
		
		//un equip weapon
		else
		{
			GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.UnEquipWeapon();
		}
	}

	// Upgrade currently selected equipment second part is base upgrade class
	public bool BuyEquipmentUpgrade(eCurrencyType a_currencyType)
	{
		// The next upgrade after CurrentUpgradeKey; null means there is nothing left to buy, and
		// the method returns false without a popup.
		UpgradeBase nextUpgrade = m_selectedEquipment.GetNextUpgrade(m_selectedEquipment.CurrentUpgradeKey);
		if ( nextUpgrade != null)
		{
			CurrencyHolder playerCoins = GameMgr.PlayerProfile.Currency;

			if (GameMgr.PlayerProfile.Currency.ExecutePurchase(a_currencyType,nextUpgrade.Cost))
			{
				// Gold purchases record their currency through SetPurchaseStatus; every other
				// currency only sets IsPurchased.
				if (a_currencyType == eCurrencyType.CURRENCY_GOLD_COINS)
				{
					nextUpgrade.SetPurchaseStatus(true,eCurrencyType.CURRENCY_GOLD_COINS);
				}
				else
				{
					nextUpgrade.IsPurchased = true;
				}
				
				m_uiController.UpdateTopBar();


				//Check for achievements
				GameManager.Instance.AchievementMgr.CheckAchievementsForUpgrades();


				if(m_selectedEquipment.EntityType == eEntityType.TYPE_ARMOR)
				{
					AnalyticsEventHandler.UpgradeArmor(nextUpgrade,m_selectedEquipment,a_currencyType);
				
				}
				else
				{
					AnalyticsEventHandler.UpgradeWeapon(nextUpgrade,m_selectedEquipment,a_currencyType);
				}
				
				return true;


			}
			else
			{
				CreateInsufficientCoinsPopup(a_currencyType);
			}

		}

		return false;
	}

	//deliver the upgrade getting the remaining time
	//for equipment 
	public void  DeliverEquipmentUpgrade()
	{
		// Reads the NextUpgrade property; nothing happens unless that upgrade has already been
		// bought and is waiting for delivery.
		UpgradeBase nextUpgrade = SelectedEquipment.NextUpgrade;

		if (nextUpgrade.IsPurchased)
		{
			// The controller picks the currency from the delivery cost, and GetRemainingCost
			// prorates the price by the delivery time still remaining.
			eCurrencyType currencyType = m_uiController.CheckCurrencyType(nextUpgrade.DeliveryTimerCost);
			CurrencyHolder cost = GetRemainingCost(nextUpgrade);

			if (GameMgr.PlayerProfile.Currency.ExecutePurchase(currencyType,cost))
			{
				// Once the remaining time is paid for, the purchased upgrade is completed
				// immediately.
				m_selectedEquipment.NextUpgrade.ForceUpgrade();
				m_uiController.UpdateTopBar();

			}


			else
			{
				CreateInsufficientCoinsPopup(currencyType);
				
			}
		}
		
	}

	//Battle use IE Refill Timer/ Energy using gold or silver coins
	//for equipment 
	public bool RechargeEquipmentBattleUse(Equipment a_equipItem = null)
	{
		Equipment quip;
		// Without an argument, the method acts on the selected equipment.
		if (a_equipItem == null)
		{
			quip = m_selectedEquipment;
		}
		else
		{
			quip = a_equipItem;
		}

		BattleUseBase battleUse = (BattleUseBase)quip.CurrentBattleUse;
		eCurrencyType currencyType = m_uiController.CheckCurrencyType(battleUse.RefilTimerCost);

		if (GameMgr.PlayerProfile.Currency.ExecutePurchase(currencyType,battleUse.RefilTimerCost))
		{
			// Refilling sets the slots back to the current battle use's full capacity, whatever
			// the previous count was.
			quip.BattleSlots = quip.CurrentBattleUse.BattleUseSlot;
			m_uiController.UpdateTopBar();


				// Analytics treat every non-armor item as a weapon.
				if(quip.EntityType ==eEntityType.TYPE_ARMOR)
				{
				AnalyticsEventHandler.RefillArmorEnergySlot(quip.Key,currencyType,battleUse.RefilTimerCost);

				}
				else	
				{
				AnalyticsEventHandler.RefillWeaponEnergySlot(quip.Key,currencyType,battleUse.RefilTimerCost);
				}
			return true;
		}
		
		else
		{
			CreateInsufficientCoinsPopup(currencyType);
		}

		return false;
	}



	//Getting the zombie config by zombie key
	public AbstractZombieConfig GetZombieConfig(string a_zombieKey)
	{
		AbstractZombieConfig zombieConfig = null;
		
		zombieConfig = GameMgr.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey(a_zombieKey);
		return zombieConfig;
	}


	//Get Equip Status 
	public bool GetZombieEquipStatus()
	{
		// Compares the zombie objects by reference to tell whether the on-screen zombie is the
		// equipped one.
		if( m_selectedZombieConfig.MyZombie == GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie)
			return true;
		
		return false;

	}  
	

	//Get all zombies of a type
	public Dictionary<string,AbstractZombieConfig> GetAllZombiesOfTypeArrangedInPurchaseStatus(eZombieType a_zombieType)
	{
		// Orders one type's zombies the same way as the equipment list: the equipped zombie first
		// if it is of this type, then purchased zombies, then unpurchased ones, in insertion
		// order.
		Dictionary<string,AbstractZombieConfig> zombies = GameMgr.PlayerProfile.ZombieConfigMgr.GetAllZombieConfigsOfType(a_zombieType);
		Dictionary<string,AbstractZombieConfig> listMasterViagra = new Dictionary<string, AbstractZombieConfig>();
	 	Dictionary<string,AbstractZombieConfig> listLockedViagra = new Dictionary<string, AbstractZombieConfig>();


		/* if selected zombie type is present in the zombie manager then first add selected zombie to the list
		*/
		if (GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig != null && 
		    GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Type == a_zombieType)
		{

			// The equipped zombie's config is fetched again by its key before being placed first.
			AbstractZombieConfig config =
				GetZombieConfig(GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Key);

			listMasterViagra.Add(config.MyZombie.Key,config);
		}
		
		foreach (var zombie in zombies)
		{

				// Skips the equipped zombie already added, since a second Dictionary.Add with the
				// same key would throw ArgumentException.
				if (GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig != null && GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Key == zombie.Key)
				{
					continue;
				}

				if (((AbstractZombieConfig)zombie.Value).MyZombie.IsPurchased)
				{
					
					listMasterViagra.Add(zombie.Key,zombie.Value);
				}

				else
				{
				
					listLockedViagra.Add(zombie.Key,zombie.Value);
				}

		}


		foreach (var lockedZombie in listLockedViagra)
		{
			
			// Locked zombies go after every purchased one.
			listMasterViagra.Add(lockedZombie.Key,lockedZombie.Value);
		}



		return listMasterViagra;
	}






	//Buy Zombie with gold -----------------
	//its actually zombie class
	public bool BuyZombie(eCurrencyType a_currencyType , bool a_isMeleePack = false)
	{
		CurrencyHolder playerCoins = GameMgr.PlayerProfile.Currency;
		// The price comes from GetCUrrency, which reads the melee pack from the controller's
		// selected item or the zombie's own cost.
		CurrencyHolder zombieCost = GetCUrrency(a_isMeleePack);


		
		if (playerCoins.ExecutePurchase(a_currencyType,zombieCost))
		{

			// Checked before any purchase state changes: whether the first locked move was locked.
			// The result is passed to OnBuyZombie. Index 0 requires the list to be non-empty.
			List<BasicMove>  listBasicMove = SelectedZombieConfigOnScreen.MyZombie.LockedMoveList;
			bool isLocked = m_uiController.IsMoveIsLocked(SelectedZombieConfigOnScreen.MyZombie,listBasicMove[0]);



			if (a_isMeleePack)
			{
				// A melee-pack purchase buys the pack keyed on the selected item, overrides the
				// selected config, then clears that key on the item.
				m_uiController.MeleePackManager.PurchaseMeleePack((((LabZombieItemStructure)m_uiController.ItemFromSelection).MeleePackKey));
				m_uiController.OverrideSelectedZombieConfigForMeleePack();

				((LabZombieItemStructure)m_uiController.ItemFromSelection).MeleePackKey=null;
				AnalyticsEventHandler.BuyMelee( m_selectedZombieConfig.MyZombie,a_currencyType,  zombieCost);
			}
			else
			{
				// A normal purchase buys the zombie itself, logs it and shares the purchase as a
				// story.
				m_selectedZombieConfig.MyZombie.PurchaseZombie();
				AnalyticsEventHandler.BuyZombie( m_selectedZombieConfig.MyZombie,a_currencyType,  zombieCost);
				FBStoryShare.ShareZombieBought(m_selectedZombieConfig.MyZombie.Key);

			}
		
			m_uiController.OnBuyZombie(isLocked);
		
			return true;
		}
		else
		{
			CreateInsufficientCoinsPopup(a_currencyType);

		}

		return false;

	}


	//equip the selected zombie to be send into the battle
	public void EquipZombie()
	{

		//-equip selected zombie-----------

		GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig = (PlayerZombieConfig)m_selectedZombieConfig;

		// The equipped zombie is assigned from the on-screen config and then saved; the sound and
		// analytics use the new equipped zombie.
		GameMgr.PlayerProfile.ZombieConfigMgr.SaveSelectedZombie();


		m_uiController.ZombieSoundHandler.PlayEquipSound(GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Type);

		AnalyticsEventHandler.EquipZombie( m_selectedZombieConfig.MyZombie.Key);
	}

	//getting currency for purchasing basing on normal/melee purchase
	private CurrencyHolder GetCUrrency(bool a_isMelleePack)
	{
		if (a_isMelleePack)
		{
			MeleePackDefination MeleePack;
			// The pack is looked up by the key on the controller's current selection; TryGetValue
			// leaves MeleePack null when the key is absent.
			string meleeKey = ((LabZombieItemStructure)m_uiController.ItemFromSelection).MeleePackKey;
			m_uiController.MeleePackManager.MeleePackContainer.TryGetValue(meleeKey,out MeleePack);
			return MeleePack.Cost;
		}
		else
		{
			// Same pricing rule as equipment: a locked zombie costs DirectCost, an unlocked one
			// costs Cost.
			if (m_selectedZombieConfig.MyZombie.IsLocked)
				return  m_selectedZombieConfig.MyZombie.DirectCost;
			else
			{
				
				return m_selectedZombieConfig.MyZombie.Cost;
				
			}

		}
	}
		
	
	//===============================================================================================
	//Updating upgrades of each zombie  --------zombieConfig to called with a_zombieKey
	
	//Getting the zombie config using zombie key
	public ZombieHealthUpgrade GetCurrentHealthUpgradeForZombie(string a_zombieKey)
	{
		AbstractZombieConfig zombieConfig = GetZombieConfig(a_zombieKey);
		return zombieConfig.MyZombie.CurrentHealthUpgradeLevel;

	}
	

	//------------- Update Zombie Health upgrade (the main logic)
	private bool UpdateZombieUpgrades(UpgradeBase _zombieUpgrade , eCurrencyType a_type)
	{
		// A null upgrade means no next level exists; the method returns false without a popup.
		if (_zombieUpgrade!=null)
		{
			if (GameMgr.PlayerProfile.Currency.ExecutePurchase(a_type,_zombieUpgrade.Cost))
			{
				
				if (a_type == eCurrencyType.CURRENCY_GOLD_COINS)
				{
					_zombieUpgrade.SetPurchaseStatus(true,eCurrencyType.CURRENCY_GOLD_COINS);
					// Only the gold path refreshes the tint, right after recording the gold
					// purchase status.
					m_uiController.UpdateTint();
				}

				else
				{
					
					_zombieUpgrade.IsPurchased =true;
				}
				
				m_uiController.UpdateTopBar();

				AnalyticsEventHandler.UpgradeZombie( _zombieUpgrade,m_selectedZombieConfig,a_type, _zombieUpgrade.Cost);
				
				return true;
			}
			
			else
			{
				CreateInsufficientCoinsPopup(a_type);
			}
			
		}
		return false;

	}


/***
 * ---------------------------------------------------------------------------------------
*/
	//Deliver zombie -----------------

	public bool DeliverZombieUpgrade(UpgradeBase _zombieUpgrade)
	{
		//make sure you purchased the upgrade
		if (_zombieUpgrade.IsPurchased)
		{
			//use this function to get remaining amount
			eCurrencyType currencyType = m_uiController.CheckCurrencyType(_zombieUpgrade.DeliveryTimerCost);
			// Prorated by GetRemainingCost, in the currency the controller chooses for the
			// delivery cost.
			CurrencyHolder cost = GetRemainingCost(_zombieUpgrade);
			
			if (GameMgr.PlayerProfile.Currency.ExecutePurchase(currencyType,cost))
				{
					// Completes the upgrade immediately once the remaining time is paid for, then
					// refreshes the top bar and tint.
					_zombieUpgrade.ForceUpgrade();
					m_uiController.UpdateTopBar();
					m_uiController.UpdateTint();
				return true;
					
					}
			
			
				else
					{
						CreateInsufficientCoinsPopup(currencyType);
				
				}
		}
				return false;
	}


	

	//update zombie health
		public bool UpdateZombieHealth(eCurrencyType a_type)
		{

			// Health and damage upgrades both go through UpdateZombieUpgrades; only the upgrade
			// taken from the zombie differs.
			UpgradeBase zombieHealth = m_selectedZombieConfig.MyZombie.NextHealthUpgrade;
			return UpdateZombieUpgrades(zombieHealth,a_type);		

		}


		
		public bool UpdateZombieDamage(eCurrencyType a_type)
		{
		UpgradeBase zombieDamage = null;
			
			zombieDamage = m_selectedZombieConfig.MyZombie.NextDamageUpgrade;

			return UpdateZombieUpgrades(zombieDamage,a_type);		
			
		}



	//=========================================================================

	/**
	 * Updating Brain Power
	 */


	//getting brain power for the zombie  by passing zombie key
	
	public ZombieBattleUse GetCurrentBrainPowerForZombie(string a_zombieKey)
	{
		AbstractZombieConfig zombieConfig = GetZombieConfig(a_zombieKey);
		return zombieConfig.MyZombie.CurrentBrainPower;
		
	}

	//Buy Zombie brain power
	public bool BuyZombieBrainPower()
	{
		// The next brain-power tier after the current key; its price also decides the currency
		// through the controller.
		BattleUseBase nextBrainPower = m_selectedZombieConfig.MyZombie.GetNextBrainPower(m_selectedZombieConfig.MyZombie.CurrentBrainPowerKey);
		eCurrencyType currencyType = m_uiController.CheckCurrencyType(nextBrainPower.Cost);
		// Captured before the purchase so the added slots can be worked out. For example, a
		// current tier of 3 slots and a next tier of 5 add 2 slots.
		int currentSlots = m_selectedZombieConfig.MyZombie.CurrentBrainPower.BattleUseSlot;	
		if (GameMgr.PlayerProfile.Currency.ExecutePurchase(currencyType,nextBrainPower.Cost))
		{
			nextBrainPower.IsPurchased = true;
			m_selectedZombieConfig.MyZombie.UpdateSlotsOnBattleUsePurchase(nextBrainPower.BattleUseSlot - currentSlots);
			m_uiController.UpdateTopBar();
			m_uiController.UpdateTint();

			AnalyticsEventHandler.BuyZombieEnergy(m_selectedZombieConfig.MyZombie,currencyType,nextBrainPower.Cost);
			return true;
		}
		
		else
		{
			CreateInsufficientCoinsPopup(currencyType);
		}
		
		return false;


	}

	//Recharge zombie brain power
	//Battle use IE Refill Timer/ Energy using gold or silver coins
	//for zombies 
	public bool RechargeBrainPower()
	{
		BattleUseBase battleUse = m_selectedZombieConfig.MyZombie.CurrentBrainPower;
		eCurrencyType currencyType = m_uiController.CheckCurrencyType(battleUse.RefilTimerCost);

			

		if (GameMgr.PlayerProfile.Currency.ExecutePurchase(currencyType,battleUse.RefilTimerCost))
		{
			// Slots used are capacity minus filled, worked out before the refill for analytics.
			// For example, capacity 5 and filled 2 give 3 used; filled then becomes 5.
			int brainPowerslotsUsed = m_selectedZombieConfig.MyZombie.CurrentBrainPower.BattleUseSlot - m_selectedZombieConfig.MyZombie.BrainPowerFilledSlots;
			m_selectedZombieConfig.MyZombie.BrainPowerFilledSlots = m_selectedZombieConfig.MyZombie.CurrentBrainPower.BattleUseSlot;
			m_uiController.UpdateTopBar();
			m_uiController.UpdateTint();
			
			AnalyticsEventHandler.RefillZombieEnergy(m_selectedZombieConfig.MyZombie,currencyType,battleUse.RefilTimerCost , brainPowerslotsUsed);
			return true;
		}
		
		else
		{
			CreateInsufficientCoinsPopup(currencyType);
		}
		
		return false;



	

	}

	//getting the remaining cost if the upgrade is purchase and needs delivery
	public CurrencyHolder GetRemainingCost(UpgradeBase a_base)
	{

		// Charges for the unexpired share of the delivery time, plus 1, rounded down. For example,
		// a silver cost of 100, a DeliveryTimer of 600 and 150 remaining give 100/600 × 150 + 1 =
		// 26. With no time remaining, the cost is 1.
		float cost;
		CurrencyHolder remainingCost = new CurrencyHolder();
		eCurrencyType currencyType = m_uiController.CheckCurrencyType(a_base.DeliveryTimerCost);
		if (currencyType == eCurrencyType.CURRENCY_SILVER_COINS)
		{
			
			cost = a_base.DeliveryTimerCost.SilverCoins;
			
		}
		
		else
		{
			cost = a_base.DeliveryTimerCost.GoldCoins;
			
		}

		float costPerSecond = cost/a_base.DeliveryTimer;

		cost = (costPerSecond * a_base.DeliveryTimeRemaining) + 1 ;
	

		if (currencyType == eCurrencyType.CURRENCY_SILVER_COINS)
		{
			
			remainingCost.GoldCoins = -9;
			
			remainingCost.SilverCoins = Mathf.FloorToInt(cost);
			
		}
		
		else
		{
			remainingCost.SilverCoins =-9;
			remainingCost.GoldCoins = Mathf.FloorToInt(cost);

		}

		return remainingCost;
	}
	


	
	//Create insufficient coins popup----------
	//FTUE_COMPLET only
	public void CreateInsufficientCoinsPopup(eCurrencyType a_currencyType)
	{
		{
			// The popup appears only once the first-time flow has reached FTUE_COMPLET; earlier, a
			// failed purchase shows nothing, though the caller still returns false.
			if(GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == eFtuePhases.FTUE_COMPLET)
			{
				m_currencyTypeForPurchasing = a_currencyType;

				InsufficientCurrencyPopup insufficuentCoinsPopup = (InsufficientCurrencyPopup)m_uiController.PopUpManager.CreatePop("InsufficientCurrencyPopup" , ePopupType.BYGAME , true);

				// The popup's store button leads to OnPopupStoreClicked, which reads the currency
				// stored just above.
				insufficuentCoinsPopup.RegisterCallbacks(OnPopupStoreClicked);
			}
		}
	}

	//NewIAPPopup Button Onclick 
	private void OnPopupStoreClicked()
	{
		IAPState iapState = (IAPState)m_uiController.ParentStateMachine.GetState(eMenuStates.IN_APP_PURCHASE_SERVER);
		// Currencies other than gold and silver leave the IAP tab as it was, but the state still
		// changes below.
		switch (m_currencyTypeForPurchasing)
		{
		case eCurrencyType.CURRENCY_GOLD_COINS:
			{
				iapState.SelectIAPTab = eIAPTabs.GoldCoins;
				break;
			}
		case eCurrencyType.CURRENCY_SILVER_COINS:
			{
				iapState.SelectIAPTab = eIAPTabs.SilverCoins;
				break;
			}
		}
		m_uiController.ParentStateMachine.ChangeState(eMenuStates.IN_APP_PURCHASE_SERVER);
	}

	//Create alert popup for equipment damage/durabilty----------
	private void CreateEquipmentDurabilityAlert(eStoreTab a_tab)
	{
		EquipmentDurabilityAlertPopup popup = (EquipmentDurabilityAlertPopup)m_uiController.PopUpManager.CreatePop("EquipmentDurabilityAlertPopup" , ePopupType.BYGAME , true);
		
		// The popup is configured with the tab only if one was actually created.
		if (popup != null)
		{
			popup.SetPopup(a_tab);
		}
	}

}
