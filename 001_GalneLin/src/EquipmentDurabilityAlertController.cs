/*
 * After a result screen, checks whether the selected zombie's armor or weapon has no battle slots
 * left. If so, it opens an insufficient-durability popup and forwards that popup's recharge click
 * to the callback set through RechargeClicked. The return value tells the caller whether the popup
 * was scheduled.
 */
using UnityEngine;
using GalneLin;

public class EquipmentDurabilityAlertController : MonoBehaviour 
{
	[SerializeField]
	private float m_timeForEquipmentDurabilityPopup = 0.0001f;

	private MainMenuUIController m_uiController;

	private MyDelegates.DelegateVoidSingleParam<Equipment> m_onRechargeClicked;

	public MainMenuUIController MainMenuController
	{
		set
		{
			m_uiController = value;
		}
	}

	public MyDelegates.DelegateVoidSingleParam<Equipment> RechargeClicked
	{
		set
		{
			m_onRechargeClicked = value;
		}
	}

	void OnDestroy()
	{
		m_onRechargeClicked = null;
	}

	/// <summary>
	/// Returns false for any state other than RESULT. The controller passed here replaces any set
	/// through MainMenuController and is the one used to create the popup.
	/// </summary>
	public bool CheckForInsufficientDurabilityAlertForEquipment(GalneLin.eMenuStates a_state, MainMenuUIController a_uiController)
	{
		m_uiController = a_uiController;
		
		if(a_state == GalneLin.eMenuStates.RESULT)
		{
			AbstractZombieConfig l_selectedZomConfig = GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;

			if(CheckEquippedEquipmentDurability(l_selectedZomConfig.MyArmor) || 
				CheckEquippedEquipmentDurability(l_selectedZomConfig.MyWeapon))
			{
				SetInsufficientDurabilityPopup();
				return true;
			}
		}

		return false;
	}

	private bool CheckEquippedEquipmentDurability(Equipment a_equipment)
	{
		// Missing equipment never triggers the alert; zero or negative battle slots do.
		if(a_equipment != null)
		{
			if(a_equipment.BattleSlots <= 0)
			{
				return true;
			}
		}

		return false;
	}

	private void SetInsufficientDurabilityPopup()
	{
		// Invoke schedules the creation by method name, so the popup appears after the current
		// call returns, and renaming that method would stop it from appearing.
		Invoke ("CreateInsufficientDurabilityPopup", 0f);
	}

	private void CreateInsufficientDurabilityPopup()
	{
		// The popup is created by name and cast to InsufficientDurabilityAlert, and its recharge
		// event is routed back through OnRechargeClicked.
		InsufficientDurabilityAlert l_popup = m_uiController.PopupManager.CreatePop ("InsufficientArmorWeaponDurability", ePopupType.BYUSER, true) as InsufficientDurabilityAlert;
		l_popup.RechargeClicked = OnRechargeClicked;
	}

	private void OnRechargeClicked(Equipment a_equipItem)
	{
		if(m_onRechargeClicked != null)
		{
			m_onRechargeClicked(a_equipItem);
		}
	}
}
