/*
 * Drives a guided zombie upgrade tutorial step by step: an NPC message points the player first at
 * buying a health upgrade, then at skipping its delivery timer, then at the rating, and optionally
 * at buying the first special upgrade. The field m_upgState is the single source of truth. Clicks,
 * tab events and upgrade events advance it, and SetState (often run after a short Invoke delay)
 * redraws the message, indicators and colliders for the new state. Each redraw also writes a
 * resumable checkpoint into FtuePrefData, and Start reads that checkpoint back so a restarted
 * session resumes at it. EndPhase removes the event subscriptions made in Start, restores the
 * blocked buttons and marks the tutorial complete.
 */
using UnityEngine;
using GalneLin;

public class HealthUpgrade : FtuePhaseBase
{
	[SerializeField]
	private MenuFTUEManager m_menuFtueMag = null;

	[SerializeField]
	private ZombieUpGradeFtueManager m_UpGradeManager = null;

	[SerializeField]
	private LabZombieHealthUpgradeController m_ZombieHealth = null;

	[SerializeField]
	private LabZombieSpecialHandler m_ZombieSpecial = null;

	[SerializeField]
	private FTUEMessage m_npcMessage = null;

	[SerializeField]
	private FTUEMessage m_firstNpcMessage = null;

	[SerializeField]
	private GameObject m_OkButton = null;

	[SerializeField]
	private ObjectActivationHandler m_handler = null;

	[SerializeField]
	private CallToAction m_UpgradebuyCallToAction = null;

	[SerializeField]
	private CallToAction m_Sp1BuyCallToAction = null;

	[SerializeField]
	private CallToAction m_SkipTimer = null;

	[SerializeField]
	private GameObject m_BioButton = null;

	[SerializeField]
	private CallToAction[] m_indicator = null;

	[SerializeField]
	private TabController m_tabController = null;

	[SerializeField]
	private GameObject m_Energy = null;

	[SerializeField]
	private GameObject m_Health = null;

	[SerializeField]
	private GameObject m_Special = null;

	[SerializeField]
	private GameObject m_SkipTimerBtn = null;

	[SerializeField]
	private GameObject m_sp2Button = null;

	[SerializeField]
	private GameObject m_sp3Button = null;

	[SerializeField]
	private GameObject m_upgradeCashButton = null;

	[SerializeField]
	private GameObject[] m_EnergyButton = null;

	[SerializeField]
	private UILabel m_zombieLabel = null;

	[SerializeField]
	private GameObject m_equipBioButton = null;

	/// <summary>
	/// Latch for the first message's follow-up animation, so Update plays it once per shown
	/// message. SetState clears it again for the UPGRADE, RATING and COMPLETE messages.
	/// </summary>
	private bool m_isOkEnable = false;

	private bool m_IsMessage = true;

	private ZombieUpGradeStae m_upgState = ZombieUpGradeStae.UPGRADE;

	private bool m_isCallUpgrade = false;

	private AbstractZombieConfig m_selectedZombieConfigOnScreen = null;

	/// <summary>
	/// Horizontal offset of the small NPC message from the left screen edge. For a 1920-pixel-wide
	/// screen it is (1920 &gt;&gt; 4) + 50 = 170, so the message x becomes -(1920 &gt;&gt; 1) + 170
	/// = -790.
	/// </summary>
	private int m_diffX = 0;

	protected override void Start()
	{
		m_diffX = (Screen.width >> 4) + 50;

		m_firstNpcMessage.OnReset();

		m_npcMessage.OnReset();

		// Resumes from the saved checkpoint, which SaveUpgradeState only ever writes as UPGRADE or
		// SP1.
		m_upgState = GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.CurrentZombieUpgradeState;

		UIEventListener.Get(m_OkButton).onClick += OnOkClick;

		m_selectedZombieConfigOnScreen = m_menuFtueMag.GetLabManager.LabManager.PlayerEquippedZombieConfig;
		// OnReset must run before the event subscriptions below. It only schedules SetState 0.1s
		// later, so the first message appears after Start has finished.
		OnReset();

		Debug.Log(m_selectedZombieConfigOnScreen.MyZombie.ZombieLevel + "   JONAS  :UPGRADE STATE IN START : " + m_upgState);

		ActionActiveDeactive(true);

		base.Start();
	}

	protected override void Update()
	{
		// Waits until animation 1 of the first message has finished, then chains animation 3, plus
		// animation 4 in the RATING state.
		if (!m_isOkEnable && m_firstNpcMessage.GetAnimation.ISAnimationFinish(1))
		{
			m_firstNpcMessage.GetAnimation.playForward(3, true);

			if (m_upgState == ZombieUpGradeStae.RATING)
			{
				m_firstNpcMessage.GetAnimation.playForward(4, true);
			}

			m_isOkEnable = true;
		}
		base.Update();
	}

	protected override void OnEnable()
	{
		// Delayed 0.2s so the HUD call lands after the enable has settled; OnHud passes false to
		// both OnHudButton arguments.
		Invoke("OnHud", 0.2f);

		Debug.Log("JONAS  :UPGRADE STATE IN OnEnable : " + m_upgState);

		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	/// <summary>
	/// Adds (true) or removes (false) the four event handlers that advance the tutorial. Start adds
	/// them and EndPhase removes them, so they must stay paired to avoid double handling.
	/// </summary>
	private void ActionActiveDeactive(bool _flag)
	{
		if (_flag)
		{
			m_tabController.ClickZombieUpGrade += OnClickZombieUpGrade;
			m_ZombieHealth.HealthUpGrade += OnHealthUpGrade;
			m_ZombieSpecial.SpecialUpGrade += OnSpecialUpGrade;
			m_ZombieSpecial.SpecialClick += OnSpecialClick;
		}
		else
		{
			m_tabController.ClickZombieUpGrade -= OnClickZombieUpGrade;
			m_ZombieHealth.HealthUpGrade -= OnHealthUpGrade;
			m_ZombieSpecial.SpecialUpGrade -= OnSpecialUpGrade;
			m_ZombieSpecial.SpecialClick -= OnSpecialClick;
		}
	}

	/// <summary>
	/// Collapses transient states into a checkpoint. For example, quitting during UPGRADE_BUY saves
	/// UPGRADE, and quitting during SP1_BUY saves SP1. RATING and COMPLETE are not written, so the
	/// last checkpoint stays.
	/// </summary>
	private void SaveUpgradeState()
	{
		switch (m_upgState)
		{
		case ZombieUpGradeStae.UPGRADE:
		case ZombieUpGradeStae.UPGRADE_EVENT:
		case ZombieUpGradeStae.UPGRADE_BUY:
			GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.CurrentZombieUpgradeState = ZombieUpGradeStae.UPGRADE;
			break;
		case ZombieUpGradeStae.UPGRADE_SKIP_TIMER:
		case ZombieUpGradeStae.SP1:
		case ZombieUpGradeStae.SP1_BUY:
			GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.CurrentZombieUpgradeState = ZombieUpGradeStae.SP1;
			break;
		}
	}

	protected override void OnDestroy()
	{
		UIEventListener.Get(m_OkButton).onClick -= OnOkClick;

		base.OnDestroy();
	}

	protected override void EndPhase()
	{
		ActionActiveDeactive(false);
		// The card collider call is delayed 0.2s instead of being made at once.
		Invoke("ZombieCardColider", 0.2f);

		m_menuFtueMag.GetZombieStoreFtue.OnHudButton(true, false);

		// Restores the sp2 and sp3 colliders that the SP1 state turned off.
		EnableDisableSpButton(m_sp2Button, true);
		EnableDisableSpButton(m_sp3Button, true);

		GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.CurrentZombieUpgradeState = ZombieUpGradeStae.COMPLETE;
		GalneLin.GameManager.Instance.ISZombieUpGradeFTUE = false;
		GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieUpGradeState = GalneLin.GameManager.Instance.ISZombieUpGradeFTUE;
		GalneLin.GameManager.Instance.MyFtueManager.CurrentStage = GalneLin.eFtuePhases.FTUE_PENDING;
		GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieStoreFtueState = ZombieStoreFtueState.NONE;

		if (m_BioButton != null)
		{
			BoxCollider collider = m_BioButton.GetComponent<BoxCollider>();
			// Switching the UIButton off and on makes Unity run its OnDisable and OnEnable again,
			// so the button refreshes after its collider changes. The same pattern recurs
			// throughout both files.
			collider.enabled = true;

			UIButton button = m_BioButton.GetComponent<UIButton>();
			button.enabled = false;
			button.enabled = true;
		}
		GalneLin.GameManager.Instance.MyFtueManager.CurrentStage = GalneLin.eFtuePhases.FTUE_COMPLET;

		base.EndPhase();
	}

	public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
	{
		m_onEnd = a_onEnd;
	}

	private void ZombieCardColider()
	{
		m_menuFtueMag.GetZombieStoreFtue.DisableZombieCardCollider(false);
	}

	/// <summary>
	/// Puts the screen into tutorial mode. It hides the call-to-action prompts and indicators,
	/// blocks the cash and bio buttons, turns the Energy, Health and Special widgets and colliders
	/// on, and schedules the first SetState. OnResetDefault reverses most of this.
	/// </summary>
	public void OnReset()
	{
		m_handler.OnObjState(false);

		// The skip-timer prompt's parent is wired here; the other prompts rely on an m_Parent that
		// is already assigned, which OnButtonEnabledWithParent needs.
		m_SkipTimer.m_Parent = m_SkipTimerBtn;
		CallToActionIsEnabled(m_SkipTimer, false);
		CallToActionIsEnabled(m_UpgradebuyCallToAction, false);

		CallToActionIsEnabled(m_Sp1BuyCallToAction, false);
		m_UpGradeManager.OnBackCalltoAction(false);

		OnButtonEnable(m_upgradeCashButton, false);

		if (m_BioButton != null)
		{
			BoxCollider collider = m_BioButton.GetComponent<BoxCollider>();
			collider.enabled = false;

			UIButton button = m_BioButton.GetComponent<UIButton>();
			button.enabled = false;
			button.enabled = true;
		}

		ResetIndector();

		IsEnableColliderWidget(m_Energy, true);
		IsEnableColliderWidget(m_Health, true);
		IsEnableColliderWidget(m_Special, true);
		Invoke("SetState", 0.1f);
	}

	private void EnableDisableSpButton(GameObject _obj, bool _flag)
	{
		BoxCollider collider = _obj.GetComponent<BoxCollider>();
		if (collider != null)
		{
			collider.enabled = _flag;
		}
	}

	/// <summary>
	/// Turns off the collider of every m_EnergyButton entry and restarts each UIButton. Every entry
	/// must have both components, because none are null-checked.
	/// </summary>
	private void EnergyButtonEnable()
	{
		for (int i = 0; i < m_EnergyButton.Length; i++)
		{
			BoxCollider collider = m_EnergyButton[i].GetComponent<BoxCollider>();
			collider.enabled = false;

			UIButton button = m_EnergyButton[i].GetComponent<UIButton>();
			button.enabled = false;
			button.enabled = true;
		}
	}

	private void OnButtonEnable(GameObject _obj, bool _flag)
	{
		BoxCollider collider = _obj.GetComponent<BoxCollider>();
		if (collider != null)
		{
			collider.enabled = _flag;
		}

		UIButton button = _obj.GetComponent<UIButton>();
		if (button != null)
		{
			button.enabled = false;
			button.enabled = true;
		}
	}

	/// <summary>
	/// Both components are required on _obj; a missing one throws on access.
	/// </summary>
	private void IsEnableColliderWidget(GameObject _obj, bool _flag)
	{
		BoxCollider collider = _obj.GetComponent<BoxCollider>();
		collider.enabled = _flag;

		UIWidget widget = _obj.GetComponent<UIWidget>();
		widget.enabled = _flag;
	}

	/// <summary>
	/// StartCallToAction and the GameObject's active state are always set together, so a prompt is
	/// never left animating while hidden.
	/// </summary>
	private void CallToActionIsEnabled(CallToAction _obj, bool _flag)
	{
		if (_obj != null)
		{
			_obj.StartCallToAction = _flag;
			_obj.gameObject.SetActive(_flag);
		}
	}

	/// <summary>
	/// Acts on the prompt's parent button rather than the prompt itself. Only _obj is null-checked,
	/// so m_Parent must be set.
	/// </summary>
	private void OnButtonEnabledWithParent(CallToAction _obj, bool _flag)
	{
		if (_obj != null)
		{
			GameObject m_Parent = _obj.m_Parent;
			BoxCollider collider = m_Parent.GetComponent<BoxCollider>();
			if (collider != null)
			{
				collider.enabled = _flag;
			}

			UIButton button = m_Parent.GetComponent<UIButton>();
			if (button != null)
			{
				button.enabled = false;
				button.enabled = true;
			}
		}
	}

	private void ResetIndector()
	{
		for (int i = 0; i < m_indicator.Length; i++)
		{
			m_indicator[i].gameObject.SetActive(false);
			m_indicator[i].StartCallToAction = false;
		}
	}

	/// <summary>
	/// Renders the current state. It clears every indicator, saves the checkpoint, then shows the
	/// matching message, position, prompt and blocking. The indicator array must hold at least
	/// three entries, since indices 0 and 2 are used.
	/// </summary>
	private void SetState()
	{
		ResetIndector();

		Debug.Log("JONAS  :  Upgrade State  : " + m_upgState);

		SaveUpgradeState();
		switch (m_upgState)
		{
		case ZombieUpGradeStae.UPGRADE:
		{
			m_firstNpcMessage.OnReset();
			m_isOkEnable = false;
			m_firstNpcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("UPGRADE_FTUE02");
			m_firstNpcMessage.SetCharacter = "npc1_Lucrezia";
			m_firstNpcMessage.ShowMessage();
			break;
		}
		case ZombieUpGradeStae.UPGRADE_EVENT:
		{
			// y = -120 places this message higher than the -300 and -305 used by the later small
			// messages.
			m_npcMessage.SetPosition = new Vector3(-(Screen.width >> 1) + m_diffX, -120f, 0f);
			m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("UPGRADE_FTUE03");
			m_npcMessage.SetCharacter = "npc_lucrezia_small";
			m_npcMessage.ShowMessage();
			m_indicator[0].gameObject.SetActive(true);
			m_indicator[0].StartCallToAction = true;
			// Turns off the Health widget and collider that OnReset enabled; the health tab click
			// turns them back on.
			IsEnableColliderWidget(m_Health, false);
			break;
		}
		case ZombieUpGradeStae.UPGRADE_BUY:
		{
			m_npcMessage.OnReset();
			m_npcMessage.SetPosition = new Vector3(-(Screen.width >> 1) + m_diffX, -305f, 0f);
			m_isCallUpgrade = true;
			m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("UPGRADE_FTUE04");
			m_npcMessage.SetCharacter = "npc_lucrezia_small";
			m_npcMessage.ShowMessage();
			CallToActionIsEnabled(m_UpgradebuyCallToAction, true);
			break;
		}
		case ZombieUpGradeStae.UPGRADE_SKIP_TIMER:
		{
			m_npcMessage.SetPosition = new Vector3(-(Screen.width >> 1) + m_diffX, -305f, 0f);
			m_isCallUpgrade = true;
			m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("UPGRADE_FTUE05");
			m_npcMessage.SetCharacter = "npc_lucrezia_small";
			m_npcMessage.ShowMessage();
			CallToActionIsEnabled(m_SkipTimer, true);
			// Registers OnHealthUpGrade as the delivery callback, so finishing or skipping the
			// timer advances to RATING. Gold for the skip is granted right after.
			GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.UpgradeDeliveredCallback = OnHealthUpGrade;
			((ZombieUpGradeFtueManager)m_ftueMag).AddGoldCurrency();
			break;
		}
		case ZombieUpGradeStae.RATING:
		{
			m_npcMessage.OnReset();
			m_isOkEnable = false;
			m_firstNpcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("UPGRADE_FTUE06");
			m_firstNpcMessage.SetCharacter = "npc1_Lucrezia";
			m_firstNpcMessage.ShowMessage();
			// Shows the level of the zombie equipped when Start ran, not a value reread now.
			m_zombieLabel.text = m_selectedZombieConfigOnScreen.MyZombie.ZombieLevel.ToString();
			break;
		}
		case ZombieUpGradeStae.SP1:
		{
			m_npcMessage.OnReset();
			m_npcMessage.SetPosition = new Vector3(-(Screen.width >> 1) + m_diffX, -300f, 0f);

			// Blocks the other two special buttons so only the first special can be chosen.
			EnableDisableSpButton(m_sp2Button, false);
			EnableDisableSpButton(m_sp3Button, false);
			m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("UPGRADE_FTUE07");
			m_npcMessage.SetCharacter = "npc_lucrezia_small";
			m_npcMessage.ShowMessage();
			m_indicator[2].gameObject.SetActive(true);
			m_indicator[2].StartCallToAction = true;
			IsEnableColliderWidget(m_Special, false);
			break;
		}
		case ZombieUpGradeStae.SP1_BUY:
		{
			m_npcMessage.OnReset();
			m_npcMessage.SetPosition = new Vector3(-(Screen.width >> 1) + m_diffX, -305f, 0f);
			m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("UPGRADE_FTUE08");
			m_npcMessage.SetCharacter = "npc_lucrezia_small";
			m_npcMessage.ShowMessage();
			CallToActionIsEnabled(m_Sp1BuyCallToAction, true);
			break;
		}
		case ZombieUpGradeStae.COMPLETE:
		{
			m_npcMessage.OnReset();
			m_isOkEnable = false;
			m_firstNpcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("UPGRADE_FTUE09");
			m_firstNpcMessage.SetCharacter = "npc1_Lucrezia";
			m_firstNpcMessage.ShowMessage();
			break;
		}
		}
	}

	/// <summary>
	/// Tab events advance the state. The HEALTH tab moves to UPGRADE_BUY; the ENERGY tab and other
	/// tabs change nothing. Any SPTapButton moves to SP1_BUY unless the state is already SP1_BUY,
	/// which keeps SetState from running twice.
	/// </summary>
	private void OnClickZombieUpGrade(TabButton _tab)
	{
		if (_tab is ZombieLabel)
		{
			ZombieLabel zombieLabel = (ZombieLabel)_tab;
			switch (zombieLabel.GetTab)
			{
			case ZombieLabel.ZombieTab.ENERGY:
				break;
			case ZombieLabel.ZombieTab.HEALTH:
				IsEnableColliderWidget(m_Health, true);
				m_upgState = ZombieUpGradeStae.UPGRADE_BUY;
				SetState();
				break;
			}
		}
		if (_tab is SPTapButton && m_upgState != ZombieUpGradeStae.SP1_BUY)
		{
			m_upgState = ZombieUpGradeStae.SP1_BUY;
			SetState();
		}
	}

	/// <summary>
	/// The purchase event's form: the event passes no argument.
	/// </summary>
	private void OnHealthUpGrade()
	{
		OnHealthUpGrade(null);
	}

	/// <summary>
	/// The state decides which step an upgrade event completes. UPGRADE_BUY moves to
	/// UPGRADE_SKIP_TIMER and UPGRADE_SKIP_TIMER moves to RATING, each 0.5s later; in any other
	/// state only m_isCallUpgrade is cleared.
	/// </summary>
	private void OnHealthUpGrade(string a_str = null)
	{
		if (m_upgState == ZombieUpGradeStae.UPGRADE_BUY)
		{
			CallToActionIsEnabled(m_UpgradebuyCallToAction, false);
			OnButtonEnabledWithParent(m_UpgradebuyCallToAction, false);
			m_upgState = ZombieUpGradeStae.UPGRADE_SKIP_TIMER;
			Invoke("SetState", 0.5f);
		}
		else
		{
			if (m_upgState == ZombieUpGradeStae.UPGRADE_SKIP_TIMER)
			{
				// Clears the delivery callback set in the skip-timer state, so later deliveries no
				// longer reach this phase.
				GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.UpgradeDeliveredCallback = null;
				CallToActionIsEnabled(m_SkipTimer, false);
				OnButtonEnabledWithParent(m_SkipTimer, false);
				m_upgState = ZombieUpGradeStae.RATING;
				Invoke("SetState", 0.5f);
			}
		}
		m_isCallUpgrade = false;
	}

	/// <summary>
	/// Buying the special finishes the guided steps: the prompt is hidden, Special is re-enabled
	/// and the COMPLETE message is shown immediately.
	/// </summary>
	private void OnSpecialUpGrade()
	{
		CallToActionIsEnabled(m_Sp1BuyCallToAction, false);
		OnButtonEnabledWithParent(m_Sp1BuyCallToAction, false);
		IsEnableColliderWidget(m_Special, true);
		m_upgState = ZombieUpGradeStae.COMPLETE;
		SetState();
	}

	private void OnSpecialClick()
	{
		if (m_upgState != ZombieUpGradeStae.SP1_BUY)
		{
			m_upgState = ZombieUpGradeStae.SP1_BUY;
			SetState();
		}
	}

	/// <summary>
	/// Hands the screen back to normal use. Tutorial prompts and indicators are hidden, the real
	/// buttons are re-enabled, the Energy, Health and Special widgets are turned off, and back/next
	/// navigation is allowed.
	/// </summary>
	public override void OnResetDefault()
	{
		m_handler.OnObjState(true);

		CallToActionIsEnabled(m_UpgradebuyCallToAction, false);
		OnButtonEnable(m_upgradeCashButton, true);

		CallToActionIsEnabled(m_Sp1BuyCallToAction, false);
		OnButtonEnabledWithParent(m_Sp1BuyCallToAction, true);

		OnButtonEnabledWithParent(m_UpgradebuyCallToAction, true);
		OnButtonEnabledWithParent(m_SkipTimer, true);

		ResetIndector();

		IsEnableColliderWidget(m_Energy, false);
		IsEnableColliderWidget(m_Health, false);
		IsEnableColliderWidget(m_Special, false);
		m_UpGradeManager.OnBackCalltoAction(true);
		m_UpGradeManager.OnNextCalltoAction(true);
		base.OnResetDefault();
	}

	/// <summary>
	/// The OK button advances only from UPGRADE, RATING and COMPLETE; in other states it does
	/// nothing.
	/// </summary>
	private void OnOkClick(GameObject _obj)
	{
		switch (m_upgState)
		{
		case ZombieUpGradeStae.UPGRADE:
			m_upgState = ZombieUpGradeStae.UPGRADE_EVENT;
			m_firstNpcMessage.OnReset();
			SetState();
			// The pref flag is set inside AddCurrency, so the silver grant happens once, even
			// though the manager's Start makes the same check.
			if (!GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieUpgradeCurrency)
			{
				m_UpGradeManager.AddCurrency();
			}
			break;
		case ZombieUpGradeStae.RATING:
			// SP1 is offered only when the player did not upgrade on their own and the first
			// special still has a free current cost; otherwise the tutorial ends here.
			if (!m_UpGradeManager.m_isSelfUpgrade && !m_UpGradeManager.IsSpUpgraded())
			{
				m_upgState = ZombieUpGradeStae.SP1;
				m_firstNpcMessage.OnReset();
				SetState();
			}
			else
			{
				EndPhase();
			}
			break;
		case ZombieUpGradeStae.COMPLETE:
			EndPhase();
			break;
		}
	}

	private void OnHud()
	{
		m_menuFtueMag.GetZombieStoreFtue.OnHudButton(false, false);
	}

	private void BackCall()
	{
		Debug.Log("---------------------  Zombie Upgrade -----------------");

		m_UpGradeManager.OnBackCalltoAction(false);
		if (m_BioButton != null)
		{
			BoxCollider collider = m_BioButton.GetComponent<BoxCollider>();
			collider.enabled = true;

			UIButton button = m_BioButton.GetComponent<UIButton>();
			button.enabled = false;
			button.enabled = true;
		}
	}
}
