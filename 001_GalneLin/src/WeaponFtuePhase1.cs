/*
 * The first weapon tutorial step runs while the lab is on the Weapons tab. CallToActionIsEnabled
 * shows an NPC message, hides the zombie button and icon, and freezes the scroll view.
 * DecideCTAForCard, called by the manager, attaches the shared card call-to-action to the card
 * whose key equals the manager's WeaponKey, centres the view on that card, and locks every other
 * card. When the lab reports a Weapons-tab card click whose selected equipment has that key, the
 * phase clears the highlight, saves the key to FTUE pref data and ends. EndPhase then unfreezes
 * scrolling. Lab event handlers are added in OnEnable and removed in OnDisable.
 */
using System;
using System.Linq;
using UnityEngine;

public class WeaponFtuePhase1 : FtuePhaseBase
{

    #region Variable Defination
    [SerializeField]
    private ZombieWeaponFtueManager m_manager = null;

    [SerializeField]
    private MenuFTUEManager m_menuFtueMag = null;

    [SerializeField]
    private GameObject m_WeaponButton = null;

    [SerializeField]
    private LabEquipmentselectionScreen m_equipmentSelectionScreen = null;

    [SerializeField]
    private UICenterOnChild m_centerOnChild;

    [SerializeField]
    private FTUEMessage m_npcMessage = null;

    [SerializeField]
    private CallToAction m_cardCTA = null;

    [SerializeField]
    private CallToAction m_callToAction = null;

    [SerializeField]
    private GameObject m_zombieButton = null;

    [SerializeField]
    private UIScrollView m_ScrollView = null;

    /// <summary>
    /// The grid child whose key matched WeaponKey in the last SetColliderForNonClickableItems pass;
    /// resetSelectedCard reads it.
    /// </summary>
    private GameObject m_SelectedCard;
    /// <summary>
    /// Holds eStoreTab.Max until CallToActionIsEnabled copies the lab's selected tab into it.
    /// </summary>
    private eStoreTab m_SelectionTab = eStoreTab.Max;

    #endregion variable define
    /// <summary>
    /// Hides the HUD next and back call-to-actions through the manager, so they stay off while this
    /// phase runs.
    /// </summary>
    protected override void Start()
    {
        m_manager.OnNextCalltoAction(false);
        m_manager.OnBackCalltoAction(false);
    }

    protected override void Update()
    {
    }

    protected override void OnEnable()
    {
        // These handlers are removed again in OnDisable, so repeated enable/disable cycles never
        // stack duplicate subscriptions.
        m_menuFtueMag.GetLabManager.OnFtueArmorWeapon += OnClickArmorWeapon;
        m_menuFtueMag.GetLabManager.OnFtueCardClick += OnZombieCardClick;
        // Runs on every enable, so the tab check and message repeat each time this phase becomes
        // active.
        OnReset();
    }

    protected override void OnDisable()
    {
        m_menuFtueMag.GetLabManager.OnFtueArmorWeapon -= OnClickArmorWeapon;
        m_menuFtueMag.GetLabManager.OnFtueCardClick -= OnZombieCardClick;
        base.OnDisable();
    }

    protected override void OnDestroy()
    {

    }

    protected override void EndPhase()
    {
        // Undoes the scroll freeze set by CallToActionIsEnabled before the base phase ending runs.
        m_ScrollView.enabled = true;
        base.EndPhase();
    }

    public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
    {
        m_onEnd = a_onEnd;
    }

    public void OnReset()
    {
        // Invoke looks OnHud up by its string name after 0.2 s, so renaming OnHud also requires
        // changing this string.
        Invoke("OnHud", 0.2f);
        CallToActionIsEnabled(true);
    }

    /// <summary>Message  Of what you need to do in case enable message box</summary>
    public void CallToActionIsEnabled(bool _flag)
    {
        // The decision rests only on the lab's currently selected tab; on any tab other than
        // Weapons the method does nothing.
        m_SelectionTab = m_menuFtueMag.GetLabManager.LabManager.SelectedTab;
        if (m_SelectionTab == eStoreTab.Weapons)
        {
            m_npcMessage.OnReset();
            m_npcMessage.SetCharacter = "npc_lucrezia_small";
            m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("WFTUE_01");
            m_npcMessage.ShowMessage();
            m_menuFtueMag.GetZombieStoreFtue.ButtonEnabled(m_zombieButton, false);
            m_manager.OnEnableZombieIcon(false);
            _flag = false;
            // Scrolling stays off until EndPhase, so the centred target card cannot be scrolled
            // away.
            m_ScrollView.enabled = false;
        }
    }

    private void OnClickArmorWeapon(eStoreTab _tab)
    {
        // Re-runs the tab check against the lab's own selected tab, so the message appears
        // whenever the player switches to Weapons.
        CallToActionIsEnabled(true);
    }

    public void DecideCTAForCard()
    {
        if (m_menuFtueMag.GetLabManager.LabManager.SelectedTab == eStoreTab.Weapons)
        {
            // Every card's own call-to-action is switched off; only the matching card also
            // receives the shared m_cardCTA and the centring. Example: keys A, B, C with WeaponKey
            // B leave A and C plain, and B gets the CTA and is centred. If several keys match, the
            // last one wins.
            if (m_equipmentSelectionScreen.CTACards != null)
            {
                Debug.Log("DecideCTAForCard  WEAPON   " + m_equipmentSelectionScreen.CTACards.Count);
                for (int i = 0; i < m_equipmentSelectionScreen.CTACards.Count; i++)
                {
                    // WeaponKey is a property that looks the key up again on each access, so it is
                    // queried once per card here.
                    if (m_equipmentSelectionScreen.CTACards[i].Key == m_manager.WeaponKey)
                    {
                        m_equipmentSelectionScreen.CTACards[i].IsToStartCTAOnCard = false;
                        m_cardCTA.m_Parent = m_equipmentSelectionScreen.CTACards[i].gameObject;
                        m_cardCTA.StartCallToAction = true;
                        m_centerOnChild.CenterOn(m_equipmentSelectionScreen.CTACards[i].gameObject.transform);
                    }
                    else
                    {
                        m_equipmentSelectionScreen.CTACards[i].IsToStartCTAOnCard = false;
                    }
                }
                // Locks and dims every card except the target, so only the target card can be
                // clicked.
                SetColliderForNonClickableItems(false);
            }
        }
    }

    public void SetColliderForNonClickableItems(bool a_flag)
    {
        // Only direct children of the grid are visited; a child without LabItemStructure or
        // BoxCollider is skipped.
        Transform items = m_equipmentSelectionScreen.EquipmentGrid.transform;
        Debug.Log(" WEAPONSPHASE COUNT  : " + items.childCount);
        for (int i = 0; i < items.childCount; i++)
        {
            LabItemStructure itemGO = items.GetChild(i).gameObject.GetComponent<LabItemStructure>();
            LabEquipmentItemStructure StoreCardInfo = items.GetChild(i).gameObject.GetComponent<LabEquipmentItemStructure>();
            if (itemGO != null)
            {
                BoxCollider box = items.GetChild(i).gameObject.GetComponent<BoxCollider>();
                if (box != null)
                {
                    // The target card is always clickable with DisabledBg false, whatever a_flag
                    // is. Example: a_flag false disables the other colliders and sets their
                    // DisabledBg true; a_flag true restores both.
                    if (itemGO.Key == m_manager.WeaponKey)
                    {
                        if (StoreCardInfo != null)
                        {
                            StoreCardInfo.DisabledBg = false;
                        }
                        m_SelectedCard = items.GetChild(i).gameObject;
                        box.enabled = true;
                    }
                    else
                    {
                        if (StoreCardInfo != null)
                        {
                            StoreCardInfo.DisabledBg = !a_flag;
                        }
                        box.enabled = a_flag;
                    }
                }
            }
        }
    }

    /// <summary>
    /// OnHuds the button.
    /// </summary>
    private void OnHud()
    {
        // Hides the HUD buttons through the zombie store tutorial, with both flags false.
        m_menuFtueMag.GetZombieStoreFtue.OnHudButton(false, false);
    }

    private void OnZombieCardClick(eStoreTab _tab)
    {
        if (_tab == eStoreTab.Weapons)
        {
            // A click on any other card leaves the phase running.
            if (m_menuFtueMag.GetLabManager.LabManager.SelectedEquipment.Key == m_manager.WeaponKey)
            {
                // The highlight is cleared before EndPhase, so the card CTA is detached when the
                // next phase starts.
                resetSelectedCard();
                // Persists the chosen weapon key in the FTUE pref data.
                GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SelectedWeaponKey = m_menuFtueMag.GetLabManager.LabManager.SelectedEquipment.Key;
                EndPhase();
            }
        }
    }

    public void resetSelectedCard()
    {
        // Does nothing until SetColliderForNonClickableItems has recorded a target card.
        if (m_SelectedCard != null)
        {
            BoxCollider box = m_SelectedCard.GetComponent<BoxCollider>();
            LabEquipmentItemStructure StoreCardInfo = m_SelectedCard.GetComponent<LabEquipmentItemStructure>();
            m_cardCTA.OnReset();
            if (StoreCardInfo != null)
            {
                // The target card is left dimmed and unclickable, and the shared CTA is detached
                // from it and stopped.
                StoreCardInfo.DisabledBg = true;
            }
            box.enabled = false;
            m_cardCTA.m_Parent = null;
            m_cardCTA.StartCallToAction = false;
        }
    }
}
