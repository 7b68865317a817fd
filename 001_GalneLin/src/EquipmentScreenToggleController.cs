/*
 * Switches an equipment store entry between its locked, purchasable, owned-compatible, equipped
 * and non-compatible panels. SetButton sets the state and fills prices through
 * SetButtonPricesText, and RegisterEvent wires the click handlers; OnDisable clears them again.
 * During the weapon or armor first-time tutorial, NonPurchaseEvent reports the locked,
 * non-purchased or equipped state to listeners.
 */
using UnityEngine;
using GalneLin;

public class EquipmentScreenToggleController : MonoBehaviour
{
	//States-Weapon/Suits
	[SerializeField]
	private GameObject m_lockRoot;
	[SerializeField]
	private UIBuyBtnHandler m_lockBuyBtnHard;
	[SerializeField]
	private UIBuyBtnHandler m_lockBuyBtnSoft;
	public GameObject m_labLockedRoot;
	[SerializeField]
	private UIGrid m_lockGrid;

	[SerializeField]
	private GameObject m_equippedRoot;
	[SerializeField]
	private GameObject m_equippedBtn;

	[SerializeField]
	private GameObject m_unlockRoot;
	[SerializeField]
	private UIBuyBtnHandler m_unlockBuyBtnHard;
	[SerializeField]
	private UIBuyBtnHandler m_unlockBuyBtnSoft;
	[SerializeField]
	private UIGrid m_unlockGrid;

	/// <summary>
	/// Invoked from SetButton with the state just shown, and only while a weapon or armor tutorial
	/// flag on GameManager is set.
	/// </summary>
	public System.Action<eStoreItemState> NonPurchaseEvent;

	[SerializeField]
	private GameObject m_ownedCompatibleRoot;
	[SerializeField]
	private GameObject m_equipBtn;

	[SerializeField]
	private GameObject m_nonCompatibleRoot;
	[SerializeField]
	private UILabel m_nonCompatibleText;

	//Passive-Weapon/Armor
	[SerializeField]
	private GameObject m_passiveRoot;
	[SerializeField]
	private UILabel m_PassiveInfo;
	void OnDisable()
	{
		// Clears onClick on the lock hard-buy, equip and both unlock buy buttons, so handlers do
		// not carry over to the next item shown.
		DeleteEvent(m_lockBuyBtnHard.gameObject);
		DeleteEvent(m_equipBtn);
		DeleteEvent(m_unlockBuyBtnHard.gameObject);
		DeleteEvent(m_unlockBuyBtnSoft.gameObject);
	}

	/// <summary>
	/// Assigns rather than adds the handler, so each call replaces whatever onClick the button had;
	/// a null object is skipped.
	/// </summary>
	protected void AddEvent( GameObject a_object , UIEventListener.VoidDelegate methodName )
	{
		if( a_object != null)
		{
			UIEventListener.Get(a_object).onClick = methodName;
		}
	}

	protected void DeleteEvent(GameObject a_object)
	{
		if( a_object != null)
		{
			UIEventListener.Get(a_object).onClick = null;
		}
	}


	/// <summary>
	/// Activates the panel root that matches the state and hides the others; the Locked state also
	/// shows the lab-locked root, and the passive panel is hidden for every state.
	/// </summary>
	public void SetButton( eStoreItemState a_currentState , Equipment a_equipment )
	{
		m_passiveRoot.SetActive(false);
		SetButtonPricesText(a_currentState,a_equipment);
		switch (a_currentState) {
		case eStoreItemState.Locked:
		{
			m_lockRoot.SetActive(true);
			m_labLockedRoot.SetActive(true);
			m_unlockRoot.SetActive(false);
			m_ownedCompatibleRoot.SetActive(false);
			m_nonCompatibleRoot.SetActive(false);
			m_equippedRoot.SetActive(false);
	  		break;
		}
		case eStoreItemState.OwnedCompatible:
		{
			m_labLockedRoot.SetActive(false);
			m_labLockedRoot.SetActive(false);
			m_lockRoot.SetActive(false);
			m_unlockRoot.SetActive(false);
			m_ownedCompatibleRoot.SetActive(true);
			m_nonCompatibleRoot.SetActive(false);
			m_equippedRoot.SetActive(false);
			break;
		}
		case eStoreItemState.Equiped:
		{
			m_labLockedRoot.SetActive(false);
			m_lockRoot.SetActive(false);
			m_unlockRoot.SetActive(false);
			m_ownedCompatibleRoot.SetActive(false);
			m_nonCompatibleRoot.SetActive(false);
			m_equippedRoot.SetActive(true);
			break;
		}
		case eStoreItemState.NonPurchased:
		{
			m_lockRoot.SetActive(false);
			m_labLockedRoot.SetActive(false);
			m_unlockRoot.SetActive(true);
			m_ownedCompatibleRoot.SetActive(false);
			m_nonCompatibleRoot.SetActive(false);
			m_equippedRoot.SetActive(false);
			break;
		}
		case eStoreItemState.OwnedNonCompatible:
		{
			m_lockRoot.SetActive(false);
			m_labLockedRoot.SetActive(false);
			m_unlockRoot.SetActive(false);
			m_ownedCompatibleRoot.SetActive(false);
			m_nonCompatibleRoot.SetActive(true);
			m_equippedRoot.SetActive(false);
			// The localization key is chosen by casting the equipment's ZombieType to an int index
			// into KEY_CLASS_ONLY, so the enum order must match that array.
			m_nonCompatibleText.text = I2.Loc.ScriptLocalization.Get(StringIdentifier.KEY_CLASS_ONLY[(int)a_equipment.ZombieType]);
			break;
		}
		} 
		if( a_currentState == eStoreItemState.Equiped ||
		   a_currentState == eStoreItemState.NonPurchased ||
		   a_currentState == eStoreItemState.Locked )
		{
			if(NonPurchaseEvent!=null)
			{
				if(GameManager.Instance.ISZombieWeaponFTUE || GameManager.Instance.ISZombieArmorFTUE)
				{
					NonPurchaseEvent(a_currentState);
				}
			}
		}
	}

	/// <summary>
	/// Locked items are priced from DirectCost and show the required wrangler level on the
	/// soft-currency button; non-purchased items use Cost. Coin amounts are cast to int. Enabling
	/// each grid and calling Reposition lays its buttons out again, and other states leave prices
	/// untouched.
	/// </summary>
	public void SetButtonPricesText( eStoreItemState a_currentState , Equipment a_equipment)
	{
		switch (a_currentState) {
		case eStoreItemState.Locked:
		{
			m_lockBuyBtnSoft.SetPrice((int)a_equipment.DirectCost.SilverCoins,eCurrencyType.CURRENCY_SILVER_COINS);
			m_lockBuyBtnSoft.SetWranglerLvlOnBtn(a_equipment.WranglerLevelReq);
			m_lockBuyBtnHard.SetPrice((int)a_equipment.DirectCost.GoldCoins,eCurrencyType.CURRENCY_GOLD_COINS); 
			m_lockGrid.enabled = true;
			m_lockGrid.Reposition();
			break;
		}
		case eStoreItemState.NonPurchased:
		{
			m_unlockBuyBtnHard.SetPrice((int)a_equipment.Cost.GoldCoins,eCurrencyType.CURRENCY_GOLD_COINS);
			m_unlockBuyBtnSoft.SetPrice((int)a_equipment.Cost.SilverCoins,eCurrencyType.CURRENCY_SILVER_COINS);
			m_unlockGrid.enabled = true;
			m_unlockGrid.Reposition();
			break;
		}
		case eStoreItemState.OwnedCompatible:
		{
			break;
		}
		}

	}

	/// <summary>
	/// Only the buttons of the given state get a handler: a locked item offers hard-currency
	/// purchase alone, a non-purchased one both currencies, an owned-compatible one equip and an
	/// equipped one unequip. OwnedNonCompatible registers nothing.
	/// </summary>
	public void RegisterEvent( eStoreItemState a_currentState ,UIEventListener.VoidDelegate a_buySoft, UIEventListener.VoidDelegate a_buyHard, UIEventListener.VoidDelegate a_equip, UIEventListener.VoidDelegate a_unEquip)
	{
		switch (a_currentState) {
		case eStoreItemState.Locked:
		{
			AddEvent(m_lockBuyBtnHard.gameObject,a_buyHard);
			break;
		}
		case eStoreItemState.OwnedCompatible:
		{
			AddEvent(m_equipBtn,a_equip);
			break;
		}
		case eStoreItemState.NonPurchased:
		{
			AddEvent(m_unlockBuyBtnHard.gameObject,a_buyHard);
			AddEvent(m_unlockBuyBtnSoft.gameObject,a_buySoft);
			break;
		}
		case eStoreItemState.Equiped:
		{
			AddEvent(m_equippedBtn,a_unEquip);
			break;
		}
		}
	}

	/// <summary>
	/// Looks up the passive description by localization key and writes it to the passive info
	/// label.
	/// </summary>
	private void SetPassiveText(string a_passiveMsgKey)
	{
		m_PassiveInfo.text = I2.Loc.ScriptLocalization.Get(a_passiveMsgKey);
	}
}
