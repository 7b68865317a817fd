/*
 * Shows the selected zombie's armor and weapon with a recharge button for each item whose
 * BattleSlots is below CurrentLevelTotalSlots, plus a recharge-all button priced at the sum. Start
 * reads the selected zombie config and builds the screen. Each recharge click passes the item, or
 * both items, to the callback set through RechargeClicked and then rebuilds the screen, so a
 * refilled item loses its button. OnDestroy clears the callback.
 */
using UnityEngine;
using GalneLin;
public class InsufficientDurabilityAlert : RG.POPUP.PopUp {
	
	[SerializeField] private GameObject m_armorDurability;
	
	[SerializeField] private GameObject m_armorNotEquipped;
	
	[SerializeField] private UILabel m_labArmorName;
	
	[SerializeField] private UILabel m_labArmorLvl;
	
	[SerializeField] private UIBuyBtnHandler m_btnArmorRecharge;
	
	[SerializeField] private BattleUseStructure m_armorBattleUse;
	
	[SerializeField] private GameObject m_weaponDurability;
	
	[SerializeField] private GameObject m_weaponNotEquipped;
	
	[SerializeField] private UIBuyBtnHandler m_btnWeaponRecharge;

	[SerializeField] private UIBuyBtnHandler m_btnRechargeAll;
	
	[SerializeField] private UILabel m_labWeaponName;
	
	[SerializeField] private UILabel m_labWeaponLvl;
	
	[SerializeField] private BattleUseStructure m_weaponBattleUse;
	
	private MyDelegates.DelegateVoidSingleParam<Equipment> m_onRechargeClicked;
	
	private AbstractZombieConfig m_playerEquippedZombieConfig;
	
	public MyDelegates.DelegateVoidSingleParam<Equipment> RechargeClicked
	{
		set
		{
			m_onRechargeClicked = value;
		}
	}
	public override void Start ()
	{
		base.Start();
		
		m_playerEquippedZombieConfig = GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;
	
		SetScreen();
	}
	
	void OnDestroy () 
	{
		m_onRechargeClicked = null;
	}
	
	/// <summary>
	/// isAllEquipmentSatisfied becomes true as soon as either item is missing or has nothing to
	/// refill. So recharge-all appears only when both items are equipped and both need refilling.
	/// Example: armor at 3 of 5 slots and weapon at 5 of 5 shows only the armor button.
	/// </summary>
	private void SetScreen()
	{
		// cost sums GetCost for each item needing a refill. For example, armor at 20 and weapon at
		// 15 price recharge-all at 35.
		int cost = 0;
		
		bool isAllEquipmentSatisfied = false;
		
		if(m_playerEquippedZombieConfig.MyArmor == null)
		{
			m_armorNotEquipped.SetActive(true);
			m_armorDurability.SetActive(false);
			
			isAllEquipmentSatisfied = true;

		}
		else
		{
			m_armorNotEquipped.SetActive(false);
			m_armorDurability.SetActive(true);
			
			m_labArmorName.text = I2.Loc.ScriptLocalization.Get(m_playerEquippedZombieConfig.MyArmor.Name).ToUpper();
			
			m_labArmorLvl.text = I2.Loc.ScriptLocalization.Get("KEY_LVL") + " "+(m_playerEquippedZombieConfig.MyArmor.CurrentUpgrade.LevelIndex +1).ToString();
			
			m_armorBattleUse.SetBattleUseProgressMeter(
				m_playerEquippedZombieConfig.MyArmor.CurrentLevelTotalSlots,
				m_playerEquippedZombieConfig.MyArmor.BattleSlots,
				null);
		
			if((m_playerEquippedZombieConfig.MyArmor.CurrentLevelTotalSlots
				 -m_playerEquippedZombieConfig.MyArmor.BattleSlots) > 0)
			{
				m_btnArmorRecharge.SetPrice(m_playerEquippedZombieConfig.MyArmor.CurrentBattleUse.RefilTimerCost);
				
				cost +=  GetCost(m_playerEquippedZombieConfig.MyArmor.CurrentBattleUse.RefilTimerCost);

			}
			else
			{
				isAllEquipmentSatisfied = true;
				m_btnArmorRecharge.gameObject.SetActive(false);
			}
		}
		
		if(m_playerEquippedZombieConfig.MyWeapon == null)
		{
			m_weaponNotEquipped.SetActive(true);
			m_weaponDurability.SetActive(false);
			
			isAllEquipmentSatisfied = true;
		}
		else
		{
			m_weaponNotEquipped.SetActive(false);
			m_weaponDurability.SetActive(true);
			
			m_labWeaponName.text = I2.Loc.ScriptLocalization.Get(m_playerEquippedZombieConfig.MyWeapon.Name).ToUpper();
			
			m_labWeaponLvl.text = I2.Loc.ScriptLocalization.Get("KEY_LVL") + " "+(m_playerEquippedZombieConfig.MyWeapon.CurrentUpgrade.LevelIndex +1).ToString();
			
			m_weaponBattleUse.SetBattleUseProgressMeter(
				m_playerEquippedZombieConfig.MyWeapon.CurrentLevelTotalSlots,
				m_playerEquippedZombieConfig.MyWeapon.BattleSlots,
				null);
			
			if((m_playerEquippedZombieConfig.MyWeapon.CurrentLevelTotalSlots
			    -m_playerEquippedZombieConfig.MyWeapon.BattleSlots) > 0)
			{
				m_btnWeaponRecharge.SetPrice(m_playerEquippedZombieConfig.MyWeapon.CurrentBattleUse.RefilTimerCost);
				
				cost +=  GetCost(m_playerEquippedZombieConfig.MyWeapon.CurrentBattleUse.RefilTimerCost);
			}
			else
			{
				isAllEquipmentSatisfied = true;
				m_btnWeaponRecharge.gameObject.SetActive(false);
			}
		}
		
		if(!isAllEquipmentSatisfied)
		{
			m_btnRechargeAll.gameObject.SetActive(true);

			// The combined price takes its currency type from the armor's refill cost. Armor is
			// non-null here because this branch needs both items equipped.
			eCurrencyType currType = m_btnRechargeAll.CheckCurrencyType(
				m_playerEquippedZombieConfig.MyArmor.CurrentBattleUse.RefilTimerCost);

			m_btnRechargeAll.SetPrice(cost, currType);
		}
		else
		{
			m_btnRechargeAll.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns the gold amount unless GoldCoins cast to int equals -10, in which case it returns
	/// the silver amount.
	/// </summary>
	private int GetCost(CurrencyHolder a_currency)
	{
		if((int)a_currency.GoldCoins != -10)
		{
			return (int)a_currency.GoldCoins;
		}
		
		return (int)a_currency.SilverCoins;
	}

	public void OnRechargeWeaponClicked()
	{
		if(m_onRechargeClicked != null)
		{
			m_onRechargeClicked(m_playerEquippedZombieConfig.MyWeapon);
		}
		
		SetScreen();
	}
	
	public void OnRechargeArmorClicked()
	{
		if(m_onRechargeClicked != null)
		{
			m_onRechargeClicked(m_playerEquippedZombieConfig.MyArmor);
		}
		
		SetScreen();
	}
	
	/// <summary>
	/// The weapon is passed before the armor, and the screen is rebuilt afterwards.
	/// </summary>
	public void OnRechargeAllClicked()
	{
		if(m_onRechargeClicked != null)
		{
			m_onRechargeClicked(m_playerEquippedZombieConfig.MyWeapon);
			
			m_onRechargeClicked(m_playerEquippedZombieConfig.MyArmor);

		}
		
		SetScreen();
	}
}
