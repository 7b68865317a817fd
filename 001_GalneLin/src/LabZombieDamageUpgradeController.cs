/*
 * Runs the damage upgrade panel for the zombie shown in the lab. It shows a progress bar for the
 * zombie's damage and, once the bar is clicked, a bottom panel with silver and gold buy buttons, a
 * delivery timer with a finish button, a lock message or a full message. SetPanel must run first,
 * since it stores the LabManager that every other method reads through
 * SelectedZombieConfigOnScreen. Purchases go through LabManager, and ResetScreenOnPurchase then
 * redraws the bar and panel. While an upgrade is in delivery, Update feeds its remaining time to
 * the bar until the zombie's current damage level reaches it.
 */
using UnityEngine;

public class LabZombieDamageUpgradeController : MonoBehaviour
{
	[SerializeField]
	private Color 					m_borderHightLightColor;
	[SerializeField]
	private Color 					m_borderNormalColor;
	[SerializeField]
	private	UpgradeBarStructure		m_upgradeBarStructure;
	[SerializeField]
	private GameObject				m_healthPowerRoot;
	[SerializeField]
	private GameObject 				m_buyBtnSoftHealthPowerUpgrade;
	[SerializeField]
	private GameObject				m_buyLabSoftHealthPowerUpgrade;
	[SerializeField]
	private GameObject 				m_buyBtnHardHealthPowerUpgrade;
	[SerializeField]
	private GameObject				m_buyLabHardHealthPowerUpgrade;
	[SerializeField]
	private GameObject				m_stopTimerRoot;
	[SerializeField]
	private GameObject				m_stopTimerMessage;
	[SerializeField]
	private GameObject				m_stopTimerBtn;
	[SerializeField]
	private GameObject				m_stopTimerLab;
	[SerializeField]
	private GameObject				m_lockUpgradeRoot;
	[SerializeField]
	private GameObject				m_labUpgradeLockMsg;
	[SerializeField]
	private GameObject				m_BG;

	private int						m_upgradeBaseValue;
	private	int						m_maxUpgradeValue;
	private	bool					m_isTimerOn;
	private	LabManager				m_manager;

	/// <summary>
	/// Holds the upgrade in delivery. Update compares it with the zombie's current damage upgrade
	/// level to tell when delivery has ended.
	/// </summary>
	private GalneLin.UpgradeBase		m_currentUpgrade;

	private eStoreItemState			m_zombieStoreState;
	
	MyDelegates.DelegateVoid		m_onUpgradeSelected; 
	
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While the tracked upgrade is not yet the current level, the bar shows the next upgrade's
		// remaining delivery time. Once it is, the timer stops and the bar and panel are rebuilt
		// for the following step.
		if(m_isTimerOn)
		{
			if(m_currentUpgrade != m_manager.SelectedZombieConfigOnScreen.MyZombie.CurrentDamageUpgradeLevel)
			{
				float _time = m_manager.SelectedZombieConfigOnScreen.MyZombie.NextDamageUpgrade.GetDeliveryTimerRemaining();
				m_upgradeBarStructure.UpdateAndGetTimer(m_manager.SelectedZombieConfigOnScreen.MyZombie.NextDamageUpgrade.DeliveryTimer, _time);
			}
			else
			{
				m_isTimerOn = false;
				ResetScreenOnPurchase();
			}
		}
	}

	/// <summary>
	/// Hides every part of the bottom panel, so it stays closed until it is built again.
	/// </summary>
	void OnDisable()
	{
		DeActiveUpgradeEventPanel();
	}

	/// <summary>
	/// Handlers are cleared only here and not on disable, so hiding the panel keeps them.
	/// </summary>
	void OnDestroy()
	{
		DeleteEvent(m_buyBtnSoftHealthPowerUpgrade);
		DeleteEvent(m_buyBtnHardHealthPowerUpgrade);
		DeleteEvent(m_stopTimerBtn);

		m_onUpgradeSelected = null;
	}
	
	/// <summary>
	/// Clears the timer for the newly shown zombie and reads its max damage upgrade value once. The
	/// bar becomes clickable only for owned or equipped states.
	/// </summary>
	public void SetPanel(eStoreItemState a_state , LabManager a_manager , MyDelegates.DelegateVoid a_onUpgradeSelected)
	{
		m_zombieStoreState = a_state;

		m_manager = a_manager;
		m_isTimerOn = false;
		m_currentUpgrade = null;
		m_maxUpgradeValue = m_manager.SelectedZombieConfigOnScreen.MyZombie.MaxDamageUpgradeValue;
        m_onUpgradeSelected = a_onUpgradeSelected;
		SetUpgradeScreenPurchasedNonPurchased();

	}

	public void ResetUpgradePanelOnLeaving()
	{
		SetPurchasedProgressBar();
		DeActiveUpgradeEventPanel();
	}
	
	public void ResetScreenOnPurchase()
	{
		SetSelectedProgressBar();
		SetUpgradeEventPanel();
	}
	
	
	/// <summary>
	/// Owned and equipped states pass OnClicked so the bar opens the panel. NonPurchased and Locked
	/// get a bar without a handler, and any other state draws nothing.
	/// </summary>
	private void SetUpgradeScreenPurchasedNonPurchased()
	{
		switch(m_zombieStoreState)
		{
		case eStoreItemState.OwnedCompatible:
		case eStoreItemState.OwnedNonCompatible:
		case eStoreItemState.Equiped:
			SetPurchasedProgressBar();
			break;
		case eStoreItemState.NonPurchased:
		case eStoreItemState.Locked:
			SetNonPurchasedProgressBar();
			break;
		}

	}
	
	private void SetNonPurchasedProgressBar()
	{
		m_upgradeBarStructure.SetActive = true;
		m_upgradeBarStructure.SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxDamageProgressBarValue,
		                                     m_manager.SelectedZombieConfigOnScreen.MyZombie.Damage,
	                                     	 m_maxUpgradeValue);
	}

	private void SetPurchasedProgressBar()
	{
		m_upgradeBarStructure.SetActive = true;
		m_upgradeBarStructure.SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxDamageProgressBarValue,
		                                     m_manager.SelectedZombieConfigOnScreen.MyZombie.Damage,
		                                     m_maxUpgradeValue,
		                                     onClicked : new UIEventListener.VoidDelegate(OnClicked));
	}
	
	/// <summary>
	/// Also arms the timer when the next upgrade is purchased but not yet delivered.
	/// </summary>
	private void SetSelectedProgressBar()
	{
		m_upgradeBarStructure.SetActive = true;
		m_upgradeBarStructure.SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxDamageProgressBarValue,
		                                     m_manager.SelectedZombieConfigOnScreen.MyZombie.Damage,
		                                     m_maxUpgradeValue,
		                                     m_manager.SelectedZombieConfigOnScreen.MyZombie.NextDamageUpgradeValue,
		                                     onClicked : new UIEventListener.VoidDelegate(OnClicked));
		SetTimer(m_manager.SelectedZombieConfigOnScreen.MyZombie.NextDamageUpgrade);
	}
	
	private void DeActiveUpgradeEventPanel()
	{
		m_BG.SetActive(false);
		m_healthPowerRoot.SetActive(false);
		m_lockUpgradeRoot.SetActive(false);
		m_stopTimerRoot.SetActive(false);

	}
	
	/// <summary>
	/// This only arms the timer. Update, OnStopTimerClicked and SetPanel are the only places that clear it.
	/// </summary>
	public void SetTimer(GalneLin.UpgradeBase a_upgrade)
	{
		if(a_upgrade != null && a_upgrade.IsPurchased && !a_upgrade.IsDelivered)
		{
			m_currentUpgrade = a_upgrade;
			m_isTimerOn = true;
		}
	}
	
	
	/// <summary>
	/// No next upgrade means the zombie is fully upgraded, and a locked one shows the wrangler
	/// level needed. An unlocked one shows the timer and its finish price while purchased but
	/// undelivered, and otherwise both buy buttons with their prices.
	/// </summary>
	private void SetUpgradeEventPanel()
	{
		GalneLin.UpgradeBase _upgrade = m_manager.SelectedZombieConfigOnScreen.MyZombie.NextDamageUpgrade; 
		
		if(_upgrade != null && !_upgrade.IsLocked )
		{
			if(_upgrade.IsPurchased && !_upgrade.IsDelivered)
			{
				SetBottomPanel(UpdateStates.Timer);
				
				RegisterEventForTimer(new UIEventListener.VoidDelegate(OnStopTimerClicked));

				SetTimerPriceForHealthDamage(_upgrade.DeliveryTimerCost);
				
			}
			else
			{
				SetBottomPanel(UpdateStates.UpdatePossible);
				RegisterEventForHealth(new UIEventListener.VoidDelegate(OnUpgradeClicked),new UIEventListener.VoidDelegate(OnUpgradeNowClicked));
				SetHealthDamageUpgradeBtnPrices(_upgrade.Cost);
			}
		}
		else if(_upgrade == null)
		{
			SetBottomPanel(UpdateStates.UpdateFull);
		}
		else 
		{
			SetBottomPanel(UpdateStates.Lock_Msg);
		}
	}

	/// <summary>
	/// The outside callback runs first, then the panel is built and the bar shows the next upgrade
	/// value.
	/// </summary>
	private void OnClicked(GameObject a_obj)
	{
        if(m_onUpgradeSelected != null)
        {
            m_onUpgradeSelected();
        }
		SetUpgradeEventPanel();
		SetSelectedProgressBar();
		
	}
	
	/// <summary>
	/// Nothing changes unless the silver purchase succeeds. A purchase that starts a delivery timer
	/// arms it before the screen is rebuilt.
	/// </summary>
	private void OnUpgradeClicked(GameObject a_obj)
	{
		if( m_manager.UpdateZombieDamage(GalneLin.eCurrencyType.CURRENCY_SILVER_COINS) )
		{
			if(m_manager.NextDamageUpgradeZombies != null && m_manager.NextDamageUpgradeZombies.IsPurchased && m_manager.NextDamageUpgradeZombies.DeliveryTimer != 0)
				SetTimer(m_manager.NextDamageUpgradeZombies);
			ResetScreenOnPurchase();
			
		}
	}
	/// <summary>
	/// Gold purchase. The timer is not armed here; the rebuild in ResetScreenOnPurchase decides
	/// from the upgrade's state.
	/// </summary>
	private void OnUpgradeNowClicked(GameObject a_obj)
	{
		if( m_manager.UpdateZombieDamage(GalneLin.eCurrencyType.CURRENCY_GOLD_COINS) )
		{
			ResetScreenOnPurchase();

		}
	}
	
	private void OnTimeOver(int type)
	{
		
	}
	
	/// <summary>
	/// Clears the timer flag, delivers the upgrade at once and rebuilds the screen, which arms the
	/// timer again only if the next upgrade is in delivery.
	/// </summary>
	private void OnStopTimerClicked(GameObject a_obj)
	{
		m_isTimerOn = false;
		m_manager.DeliverZombieUpgrade(m_manager.NextDamageUpgradeZombies);
		ResetScreenOnPurchase();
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
	
	public void RegisterEventForHealth(UIEventListener.VoidDelegate a_upgrade , UIEventListener.VoidDelegate a_immediateUpgrade)
	{
		AddEvent(m_buyBtnSoftHealthPowerUpgrade,a_upgrade);	
		AddEvent(m_buyBtnHardHealthPowerUpgrade,a_immediateUpgrade);	
	}
	
	public void RegisterEventForTimer(UIEventListener.VoidDelegate a_stopTimer)
	{
		AddEvent(m_stopTimerBtn,a_stopTimer);	
	}
	
	/// <summary>
	/// When the gold amount cast to int is anything other than -9, the gold amount is shown;
	/// otherwise the silver amount is shown.
	/// </summary>
	private void SetLabelOnCurrencyCheck(UILabel a_label , GalneLin.CurrencyHolder a_currency)
	{
		if((int)a_currency.GoldCoins != -9)
		{
			a_label.text = string.Empty + a_currency.GoldCoins ;
		}
		else
		{
			a_label.text  =  string.Empty + a_currency.SilverCoins ;
		}

	}

	public	void	SetHealthDamageUpgradeBtnPrices(GalneLin.CurrencyHolder a_currency)
	{
		m_buyLabHardHealthPowerUpgrade.GetComponent<UILabel>().text = string.Empty + a_currency.GoldCoins;
		m_buyLabSoftHealthPowerUpgrade.GetComponent<UILabel>().text = string.Empty + a_currency.SilverCoins;
	}
	
	public void SetTimerPriceForHealthDamage(GalneLin.CurrencyHolder a_currency)
	{
		SetLabelOnCurrencyCheck(m_stopTimerLab.GetComponent<UILabel>() , a_currency);
	}

	/// <summary>
	/// Each state turns on m_BG and one of the three content roots. UpdateFull and Lock_Msg share
	/// m_lockUpgradeRoot and differ only in its text. Lock_Msg reads NextDamageUpgrade, and
	/// SetUpgradeEventPanel only reaches that case when NextDamageUpgrade is not null.
	/// </summary>
	private void SetBottomPanel(UpdateStates a_currentState)
	{
		switch(a_currentState)
		{
		case UpdateStates.UpdatePossible:
			m_BG.SetActive(true);
			m_healthPowerRoot.SetActive(true);
			m_lockUpgradeRoot.SetActive(false);
			m_stopTimerRoot.SetActive(false);
			break;
		case UpdateStates.UpdateFull:
			m_BG.SetActive(true);
			m_healthPowerRoot.SetActive(false);
			m_lockUpgradeRoot.SetActive(true);
			m_stopTimerRoot.SetActive(false);
			m_labUpgradeLockMsg.GetComponent<UILabel>().text = "Upgrade full!!";
			break;
		case UpdateStates.Lock_Msg:
			m_BG.SetActive(true);
			m_healthPowerRoot.SetActive(false);
			m_stopTimerRoot.SetActive(false);
			m_lockUpgradeRoot.SetActive(true);
			m_labUpgradeLockMsg.GetComponent<UILabel>().text = "Reach Wrangler level " + m_manager.SelectedZombieConfigOnScreen.MyZombie.NextDamageUpgrade.WranglerLevelReq + " to unlock";
			break;
		case UpdateStates.Timer:
			m_BG.SetActive(true);
			m_healthPowerRoot.SetActive(false);
			m_lockUpgradeRoot.SetActive(false);
			m_stopTimerRoot.SetActive(true);

			break;
		}
	}
}
