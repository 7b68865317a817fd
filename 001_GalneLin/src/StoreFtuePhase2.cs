/*
 * Guides the player through buying the first zombie in the store. Start subscribes to the lab
 * screen's selection changes, resets the UI and hides the back call-to-action. While the phase is
 * enabled, a purchase event switches to the second message, shows the back call-to-action and
 * marks the tutorial complete. The next selection change then closes both messages and ends the
 * phase. Going back to the selection screen hands over to Phase3's message and the next
 * call-to-action.
 */
using UnityEngine;
using GalneLin;

public class StoreFtuePhase2 : FtuePhaseBase 
{
	[SerializeField]
	private ZombieStoreFtueManager m_storeMamager;
	[SerializeField]
	private LabZombieScreenController m_ZombieScreen;
	[SerializeField]
	private MenuFTUEManager m_menuFtueMag;
	[SerializeField]
	private FTUEMessage m_npcMessage;
	[SerializeField]
	private FTUEMessage m_npcMessage2;
	[SerializeField]
	private ObjectActivationHandler m_handler;
	[SerializeField]
	private CallToAction m_buyCallToAction;
	[SerializeField]
	private CallToAction m_rating;
	[SerializeField]
	private UIGrid m_grid;
	[SerializeField]
	private GameObject m_BioButton;
	[SerializeField]
	private GameObject m_Energy;
	[SerializeField]
	private GameObject m_Health;
	[SerializeField]
	private GameObject m_Special;
	[SerializeField]
	private GameObject m_equipBioButton;
	[SerializeField]
	private Phase3 m_phase3;

	/// <summary>
	/// Set by ZombieBuy and cleared by OnRating(false). While true, the next selection change ends
	/// this phase.
	/// </summary>
	private bool m_isRating;
	/// <summary>
	/// Decides whether OnReset shows the intro message. OnNonZombiePurchaseEvent sets it from the
	/// first tab state it receives.
	/// </summary>
	private bool m_IsMessage = true;
	private bool m_isFirstTime = true;

	protected override void Start()
	{
		// Subscribed in Start and removed only in OnDestroy, so selection changes are handled even
		// while this component is disabled.
		m_ZombieScreen.SelectionChange += OnSelectionChange;
		OnReset();
		m_storeMamager.OnBackCalltoAction(false);
	}

	protected override void Update ()
	{
		
	}

	protected override void OnEnable()
	{
		// Paired with the unsubscribe in OnDisable, so purchases only count while this phase is
		// enabled.
		m_menuFtueMag.GetLabManager.OnFtueZombieBuy += ZombieBuy;
		// Invoke calls OnHud by its string name 0.2 s later, so renaming OnHud silently stops the
		// HUD buttons from being hidden.
		Invoke("OnHud", 0.2f);
	}

	protected override void OnDisable()
	{
		m_menuFtueMag.GetLabManager.OnFtueZombieBuy -= ZombieBuy;
		// Restores the HUD buttons that OnHud hid.
		m_menuFtueMag.GetZombieStoreFtue.OnHudButton(true, false);
		base.OnDisable();
	}
	protected override void OnDestroy()
	{
		m_ZombieScreen.SelectionChange -= OnSelectionChange;
		base.OnDestroy();
	}

	protected override void EndPhase()
	{
		// The collider change is deferred by name for 0.1 s and is scheduled before the base phase
		// end runs.
		Invoke("ZombieCardColider", 0.1f);
		base.EndPhase();
	}

	public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
	{
		m_onEnd = a_onEnd; 
	}

	private void ZombieCardColider()
	{
		m_menuFtueMag.GetZombieStoreFtue.DisableZombieCardCollider(true);
	}

	public void OnReset()
	{
		m_handler.OnObjState(false);

		if(m_buyCallToAction != null)
		{
			m_buyCallToAction.gameObject.SetActive (true);	
			m_buyCallToAction.StartCallToAction = true;	
		}

		if(m_BioButton != null)
			OnButtonEnable(m_BioButton , false );
		
		if(m_equipBioButton != null)
			OnButtonEnable(m_equipBioButton , false );

		// Repositions the grid at once and also flags it to reposition again on its next update.
		m_grid.Reposition();
		m_grid.repositionNow = true;
		
		// Skipped when the first tab event reported a state other than NonPurchased.
		if(m_IsMessage)
		{
			m_npcMessage.OnReset();
			m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("STORE_BUYKILLIAN");
			m_npcMessage.SetCharacter = "npc_lucrezia_small";
			m_npcMessage.ShowMessage();
			m_npcMessage2.OnReset();
		}

		// Energy, Health and Special get their colliders and widgets switched back on at every
		// reset.
		IsEnableColliderWidget(m_Energy , true);
		IsEnableColliderWidget(m_Health , true);
		IsEnableColliderWidget(m_Special , true);
	}

	/// <summary>
	/// The object must carry both a BoxCollider and a UIWidget; if either is missing, GetComponent
	/// returns null and the assignment throws.
	/// </summary>
	private void IsEnableColliderWidget( GameObject _obj , bool _flag)
	{
		BoxCollider _boxCollider = _obj.GetComponent<BoxCollider>();
		_boxCollider.enabled = _flag;

		UIWidget _widget = _obj.GetComponent<UIWidget>();
		_widget.enabled = _flag;
	}

	private void OnButtonEnable(GameObject _obj , bool _flag)
	{
		BoxCollider _boxCollider = _obj.GetComponent<BoxCollider>();
		_boxCollider.enabled = _flag;

		UIButton _button = _obj.GetComponent<UIButton>();
		_button.enabled = _flag;
		_button.enabled = !_flag;
	}

	private void ZombieBuy()
	{
		m_menuFtueMag.GetLabManager.TopBarController.LoadSeletedZombieIcon();
		OnRating(true);
		m_isRating = true;
		// ZombieEquip writes to the shared tutorial manager: it clears the store flag in the saved
		// preference data and sets the stage to FTUE_COMPLET.
		ZombieEquip();
	}

	private void ZombieEquip()
	{
		m_storeMamager.OnBackCalltoAction(true);
		GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieStoreState = false;
		GalneLin.GameManager.Instance.MyFtueManager.CurrentStage = GalneLin.eFtuePhases.FTUE_COMPLET;
	}

	private void OnRating(bool _flag)
	{
		if(_flag)
		{
			// The first message is hidden by deactivating its object rather than by OnClose, and
			// the second message takes its place.
			m_npcMessage.gameObject.SetActive(false);
			m_npcMessage2.SetMessage = I2.Loc.ScriptLocalization.Get("STORE_KILLIANPURCHASED");
			m_npcMessage2.SetCharacter = "npc1_Lucrezia";
			m_npcMessage2.ShowMessage();
		}
		else
		{
			m_npcMessage.OnClose();
			m_npcMessage2.OnClose();
			m_isRating = false;
		}

	}
	/// <summary>
	/// Undoes OnReset: the handler state is set back to true and the buy call-to-action is hidden
	/// and stopped.
	/// </summary>
	public override void OnResetDefault()
	{
		m_handler.OnObjState(true);

		if(m_buyCallToAction != null)
		{
			m_buyCallToAction.gameObject.SetActive (false);	
			m_buyCallToAction.StartCallToAction =false;
		}
		base.OnResetDefault();
	}

	private void BackCall()
	{
		m_phase3.End();
		m_storeMamager.OnBackCalltoAction(false);
	}

	private void OnSelectionChange(LabZombieScreenController.eZombieLabStates _labstate)
	{
		// After a purchase, whatever selection change comes next closes the messages and ends the
		// phase. ISZombieStoreFTUE is cleared on every change, purchase or not.
		if(m_isRating)
		{
			OnRating(false);
			EndPhase();

		}
		GalneLin.GameManager.Instance.ISZombieStoreFTUE = false;
		// Only a return to the selection screen swaps the back call-to-action for Phase3's prompt
		// and the next call-to-action.
		if(_labstate == LabZombieScreenController.eZombieLabStates.SelectionScreen)
		{
			m_storeMamager.OnBackCalltoAction(false);
			m_phase3.ShowMessage();
			m_storeMamager.OnNextCalltoAction(true);
		}
		
		
	}

	private void OnHud()
	{
		m_menuFtueMag.GetZombieStoreFtue.OnHudButton(false,false);
	}


	public void OnNonZombiePurchaseEvent (eStoreItemState _tab)
	{
		// Only the first call has any effect. NonPurchased turns the intro message on; any other
		// state turns it off.
		if(m_isFirstTime)
		{
			if(_tab == eStoreItemState.NonPurchased)
			{
				m_IsMessage = true;
			}
			else
			{
				m_IsMessage = false;
			}
			m_isFirstTime = false;
		}
	}
}
