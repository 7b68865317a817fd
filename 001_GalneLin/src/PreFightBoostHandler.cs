/*
 * Shows the player's and the opponent's equipped normal and special boosts on the pre-fight
 * screen, and opens the boost purchase popup. SetBoostOnScreen(manager) stores the
 * PreFightUIManager, whose GameMgr supplies the player's boost manager and the warehouse, then
 * refreshes both player icons and both opponent icons. Clicking either player boost logs an
 * analytics event and opens a BoostIAPPopup. Equip or buy actions inside it re-run the player
 * display methods, and closing it refreshes all icons and fires CallBackOnPopupClosed. The manager
 * reference must be set before any display method runs, since each one reads through it.
 */
using UnityEngine;

public class PreFightBoostHandler : MonoBehaviour 
{
	#region PROPERTIES
	[SerializeField] private UIButton m_normalBoostPl;
	[SerializeField] private UIButton m_specialBoostPl;
	[SerializeField] private UISprite m_iconNormalPl;
	[SerializeField] private UISprite m_iconSpecialPl;
	[SerializeField] private UISprite m_plusSprite;

	[SerializeField] private GameObject m_normalBoostOpp;
	[SerializeField] private GameObject m_specialBoostOpp;


	[SerializeField] private UIButton m_iconNormalOpp;
	[SerializeField] private UIButton m_iconSpecialOpp;

	[SerializeField] private RG.POPUP.PopUpManager m_popupManager;

	private BoostTabController m_boostPopup; 
	private PreFightUIManager m_uiManager;

	public ParticleSystem m_particleNormal;
	public ParticleSystem m_particleSpecial;

	public PreFightUIManager PreFightUIManager
	{
		set{ m_uiManager=value;}
	}

	public MyDelegates.DelegateVoid CallBackOnNormalBoostClicked
	{
		get;
		set;
	}

	public MyDelegates.DelegateVoid CallBackOnSpecialBoostClicked
	{
		get;
		set;
	}

	public MyDelegates.DelegateVoid CallBackOnPopupClosed
	{
		get;
		set;
	}

	private enum eBoostState
	{
		available=0,
		empty=1
	}

	/// <summary>
	/// Sprite name for an opponent slot with no boost; PlayVFXBoostOpp compares against it to
	/// decide which particles to play.
	/// </summary>
	private string m_boostIconEmpty="boost_icon_empty";

	#endregion

	#region PRIVATE_METHODS

	void Start () 
	{
		
	}

	void Update () 
	{
				
	}

	void OnDestroy()
	{
	}


	#endregion

	#region PUBLIC_METHODS

	public void SetBoostOnScreen(PreFightUIManager a_manager)
	{
		m_uiManager = a_manager;
		SetBoostOnScreen ();
	}

	private void SetBoostOnScreen()
	{
		SetPlayerNormalBoostDisplay();
		SetPlayerSpecialBoostDisplay();
		CheckForOppBoost ();
	}

	/// <summary>
	/// A slot counts as available only when the boost manager's current normal boost is non-null; a
	/// null boost means empty.
	/// </summary>
	private eBoostState GetBoostState(BoostManager a_boostMgr)
	{

		if (a_boostMgr.CurrentNormalBoost != null) {
			return eBoostState.available;
		}
		return eBoostState.empty;

	}

	private eBoostState GetSpecialBoostState(BoostManager a_boostMgr)
	{

		if (a_boostMgr.CurrentSPBoost != null) {
			return eBoostState.available;
		}
		return eBoostState.empty;

	}

	/// <summary>
	/// The icon is always activated, but the button sprite changes only when a boost is equipped;
	/// with none, the button keeps whatever sprite it already had.
	/// </summary>
	public void SetPlayerNormalBoostDisplay()
	{
		eBoostState state=GetBoostState(m_uiManager.GameMgr.PlayerProfile.Inventory.BoostMgr);
		m_iconNormalPl.gameObject.SetActive(true);
		if(state == eBoostState.available)
		{
			m_normalBoostPl.normalSprite= m_uiManager.GameMgr.PlayerProfile.Inventory.BoostMgr.CurrentNormalBoost.BoostIconName;
		}
	}

	public void SetPlayerSpecialBoostDisplay()
	{
		eBoostState state=GetSpecialBoostState(m_uiManager.GameMgr.PlayerProfile.Inventory.BoostMgr);
		m_iconSpecialPl.gameObject.SetActive(true);
		if(state == eBoostState.available)
		{
			m_specialBoostPl.normalSprite= m_uiManager.GameMgr.PlayerProfile.Inventory.BoostMgr.CurrentSPBoost.BoostIconName;
		}
	}

	/// <summary>
	/// An id equal to the literal string "NULL" marks an empty slot and shows m_boostIconEmpty. Any
	/// other id is looked up in the warehouse boost manager, and that boost's icon name becomes the
	/// button sprite.
	/// </summary>
	private void SetOppBoost(string a_boostId,UIButton a_icon)
	{
		a_icon.gameObject.SetActive(true);
		if (a_boostId != "NULL") {
			a_icon.gameObject.SetActive (true);
			BoostBase boost;
			boost= m_uiManager.GameMgr.WareHouse.BoostMgr.GetBoostByStringID(a_boostId);
			a_icon.normalSprite=boost.BoostIconName;
		} else {
			a_icon.normalSprite = m_boostIconEmpty;
		}


	}

	/// <summary>
	/// Opponent boost ids come from the opponent's zombie config definition, one for the normal
	/// slot and one for the special slot.
	/// </summary>
	private void CheckForOppBoost()
	{
		string normal = m_uiManager.OpponentZombieConfigDef.BoostNormal;
		string special = m_uiManager.OpponentZombieConfigDef.BoostSpecial;
			SetOppBoost(normal,m_iconNormalOpp);
			SetOppBoost(special,m_iconSpecialOpp);	
	}

	public void NormalBoostClicked()
	{
		AnalyticsEventHandler.Boost ("Boost_Prefight", "Normal");
		SetBoostPopup();
	}

	/// <summary>
	/// Rebuilds all four icons from current data, since the popup may have changed the equipped
	/// boosts, then notifies the optional listener.
	/// </summary>
	public void OnPopUpClose()
	{
		SetBoostOnScreen();
		if (CallBackOnPopupClosed != null)
		{
			CallBackOnPopupClosed.Invoke ();
		}
	}

	public void SpecialBoostClicked()
	{
		AnalyticsEventHandler.Boost ("Boost_Prefight", "Special");
		SetBoostPopup();
	}

	/// <summary>
	/// Shared by both click handlers. The popup's close is routed to OnPopUpClose. The equip and
	/// buy hooks are wired only when the popup carries a BoostTabController, so the icons can
	/// update while it stays open.
	/// </summary>
	private void SetBoostPopup()
	{
		var popup = (BoostIAPPopup)m_uiManager.UIController.PopupManager.CreatePop ("BoostIAPPopup", ePopupType.BYUSER, true);
		popup.SetPopup (m_uiManager);
		popup.OnClosed = OnPopUpClose;
		m_boostPopup = popup.GetComponent<BoostTabController> ();
		if (m_boostPopup != null) {
			m_boostPopup.OnNormalEquipClicked = SetPlayerNormalBoostDisplay;
			m_boostPopup.OnSpecialBuyClicked = SetPlayerSpecialBoostDisplay;
			m_boostPopup.OnSpecialEquipClicked = SetPlayerSpecialBoostDisplay;
		}
		if (CallBackOnSpecialBoostClicked != null)
		{ 
			CallBackOnSpecialBoostClicked.Invoke ();
		}
	}

	/// <summary>
	/// Particles play only for opponent slots whose sprite differs from the empty sprite, so
	/// CheckForOppBoost has to run first for this to reflect the current opponent.
	/// </summary>
	public void PlayVFXBoostOpp()
	{
		if (m_iconNormalOpp.normalSprite != m_boostIconEmpty) {
			Debug.Log ("## playing vfx");
			m_particleNormal.Play (true);
		}
		if (m_iconSpecialOpp.normalSprite != m_boostIconEmpty) {
			m_particleSpecial.Play (true);
		}
	}
	#endregion
}
