using UnityEngine;

/// <summary>
/// Last step of the armour tutorial, on the armour's stats screen. While the armour is not yet
/// equipped it asks the player to buy and equip it and grants the gold it costs (once). When the
/// screen reports it equipped, it shows the closing message and records the armour tutorial as
/// done; OK then gives the lab back to the player and ends the phase.
/// </summary>
public class ArmorFtuePhase2 : FtuePhaseBase
{
	#region Variable Defination
	[SerializeField]
	private ZombieArmorFtueManager m_Manager = null;

	[SerializeField]
	private MenuFTUEManager m_menuFtueMag = null;

	[SerializeField]
	private FTUEMessage m_npcMessage = null;

	[SerializeField]
	private CallToAction m_callToAction = null;

	[SerializeField]
	private GameObject m_okButton = null;

	/// <summary>
	/// Set by the manager before it calls OnReset: false when the screen shows the armour
	/// equipped, which finishes the tutorial.
	/// </summary>
	public bool m_isMessage = true;

	private bool m_isFinished = false;

	private bool m_isOkButtonShown = false;
	#endregion

	protected override void Start()
	{
		m_Manager.OnNextCalltoAction(false);
		m_Manager.OnBackCalltoAction(false);
		base.Start();
	}

	/// <summary>
	/// The gold is granted once the request message has opened; the saved flag keeps it from
	/// being granted again, in this session or a later one. Once the closing message has opened,
	/// its OK button is brought in (message animation 3), once.
	/// </summary>
	protected override void Update()
	{
		if (!m_isFinished)
		{
			if (m_isMessage && m_npcMessage.GetAnimation.ISAnimationFinish(1) && !GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieArmorCurrency)
			{
				m_Manager.AddCurrency();
			}
		}
		else if (!m_isOkButtonShown && m_npcMessage.GetAnimation.ISAnimationFinish(1))
		{
			m_npcMessage.GetAnimation.playForward(3, true);
			m_isOkButtonShown = true;
		}
		base.Update();
	}

	protected override void OnEnable()
	{
		Invoke("OnHud", 0.2f);
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		CallToActionIsEnabled(false);
		base.OnDisable();
	}

	public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
	{
		m_onEnd = a_onEnd;
	}

	/// <summary>
	/// Called by the manager each time the armour's stats screen reports its state. Only the
	/// armours tab is handled.
	/// </summary>
	public void OnReset()
	{
		if (m_menuFtueMag.GetLabManager.LabManager.SelectedTab != eStoreTab.Armors)
		{
			return;
		}

		if (m_isMessage)
		{
			m_npcMessage.SetCharacter = "npc_lucrezia_small";
			m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("AFTUE_02");
			m_npcMessage.ShowMessage();
			CallToActionIsEnabled(true);
		}
		else
		{
			CallToActionIsEnabled(false);
			ShowFinalMessage();
		}
	}

	/// <summary>
	/// The armour is equipped: the tutorial is recorded as done as soon as the closing message
	/// shows, and the OK button ends it.
	/// </summary>
	private void ShowFinalMessage()
	{
		m_isFinished = true;
		m_npcMessage.OnReset();
		m_npcMessage.SetCharacter = "npc1_Lucrezia";
		m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("AFTUE_03");
		m_npcMessage.ShowMessage();

		GalneLin.GameManager.Instance.ISZombieArmorFTUE = false;
		GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieArmorState = GalneLin.GameManager.Instance.ISZombieArmorFTUE;
		GalneLin.GameManager.Instance.MyFtueManager.CurrentStage = GalneLin.eFtuePhases.FTUE_PENDING;
		GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieStoreFtueState = ZombieStoreFtueState.NONE;

		UIEventListener.Get(m_okButton).onClick += OnOkClick;
	}

	/// <summary>
	/// Gives the lab back: Next and Back on, every card clickable, the zombie button back, and the
	/// store tutorial reset before the stage is set to complete.
	/// </summary>
	private void OnOkClick(GameObject _obj)
	{
		UIEventListener.Get(m_okButton).onClick -= OnOkClick;
		m_npcMessage.OnClose();
		m_Manager.OnNextCalltoAction(true);
		m_Manager.OnBackCalltoAction(true);
		m_Manager.SelectedZombieCard(true);
		m_Manager.OnIsLock(false);
		m_Manager.OnEnableZombieIcon(true);
		m_menuFtueMag.GetZombieStoreFtue.ResetAll(ZombieStoreFtueState.ZOMBIE_ARMOR);
		m_menuFtueMag.GetZombieStoreFtue.SetCurrentState();
		m_menuFtueMag.GetZombieStoreFtue.DisableZombieCardCollider(false);
		GalneLin.GameManager.Instance.MyFtueManager.CurrentStage = GalneLin.eFtuePhases.FTUE_COMPLET;
		EndPhase();
	}

	private void OnHud()
	{
		m_menuFtueMag.GetZombieStoreFtue.OnHudButton(false, false);
	}

	private void CallToActionIsEnabled(bool _flag)
	{
		if (m_callToAction != null)
		{
			m_callToAction.gameObject.SetActive(_flag);
			m_callToAction.StartCallToAction = _flag;
		}
	}
}
