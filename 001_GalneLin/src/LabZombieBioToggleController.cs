/*
 * Drives the buttons of a zombie card in the lab store: for each store state one of four button
 * groups is shown, its click handlers are wired, and its prices and wrangler level are written.
 * Callers pass the same eStoreItemState to SelectButtonSet, RegisterEvent and SetButtonPrices or
 * SetMeleePackPrices so that the visible group, its handlers and its prices match. Handlers are
 * assigned rather than added, so each button holds at most one click delegate, and OnDisable
 * clears all five.
 */
using UnityEngine;
using GalneLin;

public class LabZombieBioToggleController : MonoBehaviour
{
	#region Member Variables

	[SerializeField]
	private	UISprite			m_armorTexture;
	[SerializeField]
	private	UISprite			m_weaponTexture;
	[SerializeField]
	private GameObject			m_meleePackLabel;
	[SerializeField]
	private GameObject			m_equipBtnRoot;
	[SerializeField]
	private GameObject			m_purchasedBtnSetRoot;
	[SerializeField]
	private GameObject			m_equipPurchased;
	[SerializeField]
	private GameObject			m_nonPurchasedBtnSetRoot;
	[SerializeField]
	private UIGrid				m_nonPurchasedGrid;
	[SerializeField]
	private UIBuyBtnHandler		m_softNonPurchased;
	[SerializeField]
	private UIBuyBtnHandler		m_hardNonPurchased;
	[SerializeField]
	private GameObject			m_lockBtnSetRoot;
	[SerializeField]
	private GameObject			m_lockMsgRoot;
	[SerializeField]
	private UIBuyBtnHandler		m_buyHardLock;
	[SerializeField]
	private UIBuyBtnHandler		m_buySoftLock;
	[SerializeField]
	private UIGrid				m_lockGrid;

	#endregion

	#region Member Functions

	#region Unity API

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clearing here means a card re-enabled for another state keeps no handler from its last
	/// state, and buttons the next RegisterEvent leaves unwired do nothing on click.
	/// </summary>
	void OnDisable(){

		DeleteEvent(m_equipPurchased);
		DeleteEvent(m_buyHardLock.gameObject);
		DeleteEvent(m_buySoftLock.gameObject);
		DeleteEvent(m_hardNonPurchased.gameObject);
		DeleteEvent(m_softNonPurchased.gameObject);
	}


	#endregion

	/// <summary>
	/// A second call for the same button replaces the earlier handler, and a null object is
	/// skipped.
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

	/// <summary>
	/// Equiped wires no button, and states not listed leave all handlers as they were. Locked wires
	/// only the gold-priced lock button, and a_softClicked is used only for NonPurchased.
	/// </summary>
	public void RegisterEvent( eStoreItemState a_currentState , UIEventListener.VoidDelegate a_equipDelegate,
		                        UIEventListener.VoidDelegate a_hardClicked, UIEventListener.VoidDelegate a_softClicked)
	{
		switch(a_currentState)
		{
		case eStoreItemState.Locked:
			AddEvent(m_buyHardLock.gameObject,a_hardClicked);
		break;

		case eStoreItemState.OwnedCompatible:
			AddEvent(m_equipPurchased,a_equipDelegate);
			break;

		case eStoreItemState.Equiped:
			break;

		case eStoreItemState.NonPurchased:
			AddEvent(m_hardNonPurchased.gameObject,a_hardClicked);
			AddEvent(m_softNonPurchased.gameObject,a_softClicked);
			break;
		}

	}

	protected void SetActiveBtn(GameObject a_btnGO , bool a_flag)
	{
		a_btnGO.SetActive(a_flag);
	}

	protected void EnableButton(GameObject a_btnGO, bool a_flag)
	{
		a_btnGO.GetComponent<UIButton>().enabled = a_flag;
	}


	/// <summary>
	/// Each listed state shows one of the four roots and hides the other three. Any other state
	/// leaves their visibility unchanged. The melee pack label follows a_isMeleePack in every case.
	/// </summary>
	public void SelectButtonSet( eStoreItemState a_currentState, bool a_isMeleePack = false)
	{
		switch(a_currentState)
		{
		case eStoreItemState.Locked:
			SetActiveBtn(m_lockBtnSetRoot,true);
			SetActiveBtn(m_purchasedBtnSetRoot,false);
			SetActiveBtn(m_nonPurchasedBtnSetRoot,false);
			SetActiveBtn(m_equipBtnRoot,false);
			break;

		case eStoreItemState.OwnedCompatible:
			SetActiveBtn(m_lockBtnSetRoot,false);
			SetActiveBtn(m_purchasedBtnSetRoot,true);
			SetActiveBtn(m_nonPurchasedBtnSetRoot,false);
			SetActiveBtn(m_equipBtnRoot,false);
			break;

		case eStoreItemState.Equiped:
			SetActiveBtn(m_lockBtnSetRoot,false);
			SetActiveBtn(m_purchasedBtnSetRoot,false);
			SetActiveBtn(m_nonPurchasedBtnSetRoot,false);
			SetActiveBtn(m_equipBtnRoot,true);
			break;

		case eStoreItemState.NonPurchased:
			SetActiveBtn(m_lockBtnSetRoot,false);
			SetActiveBtn(m_purchasedBtnSetRoot,false);
			SetActiveBtn(m_nonPurchasedBtnSetRoot,true);
			SetActiveBtn(m_equipBtnRoot,false);

			break;
		}

		if(a_isMeleePack)
		{
			m_meleePackLabel.SetActive(true);
		}
		else
		{
			m_meleePackLabel.SetActive(false);
		}
	}

	/// <summary>
	/// An icon gets the enable colour when its slot in the config is filled and the disable colour
	/// when that slot is null.
	/// </summary>
	public	void	SetArmorWeaponIcons(AbstractZombieConfig a_config , LabManagerController a_labController)
	{
		if(a_config.MyArmor != null)
		{
			m_armorTexture.color = a_labController.EquipmentIconEnableColor;
		}
		else
		{
			m_armorTexture.color = a_labController.EquipmentIconDisableColor;
		}

		if(a_config.MyWeapon != null)
		{
			m_weaponTexture.color = a_labController.EquipmentIconEnableColor;
		}
		else
		{
			m_weaponTexture.color = a_labController.EquipmentIconDisableColor;
		}
	}

	/// <summary>
	/// Locked cards show DirectCost plus the wrangler level needed, and non-purchased cards show
	/// Cost. Silver goes on the soft button and gold on the hard one, each cast to int. Reposition
	/// follows the price writes so the grid lays out the updated buttons. Other states change
	/// nothing.
	/// </summary>
	public void SetButtonPrices(eStoreItemState a_currentState , AbstractZombieConfig a_zombieConfig)
	{
		switch(a_currentState)
		{
		case eStoreItemState.Locked:
			m_buySoftLock.SetPrice((int)a_zombieConfig.MyZombie.DirectCost.SilverCoins, GalneLin.eCurrencyType.CURRENCY_SILVER_COINS);
			m_buySoftLock.SetWranglerLvlOnBtn(a_zombieConfig.MyZombie.ReqWranglerLevel);
			m_buyHardLock.SetPrice((int)a_zombieConfig.MyZombie.DirectCost.GoldCoins, GalneLin.eCurrencyType.CURRENCY_GOLD_COINS);
			m_lockGrid.Reposition();
			break;

		case eStoreItemState.NonPurchased:
			m_hardNonPurchased.SetPrice((int)a_zombieConfig.MyZombie.Cost.GoldCoins, GalneLin.eCurrencyType.CURRENCY_GOLD_COINS);
			m_softNonPurchased.SetPrice((int)a_zombieConfig.MyZombie.Cost.SilverCoins, GalneLin.eCurrencyType.CURRENCY_SILVER_COINS);
			m_nonPurchasedGrid.Reposition();
			break;
			
		}
	}

	/// <summary>
	/// The amounts come from a_currency instead of the zombie's costs, but the wrangler level still
	/// comes from the zombie config.
	/// </summary>
	public void SetMeleePackPrices(eStoreItemState a_currentState , AbstractZombieConfig a_zombieConfig, GalneLin.CurrencyHolder a_currency)
	{
		
		switch(a_currentState)
		{
		case eStoreItemState.Locked:
			m_buySoftLock.SetPrice((int)a_currency.SilverCoins, GalneLin.eCurrencyType.CURRENCY_SILVER_COINS);
			m_buySoftLock.SetWranglerLvlOnBtn(a_zombieConfig.MyZombie.ReqWranglerLevel);
			m_buyHardLock.SetPrice((int)a_currency.GoldCoins, GalneLin.eCurrencyType.CURRENCY_GOLD_COINS);
			m_lockGrid.Reposition();
			break;
			
		case eStoreItemState.NonPurchased:
			m_hardNonPurchased.SetPrice((int)a_currency.GoldCoins, GalneLin.eCurrencyType.CURRENCY_GOLD_COINS);
			m_softNonPurchased.SetPrice((int)a_currency.SilverCoins, GalneLin.eCurrencyType.CURRENCY_SILVER_COINS);
			m_nonPurchasedGrid.Reposition();
			break;
			
		}
	}

	/// <summary>
	/// This only shows the message root; nothing in this class hides it again.
	/// </summary>
	public void SetLockMessage(int a_wrngLvlReq)
	{
		m_lockMsgRoot.SetActive(true);
		m_buySoftLock.SetWranglerLvlOnBtn(a_wrngLvlReq);
	}

	#endregion
}
