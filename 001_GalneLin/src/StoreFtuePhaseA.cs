/*
 * Introduces the zombie classes in the store before the player picks a card. Start resets every
 * card's animation, hooks the OK button and shows the first intro message with all card colliders
 * off. After OK, each tap passes the current zombie type to the selection controller's callback
 * and steps to the next type. StoreFtue highlights the cards of the chosen type and shows a
 * message for that class. When the type reaches MAX, the select prompt appears and a
 * call-to-action centres on the stalker_1 card. Clicking a card on the Zombies tab ends the phase
 * and makes every card usable again.
 */
using UnityEngine;
using GalneLin;

public class StoreFtuePhaseA : FtuePhaseBase 
{
	[SerializeField]
	private MenuFTUEManager m_menuFtueMag;
	[SerializeField]
	private ZombieStoreFtueManager m_storeMamager;
	[SerializeField]
	private ObjectActivationHandler m_handler;
	[SerializeField]
	private LabSelectionScreenController m_labSelControl;
	[SerializeField]
	private UIGrid m_grid;
	[SerializeField]
	private UIScrollView m_ScrollView;
	[SerializeField]
	private UICenterOnChild m_centerOnChild;
	[SerializeField]
	private float MAX_TIME = 2;
	[SerializeField]
	private PlayAnimationSet m_Animation;
	[SerializeField]
	private FTUEMessage m_npcMessage;
	[SerializeField]
	private FTUEMessage m_npcMessageFirst;
	[SerializeField]
	private GameObject m_OkButton;
	[SerializeField]
	private BoxCollider m_StoreBtnCollider;
	[SerializeField]
	private CallToAction m_cardCTA;

	/// <summary>
	/// True until OK is clicked. While true, Update only waits on the first message's animation and
	/// ZombieIcon shows nothing.
	/// </summary>
	private bool m_ISFirstMessage = true;
	private float m_timer;
	private eZombieType _state;
	/// <summary>
	/// True while the class walkthrough runs. Reaching MAX or clicking a card clears it, and taps
	/// are ignored after that.
	/// </summary>
	private bool m_isAnimationPlay;
	/// <summary>
	/// Ensures animation 3 of the first message plays only once.
	/// </summary>
	private bool m_isPlayOk = true;
	/// <summary>
	/// The card whose config is STALKER with key "stalker_1", found during StoreFtue. If no such
	/// card exists it stays null, and CallToAction would then fail on it.
	/// </summary>
	private GameObject m_SelectedZombie;

	protected override void Start()
	{
		m_Animation.ISPlayStart = true;

		// Every grid child needs a PlayAnimationSet, or OnReset throws on it.
		for(int i = 0; i < m_grid.transform.childCount; i++)
		{
			GameObject _item = m_grid.transform.GetChild(i).gameObject;
			PlayAnimationSet _ItemAnim = _item.GetComponent<PlayAnimationSet>();
			_ItemAnim.OnReset();
		}

		// OnClickOk removes this handler, so only the first click is handled.
		UIEventListener.Get(m_OkButton).onClick += OnClickOk;
		OnReset();
	}

	protected override void OnEnable()
	{
		m_labSelControl.StoreFtueCall += StoreFtue;
		m_menuFtueMag.GetLabManager.OnFtueCardClick += OnZombieCardClick;
		
		Invoke("OnHud", 0.2f);
	}

	protected override void OnDisable()
	{
		m_labSelControl.StoreFtueCall -= StoreFtue;
		m_menuFtueMag.GetLabManager.OnFtueCardClick -= OnZombieCardClick;
		base.OnDisable();
	}

	protected override void Update ()
	{

		if(!m_ISFirstMessage)
		{
			// A touch that began this frame or a left mouse press counts as a tap.
			if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
			{
				if(m_isAnimationPlay)
					UpdateCall();
			}

		}
		else
		{
			if(m_isPlayOk)
			{
				// Polls every frame until animation 1 of the first message has finished, then
				// plays animation 3 once.
				if(m_npcMessageFirst.GetAnimation.ISAnimationFinish(1))
				{
					m_npcMessageFirst.GetAnimation.playForward(3, true);
					m_isPlayOk = false;
				}
			}
		}

	}

	protected override void OnDestroy()
	{
	}

	protected override void EndPhase()
	{

		base.EndPhase();

	}

	public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
	{
		m_onEnd = a_onEnd; 
	}

	public void OnReset()
	{
		m_handler.OnObjState(false);
		m_storeMamager.OnEnableZombieIcon(false);
		m_isAnimationPlay = true;
		m_timer = 0;
		for(int i = 0; i < m_grid.transform.childCount; i++)
		{
			GameObject _item = m_grid.transform.GetChild(i).gameObject;
			BoxCollider _itembox = _item.GetComponent<BoxCollider>();
			if(_itembox != null)
				_itembox.enabled = false;
		}

		if(m_cardCTA != null)
		{
			m_cardCTA.StartCallToAction =false;
		}
		// The walkthrough always starts at BRUTE.
		_state = eZombieType.BRUTE;
		m_npcMessage.OnReset();
		m_npcMessageFirst.OnReset();
		m_npcMessageFirst.SetMessage = I2.Loc.ScriptLocalization.Get("STORE_INTRO1");
		m_npcMessageFirst.SetCharacter = "npc1_Lucrezia";
		m_npcMessageFirst.SetTapLabel = false;
		m_npcMessageFirst.ShowMessage();

	}

	private void UpdateCall()
	{
		// The post-increment passes the current type to the callback and then advances, so the tap
		// after the last type before MAX ends the walkthrough here.
		if(_state == eZombieType.MAX)
		{
			m_isAnimationPlay = false;
			StoreFtue(eZombieType.NONE);
			CallToAction(m_SelectedZombie);
			return;
		}

		// The callback may have no subscribers, so it is checked for null first.
		if(m_labSelControl.StoreFtueCallOnClassChange != null)
			m_labSelControl.StoreFtueCallOnClassChange(_state++, true);
	}

	/// <summary>
	/// Reached through the controller's StoreFtueCall event and also directly with NONE once the
	/// walkthrough ends.
	/// </summary>
	private void StoreFtue(eZombieType _type)
	{
		ZombieIcon(_type);
		for(int i = 0; i < m_grid.transform.childCount; i++)
		{
			GameObject _item = m_grid.transform.GetChild(i).gameObject;
			LabZombieItemStructure _lifeItemStructure = _item.GetComponent<LabZombieItemStructure>();
			PlayAnimationSet _ItemAnim = _item.GetComponent<PlayAnimationSet>();
			
			if(_lifeItemStructure != null && _lifeItemStructure.Config != null)
			{
				if(_lifeItemStructure.Config.MyZombie.Type == eZombieType.STALKER && _lifeItemStructure.Config.MyZombie.Key == "stalker_1")
				{
					m_SelectedZombie = _item;
				}
			
				// Cards of the given type are lit and animated forward. Every other card is
				// reversed only if it was playing, and then dimmed.
				if(_lifeItemStructure.Config.MyZombie.Type == _type )
				{
					_lifeItemStructure.DisabledBg = false;
					_ItemAnim.ISPlayStart = true;
					_ItemAnim.playForward(0, false);

				}
				else
				{
					if(_ItemAnim.ISPlayStart)
						_ItemAnim.playReverse(0);
					
					_ItemAnim.ISPlayStart = false;
					_lifeItemStructure.DisabledBg = true;
				}
			}

			// All card colliders stay off during the walkthrough. CallToAction later re-enables
			// only the target card's collider.
			BoxCollider _itemBox = _item.GetComponent<BoxCollider>();
			if(_itemBox != null)
				_itemBox.enabled = false;
	
		}

		m_timer = 0;
	}

	private void ZombieIcon(eZombieType _type)
	{
		if(m_ISFirstMessage)
			return;

		// Each class message steps the overlay animation: it reverses the previous index and plays
		// the next one. Any other type, such as NONE, reverses index 2 and shows the select prompt
		// without a tap label.
		switch(_type)
		{
		case eZombieType.BRUTE:
			m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("STORE_INTRO2_BRUTES");
			m_npcMessage.SetCharacter = "npc_lucrezia_small";
			m_npcMessage.SetTapLabel = true;
			m_npcMessage.ShowMessage();
			m_Animation.playForward(0, false);
			break;
		case eZombieType.MAULER:
			m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("STORE_INTRO3_MAULERS");
			m_npcMessage.SetCharacter = "npc_lucrezia_small";
			m_npcMessage.SetTapLabel = true;
			m_npcMessage.ShowMessage();
			m_Animation.playReverse(0);
			m_Animation.playForward(1, false);
			break;
		case eZombieType.STALKER:
			m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("STORE_INTRO4_STALKERS");
			m_npcMessage.SetCharacter = "npc_lucrezia_small";
			m_npcMessage.SetTapLabel = true;
			m_npcMessage.ShowMessage();
			m_Animation.playReverse(1);
			m_Animation.playForward(2, false);
			AnalyticsEventHandler.FtueSingle("ZombieClassVisited");
			break;
		default:
			m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("STORE_SELECTKILLIAN");
			m_npcMessage.SetCharacter = "npc_lucrezia_small";
			m_npcMessage.SetTapLabel = false;
			m_npcMessage.ShowMessage();
			m_Animation.playReverse(2);
			break;
		}
	}
	private void CallToAction(GameObject _obj)
	{
		// Scrolling is disabled so the centred card stays in view. OnZombieCardClick turns it back
		// on.
		m_ScrollView.enabled = false;
		LabZombieItemStructure _itemStructure = _obj.GetComponent<LabZombieItemStructure>();
		
		BoxCollider _itembox = _obj.GetComponent<BoxCollider>();
		_itembox.enabled = true;
		
		_itemStructure.DisabledBg = false;

		m_cardCTA.m_Parent = _obj;
		m_cardCTA.StartCallToAction =true;

		m_centerOnChild.CenterOn(_obj.transform);

	}

	private void OnZombieCardClick(eStoreTab _tab)
	{
		// Only a click on the Zombies tab ends the phase.
		if(_tab == eStoreTab.Zombies)
		{
			m_ScrollView.enabled = true;
			m_npcMessage.OnClose();
			EndPhase();
			OnEnablePhaseA();

			AnalyticsEventHandler.FtueSingle("Tap_Killian");
		}
	}

	/// <summary>
	/// Makes every card clickable and undimmed, hides and stops the card call-to-action and shows
	/// the zombie icon. Runs on a card click and on a default reset.
	/// </summary>
	private void OnEnablePhaseA()
	{
		m_isAnimationPlay = false;
		for(int i = 0; i < m_grid.transform.childCount; i++)
		{
			GameObject _item = m_grid.transform.GetChild(i).gameObject;
			
			BoxCollider _itembox = _item.GetComponent<BoxCollider>();
			if(_itembox != null)
				_itembox.enabled = true;
			
			LabZombieItemStructure _itemStructure = _item.GetComponent<LabZombieItemStructure>();
			if(_itemStructure != null)
				_itemStructure.DisabledBg = false;
		}

		if(m_cardCTA != null)
		{
			m_cardCTA.gameObject.SetActive(false);
			m_cardCTA.StartCallToAction =false;
		}
		
		m_storeMamager.OnEnableZombieIcon(true);
	}

	private void OnHud()
	{
		m_menuFtueMag.GetZombieStoreFtue.OnHudButton(false,false);
	}

	public override void OnResetDefault()
	{
		m_handler.OnObjState(true);
		OnEnablePhaseA();
		base.OnResetDefault();
	}

	private void OnClickOk(GameObject _obj)
	{
		// The flag is cleared before UpdateCall, so ZombieIcon shows the first class message
		// instead of returning early.
		m_ISFirstMessage = false;
		m_npcMessageFirst.OnClose();
		if(m_isAnimationPlay)
			UpdateCall();

		UIEventListener.Get(m_OkButton).onClick -= OnClickOk;
	}
}
