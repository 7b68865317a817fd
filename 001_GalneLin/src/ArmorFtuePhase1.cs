using UnityEngine;

/// <summary>
/// First step of the armour tutorial. On the armours tab it points at the tutorial armour
/// ("stalker_1_armor_1", the one ZombieArmorFtueManager.AddCurrency pays for), leaves every other
/// card unclickable and ends once that armour is clicked.
/// </summary>
public class ArmorFtuePhase1 : FtuePhaseBase
{
	#region Variable Defination
	/// <summary>
	/// Key of the armour the tutorial makes the player buy.
	/// </summary>
	private const string ARMOR_KEY = "stalker_1_armor_1";

	[SerializeField]
	private ZombieArmorFtueManager m_manager = null;

	[SerializeField]
	private MenuFTUEManager m_menuFtueMag = null;

	[SerializeField]
	private LabEquipmentselectionScreen m_equipmentSelectionScreen = null;

	[SerializeField]
	private UICenterOnChild m_centerOnChild = null;

	[SerializeField]
	private FTUEMessage m_npcMessage = null;

	[SerializeField]
	private CallToAction m_cardCTA = null;

	[SerializeField]
	private GameObject m_zombieButton = null;

	[SerializeField]
	private UIScrollView m_ScrollView = null;

	private GameObject m_SelectedCard;
	#endregion

	/// <summary>
	/// Next and Back stay off for the whole tutorial; its last step turns them back on.
	/// </summary>
	protected override void Start()
	{
		m_manager.OnNextCalltoAction(false);
		m_manager.OnBackCalltoAction(false);
		base.Start();
	}

	protected override void OnEnable()
	{
		m_menuFtueMag.GetLabManager.OnFtueArmorWeapon += OnClickArmorWeapon;
		m_menuFtueMag.GetLabManager.OnFtueCardClick += OnArmorCardClick;
		// Invoked by name: the HUD buttons are locked once the lab has set them up.
		Invoke("OnHud", 0.2f);
		CallToActionIsEnabled(true);
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		m_menuFtueMag.GetLabManager.OnFtueArmorWeapon -= OnClickArmorWeapon;
		m_menuFtueMag.GetLabManager.OnFtueCardClick -= OnArmorCardClick;
		base.OnDisable();
	}

	protected override void EndPhase()
	{
		m_ScrollView.enabled = true;
		base.EndPhase();
	}

	public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
	{
		m_onEnd = a_onEnd;
	}

	/// <summary>
	/// On the armours tab: shows the first tutorial message, locks the zombie button and the
	/// scrolling (DecideCTAForCard has centred the tutorial armour); false also takes the card
	/// pointer off until DecideCTAForCard puts it back. Other tabs are left alone.
	/// </summary>
	public void CallToActionIsEnabled(bool _flag)
	{
		if (m_menuFtueMag.GetLabManager.LabManager.SelectedTab == eStoreTab.Armors)
		{
			if (!_flag)
			{
				m_cardCTA.StartCallToAction = false;
			}
			m_npcMessage.OnReset();
			m_npcMessage.SetCharacter = "npc_lucrezia_small";
			m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("AFTUE_01");
			m_npcMessage.ShowMessage();
			m_menuFtueMag.GetZombieStoreFtue.ButtonEnabled(m_zombieButton, false);
			m_manager.OnEnableZombieIcon(false);
			m_ScrollView.enabled = false;
		}
	}

	/// <summary>
	/// Puts the shared card pointer on the tutorial armour's card and centres the list on it;
	/// every other card loses its own pointer and its collider.
	/// </summary>
	public void DecideCTAForCard()
	{
		if (m_menuFtueMag.GetLabManager.LabManager.SelectedTab == eStoreTab.Armors && m_equipmentSelectionScreen.CTACards != null)
		{
			for (int i = 0; i < m_equipmentSelectionScreen.CTACards.Count; i++)
			{
				LabItemStructure card = m_equipmentSelectionScreen.CTACards[i];
				card.IsToStartCTAOnCard = false;
				if (card.Key == ARMOR_KEY)
				{
					m_cardCTA.m_Parent = card.gameObject;
					m_cardCTA.StartCallToAction = true;
					m_centerOnChild.CenterOn(card.gameObject.transform);
				}
			}
			SetColliderForNonClickableItems(false);
		}
	}

	/// <summary>
	/// The tutorial armour's card always stays clickable and undimmed (and is remembered); every
	/// other card is clickable and undimmed only when a_flag is true.
	/// </summary>
	public void SetColliderForNonClickableItems(bool a_flag)
	{
		Transform items = m_equipmentSelectionScreen.EquipmentGrid.transform;
		for (int i = 0; i < items.childCount; i++)
		{
			GameObject itemObj = items.GetChild(i).gameObject;
			LabItemStructure item = itemObj.GetComponent<LabItemStructure>();
			BoxCollider box = itemObj.GetComponent<BoxCollider>();
			if (item == null || box == null)
			{
				continue;
			}

			LabEquipmentItemStructure cardInfo = itemObj.GetComponent<LabEquipmentItemStructure>();
			if (item.Key == ARMOR_KEY)
			{
				if (cardInfo != null)
				{
					cardInfo.DisabledBg = false;
				}
				m_SelectedCard = itemObj;
				box.enabled = true;
			}
			else
			{
				if (cardInfo != null)
				{
					cardInfo.DisabledBg = !a_flag;
				}
				box.enabled = a_flag;
			}
		}
	}

	private void OnHud()
	{
		m_menuFtueMag.GetZombieStoreFtue.OnHudButton(false, false);
	}

	private void OnClickArmorWeapon(eStoreTab _tab)
	{
		CallToActionIsEnabled(true);
	}

	/// <summary>
	/// Only a click on the tutorial armour ends the phase; its key is saved for a resumed tutorial.
	/// </summary>
	private void OnArmorCardClick(eStoreTab _tab)
	{
		if (_tab == eStoreTab.Armors && m_menuFtueMag.GetLabManager.LabManager.SelectedEquipment.Key == ARMOR_KEY)
		{
			ResetSelectedCard();
			GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SelectedArmorKey = ARMOR_KEY;
			EndPhase();
		}
	}

	/// <summary>
	/// Takes the pointer off the tutorial armour's card and dims it, once the card is known.
	/// </summary>
	private void ResetSelectedCard()
	{
		if (m_SelectedCard != null)
		{
			m_cardCTA.OnReset();
			LabEquipmentItemStructure cardInfo = m_SelectedCard.GetComponent<LabEquipmentItemStructure>();
			if (cardInfo != null)
			{
				cardInfo.DisabledBg = true;
			}
			m_SelectedCard.GetComponent<BoxCollider>().enabled = false;
			m_cardCTA.m_Parent = null;
			m_cardCTA.StartCallToAction = false;
		}
	}
}
