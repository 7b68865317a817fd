/*
 * Runs the boost tutorial on the prefight screen as a small state machine held in m_currentState:
 * each callback sets the state and calls SetState, which does that state's UI work. On a first
 * visit, after the screen transition animation, it plays the boost unlock animation, shows a
 * message, saves FTUE_BOOST_UNLOCKED and marks the tutorial stage complete. When that flag is
 * already saved, it only starts the boost prompts. Tapping a prefight boost opens the boost popup,
 * whose buttons stay locked until a purchase. The purchase ends the phase, and the Reset state
 * unlocks the buttons and clears the hooked callbacks.
 */
using UnityEngine;

public class FtuePrefightPhaseC : FtuePhaseBase 
{
	#region DECLARATION
	//To play unlock event
	[SerializeField]
	private ObjectActivationHandler m_boostHandler;
	
	//To play unlock event
	[SerializeField]
	private AnimationsCustom m_unlockEvent;

	//transition Controller
	[SerializeField]
	private PreFightScreenTransitionController m_transitionController;
	
	//CTA for armor/weapon icon
	[SerializeField]
	private CallToAction m_ctaArmorIcon;
	
	//CTA for armor/weapon icon
	[SerializeField]
	private CallToAction m_ctaWeaponIcon;

	//CTA for boosts
	[SerializeField]
	private CallToAction m_ctaNormalBoost;
	
	//CTA for boosts
	[SerializeField]
	private CallToAction m_ctaSpecialBoost;
	
	//CTA for fight btn
	[SerializeField]
	private CallToAction m_fightCTA;
	
	//For fight btn and popup controller handlers
	[SerializeField]
	private UIButton m_fightBtn;
	[SerializeField]
	private UIButton m_storeBtn;
	
	//For popup msg
	[SerializeField]
	private LeagueUnlockMsgController m_msgController;

	[SerializeField]
	private LeagueUnlockMsgController m_boostPurchaseMsgController;
	
	[SerializeField]
	private RG.POPUP.PopUpManager m_popupManager;
	
	//to reset btn
	[SerializeField]
	private MainMenuUIController m_uiController;

	//to check popup status
	[SerializeField]
	private PrefightScreenController m_prefightScreenController;

	//current phase state
	private FtuePhaseStates m_currentState;
	/// <summary>
	/// Boost popup found during BoostSelection; the purchase and Reset states read it, so they rely
	/// on that state having run first.
	/// </summary>
	private BoostTabController m_boostPopup;

    #endregion
    
    protected override void Start()
	{ }
    
	protected override void Update()
	{ }
	
	/// <summary>
	/// Pairs with the += in SetThisPhase; without it the handler would still run after the phase is
	/// disabled.
	/// </summary>
	protected override void OnDisable()
	{
		if(m_transitionController != null)
		{	m_transitionController.Anim.CallBackOnDone -= OnTransitionAnimOver;	}
	}
	
    #region PUBLIC_METHODS
    public override void RegisterDel (MyDelegates.DelegateVoid a_onEnd){
		m_onEnd = a_onEnd;
	}
    
    protected override void OnEnable(){
		base.OnEnable();
	}
	
	protected override void EndPhase(){
		base.EndPhase();
	}

	/// <summary>
	/// DELAL WITH EXTERNAL CONDITION
	/// </summary>
	public override void SetThisPhase()
	{
		base.SetThisPhase();
		// On a first visit the boost handler runs, and only in the fight keyed "fight_3" is the
		// unlock flow hooked to the transition animation. If the flag is already saved, the flow
		// is hooked in any fight and OnTransitionAnimOver takes the short path.
		if(!DataSaveUtility.Instance.GetBool("FTUE_BOOST_UNLOCKED"))
		{
			m_boostHandler.ExecuteAction();
            if("fight_3" == GalneLin.GameManager.Instance.CurrentFightMode.Key)
            {
				//To play unlock event
				m_transitionController.Anim.CallBackOnDone += OnTransitionAnimOver;
				EnableBtn(m_storeBtn);
			}
		}
		else
		{
			//To play unlock event
			m_transitionController.Anim.CallBackOnDone += OnTransitionAnimOver;
			EnableBtn(m_storeBtn);
		}
		// The armor and weapon prompts are shown regardless of the boost state, whenever the game
		// manager flags ask for them.
		if(GalneLin.GameManager.Instance.ISZombieArmorFTUE)
		{
			m_ctaArmorIcon.gameObject.SetActive(true);
			m_ctaArmorIcon.StartCallToAction = true;
		}
		if(GalneLin.GameManager.Instance.ISZombieWeaponFTUE)
		{
			m_ctaWeaponIcon.gameObject.SetActive(true);
			m_ctaWeaponIcon.StartCallToAction = true;
		}
	}
	#endregion
	
	#region PRIVATE_METHODS
	/// <summary>
	/// Raises the transition anim over event.
	/// </summary>
	private void OnTransitionAnimOver()
	{
		// Already unlocked: prefight boost taps are routed to OnPrefightBoostClicked and both
		// boost prompts start at once, with no unlock animation or message.
		if(DataSaveUtility.Instance.GetBool("FTUE_BOOST_UNLOCKED"))
		{
			m_prefightScreenController.PrefightBoostHandler.CallBackOnNormalBoostClicked = OnPrefightBoostClicked;
			m_prefightScreenController.PrefightBoostHandler.CallBackOnSpecialBoostClicked = OnPrefightBoostClicked;
			m_ctaNormalBoost.gameObject.SetActive(true);
			m_ctaSpecialBoost.gameObject.SetActive(true);
			m_ctaNormalBoost.StartCallToAction = true;
			m_ctaSpecialBoost.StartCallToAction = true;
			m_boostHandler.OnObjState(true);
		}
		else
		{
			//Ready to set state
			m_currentState = FtuePhaseStates.UnlockEvent;
			m_ctaNormalBoost.StartCallToAction = false;
			m_ctaSpecialBoost.StartCallToAction = false;
			SetState();
		}
	}

	/// <summary>
	/// Sets the state of the state.
	/// </summary>
	private void SetState()
	{
		// Each call runs one case and returns. A state only advances when a callback sets a new
		// value and calls SetState again.
		switch(m_currentState)
		{
			//BOOST UNLOCK EVENT OVER
			case FtuePhaseStates.UnlockEvent:
				m_ctaNormalBoost.gameObject.SetActive(true);
				m_ctaSpecialBoost.gameObject.SetActive(true);
				m_unlockEvent.gameObject.SetActive(true);
				// Assigned, not added, so OnUnlockEventOver replaces any earlier done callback; it
				// moves the flow on to UnlockMsg.
				m_unlockEvent.CallBackOnDone = OnUnlockEventOver;
				//To play unlock event
				m_unlockEvent.Reset();
				m_boostHandler.OnObjState(true);
				m_unlockEvent.SetAnimationVisibility();
				m_unlockEvent.PlayAnimation();
				break;
			//SHOWING MESSAGE
			case FtuePhaseStates.UnlockMsg:
				// The saved flag makes later visits take the short path in SetThisPhase and
				// OnTransitionAnimOver.
				DataSaveUtility.Instance.SetBool("FTUE_BOOST_UNLOCKED", true);
				GalneLin.GameManager.Instance.MyFtueManager.CurrentStage = GalneLin.eFtuePhases.FTUE_COMPLET;
				m_prefightScreenController.PrefightBoostHandler.CallBackOnNormalBoostClicked = OnPrefightBoostClicked;
				m_prefightScreenController.PrefightBoostHandler.CallBackOnSpecialBoostClicked = OnPrefightBoostClicked;
				m_ctaNormalBoost.StartCallToAction = true;
				m_ctaSpecialBoost.StartCallToAction = true;
				SetMessage();
				break;
			//BOOST POPUP BOOST BUTTON CLICKED - WAIT FOR POPUP TO OPEN
			case FtuePhaseStates.BoostSelection:
				// Runs 0.2 seconds after a prefight boost tap via Invoke. If no popup is active by
				// then, nothing is hooked, the state stays BoostSelection and nothing here
				// schedules another try.
				if(m_popupManager.IsPopUpActive)
				{
					SetMessage2();
					RG.POPUP.PopUp tmp = m_popupManager.CurrentPopup;
					if(tmp != null)
					{
						// Only a popup carrying BoostTabController is taken over. Its tap-to-close
						// is removed and tab taps are redirected to OnPopupBoostClicked.
						m_boostPopup = tmp.GetComponent<BoostTabController>();
						if(m_boostPopup != null)
						{
							tmp.RemoveClosPopUpOnTap();
							m_boostPopup.SetBoostBtnClickEvent(OnPopupBoostClicked);
							m_boostPopup.OnSpecialBoostClicked = OnPopupSPBoostClicked;
							//For ctaBoost
							DisableBtn(m_boostPopup.NormalBuyBtn);
							DisableBtn(m_boostPopup.NormalEquipBtn);
							DisableBtn(m_boostPopup.SpBuyBtn);
							DisableBtn(m_boostPopup.SpEquipBtn);
							DisableBtn(m_boostPopup.PopupCloseBtn);
							m_prefightScreenController.PrefightBoostHandler.CallBackOnPopupClosed = OnClosed;
						}
					}
				}
				break;
				//BOOST POPUP BOOST EQUIP BTN - WAIT FOR SCREEN TO UNLOCK
			case FtuePhaseStates.BoostPurchaseNormal:
				// Plays the purchase message controller's reverse animation, then reads the boost
				// of the tab currently selected in the popup.
				m_boostPurchaseMsgController.PlayReverseAnim();
				BoostBase boost =  (m_boostPopup.m_currentTab as BoostTabbutton).Boost;
				// With fewer gold coins than the cost, the boost is bought here directly and the
				// flow goes straight to BoostBuyStateEnd; otherwise the buy button is unlocked and
				// its click leads there. Example: 50 coins against a cost of 100 takes the first
				// branch.
				if(GalneLin.GameManager.Instance.PlayerProfile.Currency.GoldCoins < boost.Cost.GoldCoins)
				{
					boost.PurchaseThisBoost();
					BoostBuyStateEnd();
					break;
				}
				EnableBtn(m_boostPopup.NormalBuyBtn);
				m_boostPopup.OnNormalBuyClicked = BoostBuyStateEnd;
				break;
			// Same flow as the normal case, using the popup's current special boost and its buy
			// button.
			case FtuePhaseStates.BoostPurchaseSpecial:
				m_boostPurchaseMsgController.PlayReverseAnim();
				BoostBase b = m_boostPopup.CurrentSPBoost;
				if(GalneLin.GameManager.Instance.PlayerProfile.Currency.GoldCoins < b.Cost.GoldCoins)
				{
					b.PurchaseThisBoost();
					BoostBuyStateEnd();
					break;
				}
				EnableBtn(m_boostPopup.SpBuyBtn);
				m_boostPopup.OnSpecialBuyClicked = BoostBuyStateEnd;
				break;
			//SPACE TO ENABLE OTHER BTN - POPUP CLOSED THEN YOU ALL SET AND GO
			case FtuePhaseStates.Reset:
				// Unlocks everything the earlier states locked except the normal equip button. Tab
				// taps go back to the popup's own OnBoostClicked, and the callbacks this phase set
				// are cleared, so later taps no longer reach it.
				m_boostPopup.CTACloseBtn.gameObject.SetActive(true);
				m_boostPopup.CTACloseBtn.StartCallToAction = true;
				m_boostPopup.CTANormalEquip.gameObject.SetActive(false);
				m_boostPopup.CTANormalEquip.StartCallToAction = false;
				m_boostPopup.SetBoostBtnClickEvent(m_boostPopup.OnBoostClicked);
				EnableBtn(m_boostPopup.NormalBuyBtn);
				DisableBtn(m_boostPopup.NormalEquipBtn);
				EnableBtn(m_boostPopup.SpBuyBtn);
				EnableBtn(m_boostPopup.SpEquipBtn);
				EnableBtn(m_boostPopup.PopupCloseBtn);
				EnableBtn(m_storeBtn);
				EnableBtn(m_fightBtn);
				m_prefightScreenController.PrefightBoostHandler.CallBackOnNormalBoostClicked = null;
				m_prefightScreenController.PrefightBoostHandler.CallBackOnSpecialBoostClicked = null;
				m_boostPopup.OnNormalBuyClicked = null;
				m_boostPopup.OnNormalEquipClicked = null;
				m_boostPopup.OnSpecialBoostClicked = null;
				m_boostPopup.OnSpecialBuyClicked = null;
				break;
		}
	}

	/// <summary>
	/// Raises the unlock event over event.
	/// </summary>
	private void OnUnlockEventOver()
	{
		m_currentState = FtuePhaseStates.UnlockMsg;
		SetState();
	}

	/// <summary>
	/// Sets the message.
	/// </summary>
	private void SetMessage()
	{
		// Shows the first localized boost message. Clearing CallBackOnMsgOver means the end of the
		// message does not move the flow on.
		string msg = "BOOST_FTUE01";
		string message = I2.Loc.ScriptLocalization.Get(msg);
		m_msgController.SetAnim(ref message);
		m_msgController.CallBackOnMsgOver = null;
	}
	
	/// <summary>
	/// Sets the message.
	/// </summary>
	private void SetMessage2()
	{
		// Shows the second localized message on the purchase message controller, again with no end
		// callback; the purchase states later call PlayReverseAnim on this same controller.
		string msg = I2.Loc.ScriptLocalization.Get("BOOST_FTUE02");
		m_boostPurchaseMsgController.SetAnim(ref msg);
		m_boostPurchaseMsgController.CallBackOnMsgOver = null;
	}
	
	/// <summary>
	/// Raises the prefight boost clicked event.
	/// </summary>
	private void OnPrefightBoostClicked()
	{
		// The state is switched before the delayed SetState. That call is found by name, so
		// renaming SetState would stop it.
		m_currentState = FtuePhaseStates.BoostSelection;
		Invoke ("SetState", 0.2f);
		m_ctaNormalBoost.gameObject.SetActive(false);
		m_ctaNormalBoost.StartCallToAction = false;
		m_ctaSpecialBoost.gameObject.SetActive(false);
		m_ctaSpecialBoost.StartCallToAction = false;
	}
	
	/// <summary>
	/// Raises the popup boost clicked event.
	/// </summary>
	/// <param name="a_obj">A_obj.</param>
	private void OnPopupBoostClicked(GameObject a_obj)
	{
		// The tapped object must carry BoostTabbutton. If no boost of this kind is owned
		// (BoostCount 0 or less), the flow moves to BoostPurchaseNormal; otherwise the state is
		// unchanged and SetState reruns the BoostSelection case. The popup's own tab handler runs
		// before SetState, so the tab is selected first.
		BoostTabbutton tab = a_obj.GetComponent<BoostTabbutton>();
		m_boostPopup.CTAHealthBoost.gameObject.SetActive(false);
		m_boostPopup.CTAHealthBoost.StartCallToAction = false;
		if(tab.Boost.BoostCount <= 0)
		{
			m_currentState = FtuePhaseStates.BoostPurchaseNormal;
		}
		m_boostPopup.OnBoostClicked(a_obj);
		SetState();
	}
	
	/// <summary>
	/// Raises the popup1 SP boost clicked event.
	/// </summary>
	private void OnPopupSPBoostClicked()
	{
		// Special boosts go straight to purchase, with no owned-count check.
		m_currentState = FtuePhaseStates.BoostPurchaseSpecial;
		SetState();
	}

	/// <summary>
	/// Boosts the buy state end.
	/// </summary>
	private void BoostBuyStateEnd()
	{
		// Hides the buy prompt, then hands on to BoostEquipStateEnd.
		m_boostPopup.CTANormalBuy.gameObject.SetActive(false);
		m_boostPopup.CTANormalBuy.StartCallToAction = false;
		BoostEquipStateEnd();
	}
	
	/// <summary>
	/// Boosts the equip state end.
	/// </summary>
	private void BoostEquipStateEnd()
	{
		// EndPhase runs before the Reset state, so the popup cleanup happens after the phase has
		// signalled its end.
		EndPhase();
		m_boostPopup.CTANormalEquip.StartCallToAction = false;
		m_boostPopup.CTANormalEquip.gameObject.SetActive(false);
		m_currentState = FtuePhaseStates.Reset;
		SetState();
	}

	/// <summary>
	/// Reactivates every object the boost handler lists and hides the armor, weapon and both boost
	/// prompts.
	/// </summary>
	public override void OnLeave()
	{
		//To reset boost
		if (m_boostHandler.m_myObjects != null)
		{
			for (int i = 0; i < m_boostHandler.m_myObjects.Length; i++)
			{
				m_boostHandler.m_myObjects[i].m_object.SetActive(true);
			}
		}
		
		//To reset equipment
		m_ctaArmorIcon.gameObject.SetActive(false);
		m_ctaArmorIcon.StartCallToAction = false;
		m_ctaWeaponIcon.gameObject.SetActive(false);
		m_ctaWeaponIcon.StartCallToAction = false;
		m_ctaNormalBoost.gameObject.SetActive(false);
		m_ctaSpecialBoost.gameObject.SetActive(false);
	}

	/// <summary>
	/// Raises the closed event.
	/// </summary>
	private void OnClosed()
	{
		// Clears itself first so only the first popup close reaches it, then calls SetFightButton
		// with null.
		m_prefightScreenController.PrefightBoostHandler.CallBackOnPopupClosed = null;
		m_prefightScreenController.SetFightButton(null);
	}

	/// <summary>
	/// Disables the button.
	/// </summary>
	/// <param name="a_btn">A_btn.</param>
	private void DisableBtn(UIButton a_btn)
	{	
		if(a_btn.gameObject.activeSelf)
		{
			BoxCollider boxCollider = a_btn.GetComponent<BoxCollider>();
			if(boxCollider != null)
			{
				a_btn.gameObject.SetActive(false);
				boxCollider.enabled = false;
				a_btn.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Same as DisableBtn, but turns the collider back on.
	/// </summary>
	private void EnableBtn(UIButton a_btn)
	{		
		if(a_btn.gameObject.activeSelf)
		{
			BoxCollider boxCollider = a_btn.GetComponent<BoxCollider>();
			if(boxCollider != null){
				a_btn.gameObject.SetActive(false);
				boxCollider.enabled = true;
				a_btn.gameObject.SetActive(true);
			}
		}
	}
	#endregion

	/// <summary>
	/// States in the order the flow reaches them; BoostPurchaseNormal and BoostPurchaseSpecial are
	/// alternatives that follow BoostSelection.
	/// </summary>
	private enum FtuePhaseStates
	{
		UnlockEvent = 0,
		UnlockMsg = 1,
		BoostSelection = 2,
		BoostPurchaseNormal = 3,
		BoostPurchaseSpecial = 4,
		Reset = 5,
	}
}
