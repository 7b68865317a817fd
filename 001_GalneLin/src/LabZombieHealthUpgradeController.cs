/*
 * Runs the health-upgrade panel on the lab's zombie stats screen. SetPanel stores the store state,
 * stats controller and selection callback, and caches the zombie on screen and its maximum values.
 * It then draws the progress bars in one of three modes and picks the bottom panel to show. The
 * purchased and selected modes arm a delivery timer when the next health upgrade is bought but not
 * yet delivered. While the timer is on, Update redraws the countdown and the speed-up price each
 * frame until the zombie's current health level is the tracked upgrade, then finishes the delivery
 * on screen. The buy buttons go through LabManager.UpdateZombieHealth with silver or gold, and
 * they raise HealthUpGrade during the zombie upgrade FTUE.
 */
using System;
using UnityEngine;
using MyDelegates;
using I2.Loc;

public class LabZombieHealthUpgradeController : MonoBehaviour
{
	[SerializeField]
	private UpgradeBarStructure m_healthBarStructure;

	[SerializeField]
	private UpgradeBarStructure m_damageBarStructure;

	public TabController _controller;

	[SerializeField]
	private UIGrid m_healthPowerUpgradeBtnGrid;

	[SerializeField]
	private GameObject m_healthPowerRoot;

	[SerializeField]
	private UIBuyBtnHandler m_buyBtnSoftHealthPowerUpgrade;

	[SerializeField]
	private UIBuyBtnHandler m_buyBtnHardHealthPowerUpgrade;

	[SerializeField]
	private GameObject m_stopTimerRoot;

	[SerializeField]
	private GameObject m_stopTimerMessage;

	[SerializeField]
	private UIBuyBtnHandler m_stopTimerBtn;

	[SerializeField]
	private GameObject m_lockUpgradeRoot;

	[SerializeField]
	private GameObject m_labUpgradeLockMsg;

	[SerializeField]
	private UILabel m_lockBtnMsg;

	[SerializeField]
	private GameObject m_BG;

	[SerializeField]
	private GameObject m_upgradeFullRoot;

	private LabZombieStatsController m_statsController;

	private int m_upgradeBaseValue;

	private int m_maxHealthUpgradeValue;

	private int m_maxDamageUpgradeValue;

	/// <summary>
	/// Only SetTimer sets this flag. SetPanel, the completion branch of Update and
	/// OnStopTimerClicked clear it.
	/// </summary>
	private bool m_isTimerOn;

	private LabManager m_labManager;

	/// <summary>
	/// Update compares this object by reference with the zombie's CurrentHealthUpgradeLevel to tell
	/// when the delivery has happened.
	/// </summary>
	private GalneLin.UpgradeBase m_upgradeToBeDelivered;

	private eStoreItemState m_zombieStoreState;

	private DelegateVoid m_onUpgradeSelected;

	private GalneLin.Zombie m_zombieSelectedOnScreen;

	public Action ZombieFtueHealthUpGrade;

	public Action HealthUpGrade;

	private void Start()
	{
	}

	private void Update()
	{
		if (!m_isTimerOn)
		{
			return;
		}
		// Until the tracked upgrade becomes the current level, the remaining time and the
		// remaining cost from LabManager are redrawn every frame.
		if (m_upgradeToBeDelivered != m_zombieSelectedOnScreen.CurrentHealthUpgradeLevel)
		{
			float deliveryTimerRemaining = m_upgradeToBeDelivered.GetDeliveryTimerRemaining();
			string a_timer = m_healthBarStructure.UpdateAndGetTimer(m_upgradeToBeDelivered.DeliveryTimer, deliveryTimerRemaining);
			GalneLin.CurrencyHolder remainingCost = m_labManager.GetRemainingCost(m_upgradeToBeDelivered);
			SetTimerPriceForHealthDamage(remainingCost);
			SetUpgradeTimeOnLabel(a_timer);
		}
		else
		{
			// Clearing the flag first keeps the completion branch from running again on the next
			// frame.
			m_isTimerOn = false;
			// Completing the health delivery also forces the zombie's next damage upgrade, if
			// there is one, before the rating animation reads the new level.
			UpgradeOnTimeOver();
			STartZombieRatingAnim();
			// The bottom panel is rebuilt only while the Health button is current. Otherwise only
			// the bars are redrawn in purchased mode.
			if (m_statsController.CurrentUpgradeButton == LabZombieStatsController.eLabZombieUpgradeButtons.Health)
			{
				ResetScreenOnUpgrade();
			}
			else
			{
				SetPurchasedProgressBar();
			}
		}
	}

	private void OnDisable()
	{
	}

	private void OnEnable()
	{
		m_healthPowerUpgradeBtnGrid.Reposition();
	}

	private void OnDestroy()
	{
		m_onUpgradeSelected = null;
	}

	public void SetPanel(eStoreItemState a_state, LabZombieStatsController a_statsController, DelegateVoid a_onUpgradeSelected)
	{
		m_zombieStoreState = a_state;
		m_statsController = a_statsController;
		m_labManager = m_statsController.LabController.LabManager;
		m_zombieSelectedOnScreen = m_labManager.SelectedZombieConfigOnScreen.MyZombie;
		// A delivery tracked for the zombie shown before is dropped; SetPurchasedProgressBar arms
		// the timer again for this zombie's own pending delivery.
		m_isTimerOn = false;
		m_maxHealthUpgradeValue = m_zombieSelectedOnScreen.MaxHealthUpgradeValue;
		m_maxDamageUpgradeValue = m_zombieSelectedOnScreen.MaxDamageUpgradeValue;
		m_onUpgradeSelected = a_onUpgradeSelected;
		SetUpgradeScreenPurchasedNonPurchased();
	}

	public void ResetUpgradePanelOnLeaving()
	{
		SetPurchasedProgressBar();
		DeActiveUpgradeEventPanel();
	}

	public void ResetScreenOnUpgrade()
	{
		SetSelectedProgressBar();
		SetUpgradeEventPanel();
	}

	private void DeActiveUpgradeEventPanel()
	{
		m_BG.SetActive(false);
		m_healthPowerRoot.SetActive(false);
		m_lockUpgradeRoot.SetActive(false);
		m_stopTimerRoot.SetActive(false);
		m_upgradeFullRoot.SetActive(false);
	}

	private void SetUpgradeScreenPurchasedNonPurchased()
	{
		switch (m_zombieStoreState)
		{
		case eStoreItemState.OwnedCompatible:
		case eStoreItemState.OwnedNonCompatible:
		case eStoreItemState.Equiped:
			// During the zombie upgrade FTUE, owned zombies get only the purchased bars with a
			// clickable health bar, not the preselected health view.
			if (!GalneLin.GameManager.Instance.ISZombieUpGradeFTUE)
			{
				SetSelectedProgressBar();
				SetUpgradeEventPanel();
				m_statsController.CurrentUpgradeButton = LabZombieStatsController.eLabZombieUpgradeButtons.Health;
				// Unity's Invoke calls ResetTab 0.05 s later, which switches the tab controller to
				// index 1.
				base.Invoke("ResetTab", 0.05f);
			}
			else
			{
				SetPurchasedProgressBar();
			}
			break;
		// Non-purchased and locked zombies get bars with no preview values, no click callback and
		// no timer.
		case eStoreItemState.NonPurchased:
		case eStoreItemState.Locked:
			SetNonPurchasedProgressBar();
			break;
		}
	}

	private void ResetTab()
	{
		_controller.ChangeTab(1);
	}

	private void SetNonPurchasedProgressBar()
	{
		m_healthBarStructure.SetActive = true;
		m_damageBarStructure.SetActive = true;
		m_healthBarStructure.SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxHealthProgressBarValue, m_zombieSelectedOnScreen.Health, m_maxHealthUpgradeValue, 0f, 0f, null);
		m_damageBarStructure.SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxDamageProgressBarValue, m_zombieSelectedOnScreen.Damage, m_maxDamageUpgradeValue, 0f, 0f, null);
	}

	private void SetPurchasedProgressBar()
	{
		m_healthBarStructure.SetActive = true;
		m_damageBarStructure.SetActive = true;
		// Only the health bar gets OnClicked, so clicking it selects the health upgrade. The
		// damage bar takes no clicks.
		m_healthBarStructure.SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxHealthProgressBarValue, m_zombieSelectedOnScreen.Health, m_maxHealthUpgradeValue, 0f, 0f, OnClicked);
		m_damageBarStructure.SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxDamageProgressBarValue, m_zombieSelectedOnScreen.Damage, m_maxDamageUpgradeValue, 0f, 0f, null);
		SetTimer(m_zombieSelectedOnScreen.NextHealthUpgrade);
	}

	private void SetSelectedProgressBar()
	{
		m_healthBarStructure.SetActive = true;
		m_damageBarStructure.SetActive = true;
		// Unlike purchased mode, the next health and damage upgrade values are passed here in
		// place of 0.
		m_healthBarStructure.SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxHealthProgressBarValue, m_zombieSelectedOnScreen.Health, m_maxHealthUpgradeValue, m_zombieSelectedOnScreen.NextHealthUpgradeValue, 0f, OnClicked);
		m_damageBarStructure.SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxDamageProgressBarValue, m_zombieSelectedOnScreen.Damage, m_maxDamageUpgradeValue, m_zombieSelectedOnScreen.NextDamageUpgradeValue, 0f, null);
		SetTimer(m_zombieSelectedOnScreen.NextHealthUpgrade);
	}

	/// <summary>
	/// The timer is armed only for an upgrade that is purchased and not yet delivered. For any
	/// other input, including null, the flag and the timer bar stay as they were.
	/// </summary>
	public void SetTimer(GalneLin.UpgradeBase a_upgrade)
	{
		if (a_upgrade != null && a_upgrade.IsPurchased && !a_upgrade.IsDelivered)
		{
			m_upgradeToBeDelivered = a_upgrade;
			m_healthBarStructure.SetTimerBarActive = true;
			m_isTimerOn = true;
		}
	}

	/// <summary>
	/// A null next upgrade shows the full panel. A locked one shows the level-lock message. A
	/// purchased but undelivered one shows the stop-timer panel priced at DeliveryTimerCost. Any
	/// other shows the buy buttons priced at Cost.
	/// </summary>
	private void SetUpgradeEventPanel()
	{
		GalneLin.UpgradeBase nextHealthUpgrade = m_zombieSelectedOnScreen.NextHealthUpgrade;
		if (nextHealthUpgrade != null && !nextHealthUpgrade.IsLocked)
		{
			if (nextHealthUpgrade.IsPurchased && !nextHealthUpgrade.IsDelivered)
			{
				SetBottomPanel(UpdateStates.Timer);
				SetTimerPriceForHealthDamage(nextHealthUpgrade.DeliveryTimerCost);
			}
			else
			{
				SetBottomPanel(UpdateStates.UpdatePossible);
				SetHealthDamageUpgradeBtnPrices(nextHealthUpgrade.Cost);
			}
		}
		else if (nextHealthUpgrade == null)
		{
			SetBottomPanel(UpdateStates.UpdateFull);
		}
		else
		{
			SetBottomPanel(UpdateStates.Lock_Msg);
		}
	}

	private void OnClicked(GameObject a_obj)
	{
		// The FTUE hook fires only while the FTUE is on and its state has not yet reached
		// ZOMBIE_UPGRADE.
		if (GalneLin.GameManager.Instance.ISZombieUpGradeFTUE && GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieStoreFtueState != ZombieStoreFtueState.ZOMBIE_UPGRADE && ZombieFtueHealthUpGrade != null)
		{
			ZombieFtueHealthUpGrade();
		}
		if (m_onUpgradeSelected != null)
		{
			m_onUpgradeSelected();
		}
		SetSelectedProgressBar();
		SetUpgradeEventPanel();
	}

	/// <summary>
	/// This is the silver purchase. On success the screen is refreshed only when
	/// NextHealthUpgradeZombies is non-null, and ResetScreenOnUpgrade re-reads the next upgrade,
	/// which arms the timer if it is now purchased and undelivered. No damage upgrade is forced
	/// here and no rating animation starts.
	/// </summary>
	public void OnUpgradeClicked()
	{
		if (m_labManager.UpdateZombieHealth(GalneLin.eCurrencyType.CURRENCY_SILVER_COINS))
		{
			if (m_labManager.NextHealthUpgradeZombies != null)
			{
				ResetScreenOnUpgrade();
				if (HealthUpGrade != null && GalneLin.GameManager.Instance.ISZombieUpGradeFTUE)
				{
					HealthUpGrade();
				}
			}
		}
	}

	/// <summary>
	/// The gold purchase completes on the spot: it forces the damage upgrade, redraws the panel and
	/// plays the rating animation.
	/// </summary>
	public void OnUpgradeNowClicked()
	{
		if (m_labManager.UpdateZombieHealth(GalneLin.eCurrencyType.CURRENCY_GOLD_COINS))
		{
			UpgradeOnTimeOver();
			ResetScreenOnUpgrade();
			STartZombieRatingAnim();
			if (HealthUpGrade != null && GalneLin.GameManager.Instance.ISZombieUpGradeFTUE)
			{
				HealthUpGrade();
			}
		}
	}

	public void OnStopTimerClicked()
	{
		// The flag is cleared before delivery so Update cannot also run its completion path. The
		// rating animation and the reset run even when DeliverZombieUpgrade returns false.
		m_isTimerOn = false;
		if (m_labManager.DeliverZombieUpgrade(m_zombieSelectedOnScreen.NextHealthUpgrade))
		{
			UpgradeOnTimeOver();
		}
		STartZombieRatingAnim();
		ResetScreenOnUpgrade();
		if (HealthUpGrade != null && GalneLin.GameManager.Instance.ISZombieUpGradeFTUE)
		{
			HealthUpGrade();
		}
	}

	private void UpgradeOnTimeOver()
	{
		GalneLin.UpgradeBase nextDamageUpgrade = m_zombieSelectedOnScreen.NextDamageUpgrade;
		if (nextDamageUpgrade != null)
		{
			nextDamageUpgrade.ForceUpgrade();
		}
	}

	private void SetHealthDamageUpgradeBtnPrices(GalneLin.CurrencyHolder a_currency)
	{
		// One CurrencyHolder is split into a gold price for the hard button and a silver price for
		// the soft button. The grid is then repositioned to fit the new labels.
		long a_cost = m_statsController.LabController.GetGoldCurrency(a_currency);
		m_buyBtnHardHealthPowerUpgrade.SetPrice(a_cost, GalneLin.eCurrencyType.CURRENCY_GOLD_COINS);
		long a_cost2 = m_statsController.LabController.GetSilverCurrency(a_currency);
		m_buyBtnSoftHealthPowerUpgrade.SetPrice(a_cost2, GalneLin.eCurrencyType.CURRENCY_SILVER_COINS);
		m_healthPowerUpgradeBtnGrid.Reposition();
	}

	private void SetTimerPriceForHealthDamage(GalneLin.CurrencyHolder a_currency)
	{
		m_stopTimerBtn.SetPrice(a_currency);
	}

	private void SetUpgradeTimeOnLabel(string a_timer)
	{
		string text = ScriptLocalization.Get("KEY_UPGRADE_IMPLEMENTED_IN");
		// The localized text has a format placeholder that the countdown string fills.
		text = string.Format(text, a_timer);
		m_stopTimerMessage.GetComponent<UILabel>().text = text;
	}

	private void SetBottomPanel(UpdateStates a_currentState)
	{
		switch (a_currentState)
		{
		case UpdateStates.UpdatePossible:
			m_BG.SetActive(true);
			m_healthPowerRoot.SetActive(true);
			m_lockUpgradeRoot.SetActive(false);
			m_stopTimerRoot.SetActive(false);
			m_upgradeFullRoot.SetActive(false);
			break;
		case UpdateStates.UpdateFull:
			m_BG.SetActive(true);
			m_healthPowerRoot.SetActive(false);
			m_lockUpgradeRoot.SetActive(false);
			m_stopTimerRoot.SetActive(false);
			// Only the UpdateFull case hides m_lockBtnMsg. The other cases leave it as it was.
			m_lockBtnMsg.gameObject.SetActive(false);
			m_upgradeFullRoot.SetActive(true);
			break;
		case UpdateStates.Lock_Msg:
		{
			m_BG.SetActive(true);
			m_upgradeFullRoot.SetActive(false);
			m_healthPowerRoot.SetActive(false);
			m_stopTimerRoot.SetActive(false);
			m_lockUpgradeRoot.SetActive(true);
			string text = ScriptLocalization.Get("KEY_UPGRADE_LOCK_MSG");
			// Lock_Msg is chosen only when NextHealthUpgrade is non-null, so its WranglerLevelReq
			// fills both the message placeholder and the lock button label.
			text = string.Format(text, m_zombieSelectedOnScreen.NextHealthUpgrade.WranglerLevelReq);
			m_labUpgradeLockMsg.GetComponent<UILabel>().text = text;
			m_lockBtnMsg.text = ScriptLocalization.Get("KEY_LVL") + " " + m_zombieSelectedOnScreen.NextHealthUpgrade.WranglerLevelReq;
			break;
		}
		case UpdateStates.Timer:
			m_BG.SetActive(true);
			m_upgradeFullRoot.SetActive(false);
			m_healthPowerRoot.SetActive(false);
			m_lockUpgradeRoot.SetActive(false);
			m_stopTimerRoot.SetActive(true);
			break;
		}
	}

	private void STartZombieRatingAnim()
	{
		// The rating change is the current level's LevelGain minus the previous upgrade's. For
		// example, 12 against 8 animates 4. With no previous upgrade, the whole gain is used.
		int num = m_zombieSelectedOnScreen.CurrentHealthUpgradeLevel.LevelGain;
		GalneLin.UpgradeBase previousHealthUpgrade = m_zombieSelectedOnScreen.GetPreviousHealthUpgrade(m_zombieSelectedOnScreen.CurrentHealthUpgradeLevel.LevelIdentifier);
		if (previousHealthUpgrade != null)
		{
			num -= previousHealthUpgrade.LevelGain;
		}
		m_statsController.StartRatingAnim(num);
	}
}
