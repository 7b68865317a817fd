/*
 * Offers three ways to refill the zombie's brain power: buy, recharge or free refill.
 * InitialisePopup stores the zombie, the three action callbacks and a close callback, hooks
 * OnPoupClose to OnClosed and initialises the progress controller. Each action runs its callback,
 * refreshes the bar and, half a second later, closes the popup if brain power is full. On close
 * the callbacks are cleared, the controller's callback is removed, the close callback runs and the
 * handler unsubscribes itself.
 */
using UnityEngine;
using RG.POPUP;
using GalneLin;

public class InsufficientEnergyPopup : PopUp {

	[SerializeField]private ZombieBattleUSeUpgradeController m_zombieBrainPowerController;
	
	private Zombie m_zombie;
	
	private MyDelegates.DelegateVoid m_onBuy;
	
	private MyDelegates.DelegateVoid m_onRecharge;
	
	private MyDelegates.DelegateVoid m_onFreeRefill;

	private MyDelegates.DelegateVoid m_onPopupClose;

	public override void Start()
	{
		m_zombie = GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie;
		
		base.Start();
	}

	void OnDisbale()
	{
		m_onBuy = null;
		m_onFreeRefill = null;
		m_onRecharge = null;
	}

	public void InitialisePopup(Zombie a_zombie, 
	                            MyDelegates.DelegateVoid a_onBuy,
	                            MyDelegates.DelegateVoid a_onRecharge,
	                            MyDelegates.DelegateVoid a_onFreeRefill,
		                        MyDelegates.DelegateVoid a_onPopupClosed)
	{
		m_zombie = a_zombie;
		
		m_onBuy = a_onBuy;
		
		m_onRecharge = a_onRecharge;
		
		m_onFreeRefill = a_onFreeRefill;

		m_onPopupClose = a_onPopupClosed;
		
		OnClosed += OnPoupClose;
		
		m_zombieBrainPowerController.Initialise(m_zombie);
	}
	
	public void OnBuyClick()
	{
		if(m_onBuy != null)
		{
			m_onBuy();
		}
		
		m_zombieBrainPowerController.SetProgressBar();
		
		Invoke("CloseIfEnergyRecharged", 0.5f);
	}
	
	public void OnFreeRefillClick()
	{
		if(m_onFreeRefill != null)
		{
			m_onFreeRefill();
		}
		
		m_zombieBrainPowerController.SetProgressBar();
		
		Invoke("CloseIfEnergyRecharged", 0.5f);
	}
	
	public void OnRechargeClick()
	{
		if(m_onRecharge != null)
		{
			m_onRecharge();			
		}
		
		m_zombieBrainPowerController.SetProgressBar();
		
		Invoke("CloseIfEnergyRecharged", 0.5f);
	}
	
	private void OnPoupClose()
	{
		m_onBuy = null;
		
		m_onRecharge = null;
		
		m_onFreeRefill = null;
		
		m_zombieBrainPowerController.RemoveCallback();

		if(m_onPopupClose != null)
		{
			m_onPopupClose();
		}

		OnClosed -= OnPoupClose;

		m_onPopupClose = null;
	}
	
	/// <summary>
	/// Closes only when the filled slots equal the BattleUseSlot count of the current brain power.
	/// For example, 4 of 5 leaves the popup open.
	/// </summary>
	private void CloseIfEnergyRecharged()
	{
		if(m_zombie.BrainPowerFilledSlots == m_zombie.CurrentBrainPower.BattleUseSlot)
		{
			Close();
		}
	}
}
