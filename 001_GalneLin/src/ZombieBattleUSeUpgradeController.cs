/*
 * Shows a zombie's battle-use energy: a bar of filled slots, a refill countdown, and buttons to
 * buy the next slot or to refill. Initialise stores the zombie, draws the bar and buttons, and
 * subscribes to the zombie's refill timer callback; each callback redraws the same state. Update
 * redraws the bar and the timer text every frame. RemoveCallback must be called to drop the
 * subscription, because nothing here unsubscribes on disable or destroy.
 */
using GalneLin;
using UnityEngine;
using RG.POPUP;
using UI.Store;
using I2.Loc;

public class ZombieBattleUSeUpgradeController : MonoBehaviour
{
	#region PROPERTIES
	[SerializeField] private Color m_fontColor;
	[SerializeField] private Color m_fontLockColor;
	[SerializeField] private BattleUseStructure m_upgradeBarStructure;
	[SerializeField] private UIBuyBtnHandler m_buyBtnEnergyLocked;
	[SerializeField] private UIBuyBtnHandler m_buyBtnEnergyUnLocked;
	[SerializeField] private UIBuyBtnHandler m_freeRefillBtnEnergy;
	[SerializeField] private UIBuyBtnHandler m_rechargeBtn;
	[SerializeField] public UILabel m_labTimeRemaining;
	[SerializeField] private UIGrid m_energyGrid;

	private Zombie m_zombie;
	private BattleUseBase m_currentUpgrade;
	#endregion

	#region PRIVATE_METHODS

	void Start ()
	{
	}

	void OnDestroy ()
	{
	}

	void OnDisable ()
	{

	}

	/// <summary>
	/// Re-lays out the grid on enable so the spacing matches whichever buttons are currently
	/// visible.
	/// </summary>
	void OnEnable ()
	{
		m_energyGrid.Reposition();
	}

	public void RemoveCallback()
	{
		if(m_zombie!=null)
			m_zombie.RefillTimerCallback-= BattleUseRefilledCallBack;
	}

	void Update ()
	{
		SetTimeRemaining ();
		DrawProgressBar ();
	}

	#endregion

	#region PUBLIC_METHODS

	public void Initialise(Zombie a_zombie)
	{
		m_zombie=a_zombie;
		SetProgressBar();
		SetTimeRemaining();
	}

	public void SetProgressBar()
	{
		DrawProgressBar ();
		SetUpgradeEventPanel ();
		// Removing before adding keeps exactly one subscription, even though SetProgressBar runs
		// again on every refill callback.
		m_zombie.RefillTimerCallback -= BattleUseRefilledCallBack;
		m_zombie.RefillTimerCallback += BattleUseRefilledCallBack;
	}

	private void DrawProgressBar()
	{
		m_upgradeBarStructure.SetBattleUseVisibility = true;
		m_upgradeBarStructure.SetBattleUseProgressMeter (m_zombie.CurrentLevelTotalSlots, m_zombie.BrainPowerFilledSlots, null);
	}

	public void BattleUseRefilledCallBack(string a_zombieKey)
	{
		SetProgressBar();
	}

	/// <summary>
	/// Works only while the label is active. One second is added before truncating to long, so 0.3
	/// s left shows as 1 and 59.4 s shows as 60. The label hides once the filled slots equal the
	/// brain power's slot count.
	/// </summary>
	private void SetTimeRemaining()
	{
		if (m_labTimeRemaining.gameObject.activeSelf) {
			string timerDes = ScriptLocalization.Get ("KEY_INSUFFICIENT_ENERGY_TIMER_MSG");
			string s=m_upgradeBarStructure.GetTimeInHrFormat((long)(m_zombie.GetRefilTimerRemaining()+1f));
			timerDes = string.Format (timerDes, s);
			m_labTimeRemaining.text = timerDes;
			if (m_zombie.BrainPowerFilledSlots==m_zombie.CurrentBrainPower.BattleUseSlot) {
				m_labTimeRemaining.gameObject.SetActive (false);
			}
		}
	}
		
	/// <summary>
	/// If there is a next battle use, both the refill price and the buy price are shown, and its
	/// lock flag picks the state. Otherwise only the refill price is shown and the panel goes to
	/// UpdateFull.
	/// </summary>
	private void SetUpgradeEventPanel()
	{
		BattleUseBase upgrade = m_zombie.NextBattleUse;
		if (upgrade != null) {
			SetBattleUseUpgradeBtnPrices (m_zombie.CurrentBrainPower.RefilTimerCost, upgrade.Cost);
			if (upgrade.IsLocked) {
				SetBottomPanel (UpdateStates.Lock_Msg);
			} else {
				SetBottomPanel (UpdateStates.UpdatePossible);
			}
		} else {
			SetBattleUseUpgradeBtnPrices (m_zombie.CurrentBrainPower.RefilTimerCost);
			SetBottomPanel (UpdateStates.UpdateFull);
		}
	}

	/// <summary>
	/// Every state also updates the refill buttons, and the grid is repositioned afterwards because
	/// button visibility may have changed.
	/// </summary>
	private void SetBottomPanel(UpdateStates a_currentState)
	{
		switch(a_currentState)
		{
		case UpdateStates.Lock_Msg:
			m_buyBtnEnergyLocked.transform.parent.gameObject.SetActive(true);
			m_buyBtnEnergyLocked.IsVisible=true;
			m_buyBtnEnergyUnLocked.IsVisible=false;
			SetWranglerLevelOnBtn ();
			SetBtnRefillPossible();
			break;

		case UpdateStates.UpdatePossible:
			m_buyBtnEnergyLocked.transform.parent.gameObject.SetActive(true);
			m_buyBtnEnergyLocked.IsVisible=false;
			m_buyBtnEnergyUnLocked.IsVisible=true;
			SetBtnRefillPossible();
			break;

		case UpdateStates.UpdateFull:
			m_buyBtnEnergyLocked.IsVisible=false;
			m_buyBtnEnergyUnLocked.IsVisible=false;
			m_buyBtnEnergyLocked.transform.parent.gameObject.SetActive(false);
			SetBtnRefillPossible();
			m_energyGrid.enabled=true;
			break;
		default:
			break;
		}
		m_energyGrid.Reposition();
	}

	/// <summary>
	/// The buy price is optional; without it, only the recharge button's price is updated.
	/// </summary>
	private void SetBattleUseUpgradeBtnPrices(CurrencyHolder a_refillSlot,CurrencyHolder a_buySlot=null)
	{
		if (a_buySlot!=null) {
			m_buyBtnEnergyLocked.SetPrice (a_buySlot);
			m_buyBtnEnergyUnLocked.SetPrice (a_buySlot);
		}
		m_rechargeBtn.SetPrice (a_refillSlot);
	}

	/// <summary>
	/// Shows the wrangler level the next slot requires; if there is no next slot, it hides the
	/// locked button's parent and re-lays out the grid.
	/// </summary>
	private void SetWranglerLevelOnBtn()
	{
		if (m_zombie.NextBattleUse!=null) {
			m_buyBtnEnergyLocked.SetWranglerLvlOnBtn (m_zombie.NextBattleUse.WranglerLevelReq);
		} else {
			m_buyBtnEnergyLocked.transform.parent.gameObject.SetActive (false);
			if (m_energyGrid!=null) {
				m_energyGrid.Reposition ();
			}
		}
	}

	/// <summary>
	/// Example: 5 total slots with 3 filled leaves 2 to fill, so both buttons are enabled and the
	/// timer is shown. With 5 filled, both buttons are disabled and the timer is hidden.
	/// </summary>
	private void SetBtnRefillPossible()
	{
		int slotToFilled=m_zombie.CurrentLevelTotalSlots-m_zombie.BrainPowerFilledSlots;
		if (slotToFilled>0) {
			m_freeRefillBtnEnergy.EnableButton(m_fontColor);
			m_rechargeBtn.EnableButton(m_fontColor);
			m_labTimeRemaining.gameObject.SetActive(true);
		} else {
			m_labTimeRemaining.gameObject.SetActive(false);
			m_freeRefillBtnEnergy.DisableBtn(m_fontLockColor);
			m_rechargeBtn.DisableBtn (m_fontLockColor);
		}
	}
	#endregion
}
