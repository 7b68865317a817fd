using 	UnityEngine;
using 	I2.Loc;
using 	System;

/// <summary>
/// Lab item structure. Holds the game object specific to lab item card
/// </summary>
public class LabItemStructure : MonoBehaviour
{
	#region VARIABLES
	/// <summary>
	/// The i con background.
	/// </summary>
	[SerializeField]
	private GameObject m_iconBg;

	/// <summary>
	/// The icon texture of the item.
	/// </summary>
	[SerializeField]
	protected UITexture m_iconTexture;

	/// <summary>
	/// Root for lock icon and its content
	/// </summary>
	[SerializeField]
	private GameObject m_lockRoot;

	/// <summary>
	/// Lab for unlock message
	/// </summary>
	[SerializeField]
	private UILabel m_labUnlockMsg;

	/// <summary>
	/// The name lab.
	/// </summary>
	[SerializeField]
	private UILabel m_name;

	/// <summary>
	/// The lab for upgarde percentage
	/// </summary>
	[SerializeField]
	protected UpgradeBarStructure[] m_upgradeBar;

	/// <summary>
	/// The battle use structure
	/// </summary>
	[SerializeField]
	protected BattleUseStructure[] m_battleUseBar;

	/// <summary>
	/// The equip button.
	/// </summary>
	[SerializeField]
	protected GameObject m_equipBtn;

	/// <summary>
	/// Label for the equip button
	/// </summary>
	[SerializeField]
	protected GameObject m_equipBtnLabel;
	/// <summary>
	/// The item equipped tick mark
	/// </summary>
	[SerializeField]
	private GameObject m_equippedSpr;

	/// <summary>
	/// To enable repostioning of gold and silver cost
	/// </summary>
	[SerializeField]
	private UIGrid m_costGrid;
	/// <summary>
	/// Root for gold cost
	/// </summary>
	[SerializeField]
	private GameObject m_goldCostRoot;

	/// <summary>
	/// The gold cost lab.
	/// </summary>
	[SerializeField]
	private UILabel m_goldCostLabel;

	/// <summary>
	/// Root for silver cost
	/// </summary>
	[SerializeField]
	private GameObject m_silverCostRoot;

	/// <summary>
	/// The silver cost lab.
	/// </summary>
	[SerializeField]
	private UILabel m_silverCostLabel;

	/// <summary>
	/// The offer background. The entire area covered behind the offer tag
	/// </summary>
	[SerializeField]
	private GameObject m_offerBg;

	/// <summary>
	/// Holds the border around the card
	/// </summary>
	[SerializeField]
	protected UISprite m_border;

	/// <summary>
	/// The offer text. Holds the value as well as specified text
	/// </summary>
	[SerializeField]
	private UILabel m_offerText;

	/// <summary>
	/// The item background glow. The sprint whihc changes colour based on the state it switches between.
	/// </summary>
	[SerializeField]
	protected UISprite m_glowBg;

	/// <summary>
	/// The lab which is displayed in center of card for upgrade or the unlock
	/// </summary>
	[SerializeField]
	private UILabel m_labUpgradeOrItemUnlocked;

	/// <summary>
	/// The lab for more energy.
	/// </summary>
	[SerializeField]
	protected UILabel m_labNoEnergy;

	/// <summary>
	/// The call to action.
	/// </summary>
	[SerializeField]
	private CallToAction m_callToAction;

	/// <summary>
	/// Holds the CardType
	/// </summary>
	private eStoreTab m_cardType;

	/// <summary>
	/// Localised string which needs to be set if the item is of the type armor
	/// </summary>
	private string m_key;

	/// <summary>
	/// To hold the callback for itemSelected event
	/// </summary>
	private MyDelegates.DelegateVoidSingleParam<LabItemStructure> m_itemSelectedForEquip;
	/// <summary>
	/// Item Callback
	/// </summary>
	private MyDelegates.DelegateVoidSingleParam<LabItemStructure> m_itemSelectedForView;

	#endregion
	#region PROPERTIES
	/// <summary>
	/// Gets or sets the icon for item description
	/// </summary>
	/// <value>The value.</value>
	public string Icon
	{
		set 
		{ 
			// Setting Icon loads the texture right away. Clean unloads it.
			LoadResource(m_iconTexture, value); 
		}
	}

	public string UnlockMessage
	{
		set { m_labUnlockMsg.text = value; }
	}

	/// <summary>
	/// Sets the name of the item
	/// </summary>
	/// <value>The name.</value>
	public string Name
	{
		set { m_name.text = value; }
	}

	/// <summary>
	/// Gets the glow background.
	/// </summary>
	/// <value>The glow background.</value>
	public UISprite GlowBg
	{
		get { return m_glowBg; }
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="LabItemStructure"/> equip button is visible
	/// </summary>
	/// <value><c>true</c> if equip button visibility; otherwise, <c>false</c>.</value>
	public bool EquipBtnVisibility
	{
		set { m_equipBtn.SetActive(value); }
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="LabItemStructure"/> is offer active and hence
	/// shown on screen
	/// </summary>
	/// <value><c>true</c> if is offer active; otherwise, <c>false</c>.</value>
	public bool IsOfferActive
	{
		set { m_offerBg.SetActive(value); }
	}

	/// <summary>
	/// Sets the offer text. Note that string will be in the for of percentage which then needs to be assigend to the lab
	/// </summary>
	/// <value>The offer text.</value>
	public string OfferText
	{
		set { m_offerText.text = value; }
	}

	/// <summary>
	/// Sets the color of the border.
	/// </summary>
	/// <value>The color of the border.</value>
	public Color BorderColor
	{
		set { m_border.color = value; }
	}

	/// <summary>
	/// Gets or sets the key.We have key so as to fetch the updated equipment if in case of annoying situation
	/// </summary>
	/// <value>The key.</value>
	public string Key
	{
		get { return m_key; }
		set { m_key = value; }
	}

	/// <summary>
	/// Gets or sets the type of the card, helps while fetching the data of parent to populate attributes like upgrade cost, etc
	/// </summary>
	/// <value>The type of the card.</value>
	public eStoreTab CardType
	{
		get { return m_cardType; }
		set { m_cardType = value; }
	}

	/// <summary>
	/// Sets a value indicating whether this instance item unlock indication gameobject is active or not.
	/// </summary>
	public bool IsUpgradeUnlockActive
	{
		set { m_labUpgradeOrItemUnlocked.gameObject.SetActive(value); }
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="LabItemStructure"/> is already calling to action
	/// </summary>
	/// <value><c>true</c> if is to start call to action; otherwise, <c>false</c>.</value>
	public bool IsToStartCTAOnCard
	{
		// The object is enabled or disabled together with the animation flag, so a stopped card
		// also hides its highlight.
		set
		{
			m_callToAction.gameObject.SetActive(value);
			m_callToAction.StartCallToAction = value;
		}
	}

	public CallToAction GetCallToAction
	{
		get { return m_callToAction; }
	}
	#endregion

	#region UNITY_FRAMEWORK_METHODS
	void Start()
	{
		// The click handler on the card root opens the view, while the equip button has its own
		// handler. OnDestroy clears the handler from m_iconBg rather than from the root.
		SetClickEvent(gameObject, OnItemClicked);
		SetClickEvent(m_equipBtn, OnEquipClicked);
	}

	private void OnDestroy()
	{
		DeleteEvent(m_iconBg);
		DeleteEvent(m_equipBtn);
	}

	private void OnEnable()
	{
		// The cost grid is laid out again on enable, since cost roots may have been toggled while
		// the card was inactive.
		m_costGrid.Reposition();
	}
	#endregion
	#region PRIVATE_METHODS

	/// <summary>
	/// Sets the click event.
	/// </summary>
	/// <param name="a_object">A object.</param>
	/// <param name="a_delegate">A delegate.</param>
	private void SetClickEvent(GameObject a_object, UIEventListener.VoidDelegate a_delegate)
	{
		if (a_object != null)
			UIEventListener.Get(a_object).onClick = a_delegate;
	}

	/// <summary>
	/// Deletes the event.
	/// </summary>
	/// <param name="a_object">A object.</param>
	private void DeleteEvent(GameObject a_object)
	{
		if (a_object != null)
			UIEventListener.Get(a_object).onClick = null;
	}

	/// <summary>
	/// Raises the item clicked event.
	/// </summary>
	/// <param name="a_object">A object.</param>
	private void OnItemClicked(GameObject a_object = null)
	{
		if (m_itemSelectedForView != null)
			m_itemSelectedForView(this);
	}

	/// <summary>
	/// Raises the buy clicked event.
	/// </summary>
	/// <param name="a_object">A object.</param>
	private void OnEquipClicked(GameObject a_object = null)
	{
		if (m_itemSelectedForEquip != null)
			m_itemSelectedForEquip(this);
	}


	#endregion
	#region PUBLIC_METHODS

	/// <summary>
	/// Registers the equip event.
	/// </summary>
	/// <param name="a_buyClicked">A buy clicked.</param>
	public void RegisterEquipEvent(MyDelegates.DelegateVoidSingleParam<LabItemStructure> a_buyClicked)
	{
		m_itemSelectedForEquip = a_buyClicked;
	}

	/// <summary>
	/// Registers the item clicked event.
	/// </summary>
	/// <param name="a_itemClicked">A item clicked.</param>
	public void RegisterItemClickedEvent(MyDelegates.DelegateVoidSingleParam<LabItemStructure> a_itemClicked)
	{
		m_itemSelectedForView = a_itemClicked;
	}

	/// <summary>
	/// Gets the upgrade bar.
	/// </summary>
	/// <returns>The upgrade bar.</returns>
	public UpgradeBarStructure GetUpgradeBar(int a_index = 0)
	{
		return m_upgradeBar[a_index];
	}

	/// <summary>
	/// Gets the battle use structure.
	/// </summary>
	/// <returns>The battle use structure.</returns>
	public BattleUseStructure GetBattleUse(int a_index = 0)
	{
		return m_battleUseBar[a_index];
	}

	/// <summary>
	/// Sets the specified equipment to its state specified
	/// </summary>
	/// <param name="a_state">The State</param>
	public void SetItem(eStoreItemState a_state)
	{
		// The unlock label and the cost grid are always hidden first, so a reused card does not
		// show them from an earlier state. SetCostOnCard turns the cost grid back on.
		IsUpgradeUnlockActive = false;
		m_costGrid.gameObject.SetActive(false);
		switch (a_state)
		{
			// Only owned states show battle use bars. Only NonPurchased and Locked show the gold
			// cost label.
			case eStoreItemState.Equiped:
				m_equipBtn.SetActive(false);
				m_goldCostLabel.gameObject.SetActive(false);
				m_lockRoot.SetActive(false);
				m_offerBg.SetActive(false);
				m_equippedSpr.SetActive(true);

				for (int l_counter =0; l_counter < m_battleUseBar.Length; l_counter++)
				m_battleUseBar[l_counter].SetBattleUseVisibility = true;
				break;
			case eStoreItemState.OwnedCompatible:
				m_equipBtn.SetActive(true);
				m_equipBtn.SetActive (true);
				m_equipBtnLabel.GetComponent<UILabel>().text =  ScriptLocalization.Get("KEY_EQUIP").ToUpper();
				m_goldCostLabel.gameObject.SetActive(false);
				m_lockRoot.SetActive(false);
				m_offerBg.SetActive(false);
				m_equippedSpr.SetActive(false);

				for (int l_counter =0; l_counter < m_battleUseBar.Length; l_counter++)
					m_battleUseBar[l_counter].SetBattleUseVisibility = true;
				break;
			case eStoreItemState.OwnedNonCompatible:
				m_equipBtn.SetActive(false);
				m_goldCostLabel.gameObject.SetActive(false);
				m_lockRoot.SetActive(false);
				m_offerBg.SetActive(false); 
				m_equippedSpr.SetActive(false);

				for (int l_counter =0; l_counter < m_battleUseBar.Length; l_counter++)
					m_battleUseBar[l_counter].SetBattleUseVisibility = true;
				break;
			case eStoreItemState.NonPurchased:
				m_equipBtn.SetActive(false);
				m_goldCostLabel.gameObject.SetActive(true);
				m_lockRoot.SetActive(false);
				m_offerBg.SetActive(false);
				m_equippedSpr.SetActive(false);

				for (int l_counter =0; l_counter < m_battleUseBar.Length; l_counter++)
					m_battleUseBar[l_counter].SetBattleUseVisibility = false;
				break;
			case eStoreItemState.Locked:
				m_lockRoot.SetActive(true);
				m_equipBtn.SetActive(false);
				m_goldCostLabel.gameObject.SetActive(true);
				m_lockRoot.SetActive(true);
				m_offerBg.SetActive(false);
				m_equippedSpr.SetActive(false);

				for (int l_counter =0; l_counter < m_battleUseBar.Length; l_counter++)
					m_battleUseBar[l_counter].SetBattleUseVisibility = false;
				break;
		}
	}

	/// <summary>
	/// Sets the offer on card.
	/// </summary>
	/// <param name="a_offerColor">A offer color.</param>
	public void SetOfferOnCard(Color32 a_offerColor)
	{
		// An offer replaces the state glow colour, so this must run after SetBgGlowColor to take
		// effect.
		m_glowBg.color = a_offerColor;
		m_offerBg.SetActive(true);
	}

	/// <summary>
	/// Sets the color of the bg glow.
	/// </summary>
	/// <param name="a_managerController">A manager controller.</param>
	/// <param name="a_state">A state.</param>
	public void SetBgGlowColor(LabManagerController a_managerController, eStoreItemState a_state)
	{
		switch (a_state)
		{
			case eStoreItemState.Equiped:
				m_glowBg.color = a_managerController.EquippedColor;
				break;
			case eStoreItemState.OwnedCompatible:
				m_glowBg.color = a_managerController.PurchasedColor;
				break;
			case eStoreItemState.OwnedNonCompatible:
				m_glowBg.color = a_managerController.PurchasedColor;
				break;
			case eStoreItemState.NonPurchased:
				m_glowBg.color = a_managerController.NonPurchasedColor;
				break;
			case eStoreItemState.Locked:
				m_glowBg.color = a_managerController.LockColor;
				break;
		}
	}

	/// <summary>
	/// Sets the cost on card.
	/// </summary>
	/// <param name="a_managerController">A manager controller.</param>
	/// <param name="a_cost">Cost of equipment which is to be validated</param>
	public void SetCostOnCard(LabManagerController a_managerController, GalneLin.CurrencyHolder a_cost)
	{
		m_costGrid.gameObject.SetActive(true);
		int l_goldCurrency = a_managerController.GetGoldCurrency(a_cost);
		int l_silverCurrency = a_managerController.GetSilverCurrency(a_cost);

		// A zero amount hides that currency's root. The grid is then repositioned so the remaining
		// cost closes the gap.
		if (l_goldCurrency > 0)
		{
			m_goldCostRoot.SetActive(true);
			m_goldCostLabel.text = l_goldCurrency.ToString();
		}
		else
		{
			m_goldCostRoot.SetActive(false);
		}

		if (l_silverCurrency > 0)
		{
			m_silverCostRoot.SetActive(true);
			m_silverCostLabel.text = l_silverCurrency.ToString();
		}
		else
		{
			m_silverCostRoot.SetActive(false);
		}

		m_costGrid.Reposition();
	}

	/// <summary>
	/// Sets the upgrade or item unlocked on card.
	/// </summary>
	/// <param name="a_parent">If set to <c>true</c> a parent.</param>
	/// <param name="a_upgrade">If set to <c>true</c> a upgrade.</param>
	public void SetUpgradeOrItemUnlockedOnCard(bool a_parent, bool a_upgrade)
	{
		// Only turns the label on; a_parent is not read, and hiding is left to SetItem.
		if (a_upgrade)
			IsUpgradeUnlockActive = true;
	}

	/// <summary>
	/// Loads the asked resource
	/// </summary>
	/// <param name="a_object">A object.</param>
	/// <param name="a_path">A path.</param>
	protected void LoadResource(UITexture a_object, string a_path)
	{
		a_object.mainTexture = AssetBundles.LoadResource(a_path) as Texture;
	}

	public void Clean()
	{
		if (m_iconTexture != null)
		{
			// The icon's texture is unloaded and the reference cleared, so a reused card shows no
			// stale icon and the asset is released.
			Resources.UnloadAsset(m_iconTexture.mainTexture);
			m_iconTexture.mainTexture = null;
		}
	}

	/// <summary>
	/// Gets the upgrade bar current value.
	/// </summary>
	/// <returns>The upgrade bar current value.</returns>
	public float GetUpgradeBarCurrentValue(int a_index)
	{
		return m_upgradeBar[a_index].GetCurrentProgressBarValue;
	}
	#endregion
}
