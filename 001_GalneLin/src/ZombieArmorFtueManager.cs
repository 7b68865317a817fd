/*
 * Drives the zombie-armor tutorial across its list of phases. Start sets the tutorial stage,
 * resets to phase 0, then loads the saved phase index from preference data. It then activates that
 * phase and lets the first phase decide its card call-to-action. When a phase ends, the manager
 * advances, saves the new index and activates it. Going back to the selection screen before the
 * last phase restarts from phase 0. Purchase-state events from the toggle controller reach the
 * second phase after a 0.2 s delay. The remaining public methods forward flags to ZombieStoreFtue
 * or grant the armor's coin cost with an effect.
 */
using UnityEngine;
using System;
using Custom.UFE;
using GalneLin;

public class ZombieArmorFtueManager : FtueManagerBase
{
	//======================================Variables=========================================================//
	#region Variables
	
	//==================== Serializable ========================//

	[SerializeField]
	private ZombieStoreFtue m_zombieStoreFtue;
	[SerializeField]
	private MenuFTUEManager m_menuFtueMag;
	[SerializeField]
	private FTUEMessage m_npcMessage;
	[SerializeField]
	private EquipmentScreenToggleController m_toggleControl;
	[SerializeField]
	private LabEquipmentController m_TopBarControl;
	[SerializeField]
	private GameObject[] m_Event;
	[SerializeField]
	private TweenTransform m_giveCoinEffect;

	//==================== Privatevariables ====================//

	private eStoreItemState m_selectedArmorTab;
	#endregion
	//===================================Custom Methods=======================================================//
	#region Custom Methods

	//Default Methods

	protected override void Start()
	{
		GameManager.Instance.MyFtueManager.CurrentStage = eFtuePhases.FTUE_ZOMBIE_ARMOR;
		OnReset();
		// OnReset has just set the index to 0; this line replaces it with the saved index.
		m_currentPhase = GameManager.Instance.MyFtueManager.FtuePrefData.ZombieArmorPhase;
		Debug.Log(" ZombieArmorPhase   m_currentPhase  " + m_currentPhase);
		m_zombieStoreFtue.OnHudButton(false,false);
		SetPhaseToCurrent();
		DecideCTAForCard();
	}

	void OnEnable()
	{
		m_TopBarControl.OnClickBackButton += OnClickBack;

		m_toggleControl.NonPurchaseEvent += OnNonPurchaseEvent;
	}
	
	void OnDisable()
	{
		m_TopBarControl.OnClickBackButton -= OnClickBack;
	
		m_toggleControl.NonPurchaseEvent -= OnNonPurchaseEvent;
	}

	protected override void Update()
	{
	
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void NextPhase()
	{
		base.NextPhase();
	}
	
	public override void OnCurrentPhaseEnd()
	{
		NextPhase();

		//Entry To PlayerPref
		GameManager.Instance.MyFtueManager.FtuePrefData.ZombieArmorPhase = m_currentPhase;
		Debug.Log(" ZombieArmorPhase   " + GameManager.Instance.MyFtueManager.FtuePrefData.ZombieArmorPhase);

		SetPhaseToCurrent();
	}

	public override void SetPhaseToCurrent()
	{
		// Activates this GameObject every time. The base activation only runs while IsStartCall is
		// true, which OnReset sets.
		base.gameObject.SetActive(true);
		if(IsStartCall == true)
			base.SetPhaseToCurrent();
	}

	public override void OnReset()
	{
		m_npcMessage.OnReset();
		m_npcMessage.SetMessage = string.Empty;

		m_currentPhase = 0;
		IsStartCall = true;
		base.OnReset();
	}

	#endregion

	//----------Interface Methods-------------//

	#region InterfaceMethods

	//ANIMATION EVENTS
	public override void MyAnimationStarted(eAnimationMovesState _AnimState)
	{

	}

	public override void MyActionMoveCompleted(eAnimationMovesState _AnimState)
	{

	}

	#endregion

	//Custom Methods

	private void OnClickBack(LabEquipmentController.eEquipmentStates _tab)
	{

		// Only applies before the last phase. For example, with three phases, indices 0 and 1
		// restart from phase 0 and index 2 is left alone.
		if(m_currentPhase < m_phaseList.Count - 1)
		{
			if(_tab == LabEquipmentController.eEquipmentStates.SelectionScreen)
			{
				// The cast throws if element 0 is not an ArmorFtuePhase1.
				ArmorFtuePhase1 _ArmorFtuePhase1 = (ArmorFtuePhase1) m_phaseList[0];
				OnReset();
			    SetPhaseToCurrent();

				//Entry To PlayerPref
				GameManager.Instance.MyFtueManager.FtuePrefData.ZombieArmorPhase = m_currentPhase;
				_ArmorFtuePhase1.CallToActionIsEnabled(false);
				
				// Deferred by name for 0.4 s and only scheduled while the armor tutorial flag is
				// set.
				if(GameManager.Instance.ISZombieArmorFTUE)
					Invoke("DecideCTAForCard", 0.4f);
				
			}
		}
	}

	private void OnNonPurchaseEvent(eStoreItemState _tab)
	{
		Debug.Log("OnNonPurchaseEvent  ARMOR ---- : " + _tab);
		m_selectedArmorTab = _tab;

		// The tab is stored first and read when the delayed check runs. If two events arrive
		// within 0.2 s, both checks read the later tab.
		Invoke("OnCheckNonPurchaseEvent", 0.2f);
	}

	private void OnCheckNonPurchaseEvent()
	{
		ArmorFtuePhase2 _ArmorFtuePhase2 = (ArmorFtuePhase2)m_phaseList[ 1 ];

		// Equiped suppresses the second phase's message and any other state enables it, then that
		// phase is reset.
		if(m_selectedArmorTab == eStoreItemState.Equiped)
			_ArmorFtuePhase2.m_isMessage = false;
		else
			_ArmorFtuePhase2.m_isMessage = true;

		_ArmorFtuePhase2.OnReset();
	}

	private void DecideCTAForCard()
	{
		ArmorFtuePhase1 _ArmorFtuePhase1 = (ArmorFtuePhase1) m_phaseList[ 0 ];
		_ArmorFtuePhase1.DecideCTAForCard();
	}

	public void SelectedZombieCard(bool _flag)
	{
		ArmorFtuePhase1 _ArmorFtuePhase1 = (ArmorFtuePhase1) m_phaseList[ 0 ];
		_ArmorFtuePhase1.SetColliderForNonClickableItems(_flag);
	}

	public void ButtonEnable(bool _flag)
	{
		// Every m_Event entry must carry a BoxCollider and a UIButton, or the loop throws.
		for(int i = 0; i < m_Event.Length ; i++)
		{
			BoxCollider _ItemBoxCollider = m_Event[i].GetComponent<BoxCollider>();	
			_ItemBoxCollider.enabled = _flag;
			
			UIButton _btn = m_Event[i].GetComponent<UIButton>();
			_btn.enabled = false;
			_btn.enabled = true;
		}
	}

	public void OnBackCalltoAction(bool _flag)
	{
		m_zombieStoreFtue.OnHudBackButtonEnabled(_flag);
	}

	public void OnNextCalltoAction(bool _flag)
	{
		m_zombieStoreFtue.OnNextCalltoAction(_flag);
	}

	public void OnEnableZombieIcon(bool _flag)
	{
		m_zombieStoreFtue.OnEnableZombieIcon(_flag);
	}

	public void OnIsLock(bool _flag)
	{
		m_zombieStoreFtue.ISLock = _flag;
	}

	public void AddCurrency()
	{
		GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieArmorCurrency = true;
		// The preference flag is set first. The coins added equal the gold cost of the
		// "stalker_1_armor_1" armor, cast to int.
		Equipment _zombieArmorEquipemrnt = GameManager.Instance.PlayerProfile.Inventory.ArmorMgr.GetArmorFromKey ("stalker_1_armor_1");
		GameManager.Instance.PlayerProfile.Currency.AddCurrency(eCurrencyType.CURRENCY_GOLD_COINS, 
		                                                  (int) _zombieArmorEquipemrnt.Cost.GoldCoins);
		
		if(m_giveCoinEffect != null)
		{
			m_giveCoinEffect.gameObject.SetActive(true);
			m_giveCoinEffect.PlayForward();
		}
		
		
	}

	/// <summary>
	/// Hides the coin effect that AddCurrency showed, then plays the top bar's gold-coin gain
	/// effect.
	/// </summary>
	public void OnAnimOver()
	{
		if(m_giveCoinEffect != null)
		{
			m_giveCoinEffect.gameObject.SetActive(false);
		}	

		m_zombieStoreFtue.MenuFTUEManagerRef.MenuUIControllerRef.TopBarController.PlayCurrencyGainVFX(eCurrencyType.CURRENCY_GOLD_COINS);
	}
}
