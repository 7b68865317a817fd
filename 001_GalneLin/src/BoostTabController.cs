/*
 * Drives the pre-fight boost popup, which has a row of tabs for normal boosts and one slot for a
 * special boost, each with buy and equip buttons. SetBoostPopup must be called first. It stores
 * the UI manager and popup, fills the tabs from the boost manager in the collection's enumeration
 * order, and picks a tab to select. Tab i therefore matches the i-th entry of BoostCollection, and
 * several methods rely on that. Selecting a tab rotates a pointer, and OnTweenRotationOver then
 * redraws the buttons, glow, icon and text. Buy and equip handlers update the boost objects,
 * redraw counts and call optional delegates.
 */
using UnityEngine;
using System.Collections.Generic;
using GalneLin;
using StateMachine;

public class BoostTabController : TabControllerBase
{
    [SerializeField]
    public UILabel m_labTips;
    [SerializeField]
    UILabel m_labNormalBoostName;
    [SerializeField]
    UILabel m_labNormalBoostInfo;

    [SerializeField]
    UILabel m_labCntSpecial;

    [SerializeField]
    UIBuyBtnHandler m_normalBuyBtn;
    [SerializeField]
    UIButton m_normalEquipBtn;
    [SerializeField]
    UILabel m_normalEquipBtnLab;
    [SerializeField]
    GameObject m_specialCntGo;
    [SerializeField]
    UISprite m_sprSpecialTickMark;

    [SerializeField]
    UIBuyBtnHandler m_specialBuyBtn;
    [SerializeField]
    UIButton m_specialEquipBtn;
    [SerializeField]
    UILabel m_specialEquipBtnLab;

    [SerializeField]
    UIButton m_popupCloseBtn;

    [SerializeField]
    CallToAction m_normalBuyCTA;
    [SerializeField]
    CallToAction m_normalEquipCTA;
    [SerializeField]
    CallToAction m_specialBuyCTA;
    [SerializeField]
    CallToAction m_specialEquipCTA;
    [SerializeField]
    CallToAction m_healthBoostCTA;
    [SerializeField]
    CallToAction m_closeCTA;

    [SerializeField]
    TweenRotation m_tweenRotation;
    [SerializeField]
    UISprite m_sprSelectedBoost;
    [SerializeField]
    GameObject m_emptyBoostBg;

    [SerializeField]
    UILabel m_labTapToBuyEquip;

    /// <summary>
    /// OnTweenRotationOver tints the current tab with the equip colour when it holds the equipped
    /// normal boost, and with the selected colour otherwise.
    /// </summary>
    public Color32 m_equipBoostGlowColor;
    public Color32 m_selectedBoostGlowColor;

    public GameObject m_fightBtn;
    public UILabel m_fightEnergyLab;
    public UILabel m_fightLab;

    public UILabel m_fightFtueTryOutLab;

    /// <summary>
    /// Set in SetBoostPopup; every count and equip method reads it, so none of them work before
    /// that call.
    /// </summary>
    private BoostManager m_boostManager;

    /// <summary>
    /// The special boost shown in the special slot; SetSpecialBoostOnScreen leaves it as the last
    /// entry of SpBoostCollection.
    /// </summary>
    private BoostBase m_currentSpBoost;

    private PreFightUIManager m_uimanager;

    private BoostIAPPopup m_popupBaseClass;

    /// <summary>
    /// These delegates are called at the end of the matching handler, and only when assigned.
    /// </summary>
    public MyDelegates.DelegateVoid OnNormalEquipClicked { get; set; }
    public MyDelegates.DelegateVoid OnNormalBuyClicked { get; set; }
    public MyDelegates.DelegateVoid OnSpecialEquipClicked { get; set; }
    public MyDelegates.DelegateVoid OnSpecialBuyClicked { get; set; }
    public MyDelegates.DelegateVoid OnSpecialBoostClicked { get; set; }
    public MyDelegates.DelegateVoid CallBackOnFightClicked { set; get; }

    #region simple properties
    public CallToAction CTANormalBuy
    {
        get
        {
            return m_normalBuyCTA;
        }
    }


    public CallToAction CTANormalEquip
    {
        get
        {
            return m_normalEquipCTA;
        }
    }

    public CallToAction CTASpBuy
    {
        get
        {
            return m_specialBuyCTA;
        }
    }

    public CallToAction CTASpEquip
    {
        get
        {
            return m_specialEquipCTA;
        }
    }

    public CallToAction CTAHealthBoost
    {
        get
        {
            return m_healthBoostCTA;
        }
    }

    public CallToAction CTACloseBtn
    {
        get
        {
            return m_closeCTA;
        }
    }

    /// <summary>
    /// Buy buttons are exposed through the m_button field of their UIBuyBtnHandler.
    /// </summary>
    public UIButton NormalBuyBtn { get { return m_normalBuyBtn.m_button; } }
    public UIButton NormalEquipBtn { get { return m_normalEquipBtn; } }
    public UIButton SpBuyBtn { get { return m_specialBuyBtn.m_button; } }
    public UIButton SpEquipBtn { get { return m_specialEquipBtn; } }
    public UIButton PopupCloseBtn { get { return m_popupCloseBtn; } }
    public BoostBase CurrentSPBoost { get { return m_currentSpBoost; } }

    #endregion simple_properties

    #region Engine functions
    void Start()
    {
    }
    #endregion enginefunctions

    #region initializing
    /// <summary>
    /// The tabs must be filled before SetNormalBoostOnSCreen, because RefreshCounts reads each
    /// tab's Boost. The fight button stays hidden until SetFightButton, and the selected icon stays
    /// hidden until the first rotation ends.
    /// </summary>
    public void SetBoostPopup(PreFightUIManager a_uiManager, BoostIAPPopup a_basePopup)
    {
        m_popupBaseClass = a_basePopup;
        m_uimanager = a_uiManager;
        m_fightBtn.SetActive(false);
        m_boostManager = GameManager.Instance.PlayerProfile.Inventory.BoostMgr;

        m_sprSelectedBoost.gameObject.SetActive(false);

        SetBoostTipOnScreen();
        SetBoostBtnClickEvent(OnBoostClicked);
        int m_tabCounter = 0;
        // Expects at least as many tabs as normal boosts, with every tab a BoostTabbutton, because
        // of the index and cast.
        foreach (KeyValuePair<string, BoostBase> m_item in m_boostManager.BoostCollection)
        {
            ((BoostTabbutton)m_tabs[m_tabCounter]).Boost = m_item.Value;
            ((BoostTabbutton)m_tabs[m_tabCounter]).BoostSprite = m_item.Value.BoostIconName;
            m_tabCounter++;
        }
        SetNormalBoostOnSCreen();
        SetSpecialBoostOnScreen();
    }


    /// <summary>
    /// Assigns rather than adds, so the handler replaces any earlier onClick on every tab.
    /// </summary>
    public void SetBoostBtnClickEvent(UIEventListener.VoidDelegate a_callBackForNormal)
    {
        for (int i = 0; i < m_tabs.Length; i++)
        {
            UIEventListener.Get(m_tabs[i].gameObject).onClick = a_callBackForNormal;
        }
    }

    /// <summary>
    /// Clears the handlers set in SetBoostBtnClickEvent so tab clicks no longer call into this
    /// destroyed component.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < m_tabs.Length; i++)
        {
            UIEventListener.Get(m_tabs[i].gameObject).onClick = null;
        }
    }

    void SetBoostTipOnScreen()
    {
        // Picks a tip key of type BOOST and shows its localized text.
        m_labTips.text = I2.Loc.ScriptLocalization.Get(GameManager.Instance.Tips.GetTip(eTipType.BOOST));
    }

    /// <summary>
    /// Chooses the tab selected on opening. The tab holding the equipped normal boost wins.
    /// Otherwise it is the first boost with the highest owned count: counts [0, 2, 5, 5] select
    /// index 2, because only a strictly greater count replaces the choice. With nothing owned and
    /// nothing equipped, no tab is selected and the pointer does not rotate.
    /// </summary>
    void SetNormalBoostOnSCreen()
    {
        int m_counter = 0;
        int m_equippBoostIndex = -1;

        int m_bestBoostCount = 0; //tells us which tab to select on open.
        bool m_isNormalBoostEquipped = false;
        BoostBase m_bestBoost = null;
        foreach (KeyValuePair<string, BoostBase> m_boostDetails in m_boostManager.BoostCollection)
        {
            if (m_bestBoost == null && m_boostDetails.Value.BoostCount > 0)
            {
                m_bestBoost = m_boostDetails.Value;
                m_equippBoostIndex = m_counter;
            }

            // Every tab starts with its glow off and its plain count, before the equipped check
            // below changes one of them.
            SetNormalBoostState(((BoostTabbutton)m_tabs[m_counter]), m_equipBoostGlowColor, false);
            SetBoostCntOnScreen(m_counter, m_boostDetails.Value.BoostCount, false);
            if (m_boostDetails.Value.BoostCount > m_bestBoostCount)
            {
                m_bestBoost = m_boostDetails.Value;
                m_equippBoostIndex = m_counter;
                m_bestBoostCount = m_boostDetails.Value.BoostCount;
            }
            if (m_boostManager.CurrentNormalBoost != null && m_boostDetails.Value.BoostStringID == m_boostManager.CurrentNormalBoost.BoostStringID)
            {
                m_isNormalBoostEquipped = true;
                ToggleBtn(m_boostDetails.Value, m_normalEquipBtn.gameObject, m_normalBuyBtn, m_boostDetails.Value.Cost, m_normalEquipBtnLab, true);
                // Shows the owned count minus one for the equipped boost; RefreshCounts at the end
                // switches this tab to the tick mark instead.
                SetBoostCntOnScreen(m_counter, m_boostDetails.Value.BoostCount - 1, false);
                SetNormalBoostState(((BoostTabbutton)m_tabs[m_counter]), m_equipBoostGlowColor, true);
                m_tabs[m_counter].Toggle(); //this is must.
                m_currentTab = m_tabs[m_counter];
            }
            m_counter++;
        }

        if (!m_isNormalBoostEquipped)
        {
            if (m_bestBoost != null)
            {
                m_tabs[m_equippBoostIndex].Toggle();
                m_currentTab = m_tabs[m_equippBoostIndex];
                ToggleBtn(((BoostTabbutton)m_currentTab).Boost, m_normalEquipBtn.gameObject, m_normalBuyBtn, ((BoostTabbutton)m_currentTab).Boost.Cost, m_normalEquipBtnLab);
                // Delayed by half a second and called by method name, so renaming SetTweenRotation
                // would break it.
                Invoke("SetTweenRotation", 0.5f);
            }
        }
        else
        {
            Invoke("SetTweenRotation", 0.5f);
        }
        RefreshCounts();
    }


    /// <summary>
    /// With a_isVisible false the colour is ignored and the glow is simply turned off.
    /// </summary>
    void SetNormalBoostState(BoostTabbutton a_btn, Color32 a_color, bool a_isVisible = true)
    {
        if (a_isVisible)
        {
            a_btn.GlowBgColor = a_color;
        }
        else
        {
            a_btn.SetBoostGlowInActive();
        }
    }

    /// <summary>
    /// Covers three states. An equipped boost shows an "equipped" button whose collider is off, so
    /// it takes no clicks. An owned but unequipped boost (count above 0) shows a clickable equip
    /// button. Anything else hides the equip button and shows the buy button with its price.
    /// </summary>
    void ToggleBtn(BoostBase a_item, GameObject a_equip, UIBuyBtnHandler m_btnBuy, CurrencyHolder a_currency, UILabel a_equipBtnLabel, bool a_currentEquipped = false)
    {
        if (a_currentEquipped)
        {
            m_btnBuy.IsVisible = false;
            a_equip.SetActive(true);
            a_equipBtnLabel.text = I2.Loc.ScriptLocalization.Get("KEY_EQUIPPED");
            UIButton m_btn = a_equip.GetComponent<UIButton>();
            m_btn.GetComponent<UIButton>().enabled = false;
            a_equip.GetComponent<BoxCollider>().enabled = false;
            m_btn.GetComponent<UIButton>().enabled = true;
        }
        else if (a_item.BoostCount > 0 && !a_currentEquipped)
        {
            UIButton m_btn = a_equip.GetComponent<UIButton>();
            m_btn.GetComponent<UIButton>().enabled = false;
            a_equip.GetComponent<BoxCollider>().enabled = true;
            m_btn.GetComponent<UIButton>().enabled = true;
            a_equipBtnLabel.text = I2.Loc.ScriptLocalization.Get("KEY_EQUIP");
            a_equip.SetActive(true);
            m_btnBuy.IsVisible = false;
        }
        else
        {
            a_equip.SetActive(false);
            m_btnBuy.IsVisible = true;
            m_btnBuy.SetPrice(a_currency);
        }
    }

    void ToggleMessage(BoostBase a_item, UILabel a_name, UILabel a_info)
    {
        a_name.text = I2.Loc.ScriptLocalization.Get(a_item.TextKeyID);
        a_info.text = I2.Loc.ScriptLocalization.Get(a_item.InfoKeyID);
    }

    /// <summary>
    /// Walks the first BoostCollection.Count tabs. The tab holding the equipped normal boost gets
    /// the tick mark, and every other tab gets its own owned count.
    /// </summary>
    void RefreshCounts()
    {
        for (int i = 0; i < m_boostManager.BoostCollection.Count; i++)
        {
            if (m_boostManager.CurrentNormalBoost != null && ((BoostTabbutton)m_tabs[i]).Boost.BoostStringID == m_boostManager.CurrentNormalBoost.BoostStringID)
            {
                SetBoostCntOnScreen(i, (m_boostManager.CurrentNormalBoost).BoostCount - 1, true);
            }
            else
            {
                SetBoostCntOnScreen(i, ((BoostTabbutton)m_tabs[i]).Boost.BoostCount, false);
            }
        }
    }

    /// <summary>
    /// For the equipped tab the count argument is ignored. Otherwise a count of 3 shows "3", and 0
    /// or less clears the label and hides the count.
    /// </summary>
    void SetBoostCntOnScreen(int a_tabIndex, int m_boostCnt, bool a_isequippedBoost = false)
    {
        if (a_isequippedBoost)
        {
            ((BoostTabbutton)m_tabs[a_tabIndex]).EnableBoostCnt = false;
            ((BoostTabbutton)m_tabs[a_tabIndex]).EnableBoostTickMark = true;
        }
        else if (m_boostCnt > 0)
        {
            m_tabs[a_tabIndex].TabLabel = m_boostCnt.ToString();
            ((BoostTabbutton)m_tabs[a_tabIndex]).EnableBoostCnt = true;
        }
        else
        {
            m_tabs[a_tabIndex].TabLabel = string.Empty;
            ((BoostTabbutton)m_tabs[a_tabIndex]).EnableBoostCnt = false;
        }
    }

    //select any of the boost item.
    public void OnBoostClicked(GameObject a_obj)
    {
        // Turns off the previous tab and its glow, except when that tab holds the equipped boost.
        // It then selects the new tab, logs analytics and starts the pointer rotation, whose end
        // handler redraws the panel.
        BoostTabbutton m_newTabsButton = a_obj.GetComponent<BoostTabbutton>();

        if (m_currentTab != null)
        {
            m_currentTab.Toggle();  // deactive current btn
            if (m_boostManager.CurrentNormalBoost == null || m_boostManager.CurrentNormalBoost.BoostStringID != ((BoostTabbutton)m_currentTab).Boost.BoostStringID)
            {
                ((BoostTabbutton)m_currentTab).SetBoostGlowInActive();
            }
        }
        m_newTabsButton.Toggle();
        m_currentTab = m_newTabsButton;
        AnalyticsEventHandler.Boost("Boost_Selected", ((BoostTabbutton)m_currentTab).Boost.BoostStringID);
        SetTweenRotation();
    }
    #endregion Initializing

    #region normalBoostFunctions
    /// <summary>
    /// The glow update must run before DoBoostCalculation. It reads CurrentNormalBoost while that
    /// still names the previously equipped boost, which is how that tab's glow gets turned off.
    /// </summary>
    public void OnEquipNormalClicked()
    {
        ToggleBoostEquipStateOnEquip();
        DoBoostCalculation();
        m_normalEquipCTA.StartCallToAction = false;
        if (OnNormalEquipClicked != null)
        {
            OnNormalEquipClicked();
        }

        // Runs after the equip, so it logs the newly equipped boost.
        AnalyticsEventHandler.Boost("Boost_Equip", m_boostManager.CurrentNormalBoost.BoostStringID);
    }

    public void OnPurchaseNormalClicked()
    {
        // PurchaseBoost on the UI manager decides whether the purchase goes through. On success
        // the boost is bought, counts and buttons are redrawn, and it is equipped at once.
        BoostBase m_item = ((BoostTabbutton)m_currentTab).Boost;
        if (m_uimanager.PurchaseBoost(m_item))
        {
            m_item.PurchaseThisBoost();
            ToggleBtn(m_item, m_normalEquipBtn.gameObject, m_normalBuyBtn, m_item.Cost, m_normalEquipBtnLab);
            SetTweenRotation();
            RefreshCounts();
            OnEquipNormalClicked();
            AnalyticsEventHandler.Boost("Boost_Purchase", m_item.BoostStringID);
        }
        // The call-to-action stop and delegate run whether or not the purchase succeeded.
        m_normalBuyCTA.StartCallToAction = false;
        if (OnNormalBuyClicked != null)
        {
            OnNormalBuyClicked();
        }
    }

    void DoBoostCalculation()
    {
        // Equips the current tab's boost and then redraws counts so that tab shows the tick mark.
        BoostBase m_item = ((BoostTabbutton)m_currentTab).Boost;
        m_item.EquipPlayerBoost();
        RefreshCounts();
        ToggleBtn(m_item, m_normalEquipBtn.gameObject, m_normalBuyBtn, m_item.Cost, m_normalEquipBtnLab, true);
    }

    void ToggleBoostEquipStateOnEquip()
    {
        // The current tab gets the equip glow, then the tab of the previously equipped boost has
        // its glow turned off; the colour passed there is ignored.
        SetNormalBoostState(((BoostTabbutton)m_currentTab), m_equipBoostGlowColor, true);
        if (m_boostManager.CurrentNormalBoost != null)
        {
            for (int i = 0; i < m_tabs.Length; i++)
            {
                BoostBase m_item = ((BoostTabbutton)m_tabs[i]).Boost;
                if (m_item.BoostStringID == m_boostManager.CurrentNormalBoost.BoostStringID)
                {
                    SetNormalBoostState(((BoostTabbutton)m_tabs[i]), m_selectedBoostGlowColor, false);
                }
            }
        }
    }

    void SetTweenRotation()
    {
        // Rotates from the previous target to the current tab's BoostPointerAngle on z, so each
        // rotation continues from where the last one ended.
        m_tweenRotation.ResetToBeginning();
        Quaternion temp = m_tweenRotation.gameObject.transform.localRotation;
        m_tweenRotation.from = m_tweenRotation.to;
        m_tweenRotation.to = new Vector3(temp.x, temp.y, ((BoostTabbutton)m_currentTab).BoostPointerAngle);
        m_tweenRotation.PlayForward();
    }

    public void OnTweenRotationOver()
    {
        // Hides the empty placeholder and tap hint, and shows the selected boost's icon copied
        // from the tab sprite.
        m_labTapToBuyEquip.gameObject.SetActive(false);
        m_emptyBoostBg.SetActive(false);
        m_sprSelectedBoost.gameObject.SetActive(true);
        if (m_boostManager.CurrentNormalBoost != null && m_boostManager.CurrentNormalBoost.BoostStringID == ((BoostTabbutton)m_currentTab).Boost.BoostStringID)
        {
            ToggleBtn(((BoostTabbutton)m_currentTab).Boost, m_normalEquipBtn.gameObject, m_normalBuyBtn, ((BoostTabbutton)m_currentTab).Boost.Cost, m_normalEquipBtnLab, true);
            SetNormalBoostState(((BoostTabbutton)m_currentTab), m_equipBoostGlowColor, true);
        }
        else
        {
            ToggleBtn(((BoostTabbutton)m_currentTab).Boost, m_normalEquipBtn.gameObject, m_normalBuyBtn, ((BoostTabbutton)m_currentTab).Boost.Cost, m_normalEquipBtnLab);
            SetNormalBoostState(((BoostTabbutton)m_currentTab), m_selectedBoostGlowColor, true);
        }
        m_sprSelectedBoost.atlas = ((BoostTabbutton)m_currentTab).m_boostSprite.atlas;
        m_sprSelectedBoost.spriteName = ((BoostTabbutton)m_currentTab).m_boostSprite.spriteName;
        ToggleMessage(((BoostTabbutton)m_currentTab).Boost, m_labNormalBoostName, m_labNormalBoostInfo);
    }
    #endregion normalBoostFunctions

    #region specialFuctions
    /// <summary>
    /// Expects at least one special boost, because m_currentSpBoost is read after the loop. When
    /// none matches the equipped special boost, the buttons are set up for the last entry.
    /// </summary>
    void SetSpecialBoostOnScreen()
    {
        bool m_isBoostEquipped = false;
        foreach (KeyValuePair<string, BoostBase> m_boostDetails in m_boostManager.SpBoostCollection)
        {
            m_currentSpBoost = m_boostDetails.Value;
            if (m_boostManager.CurrentSPBoost != null && m_boostDetails.Value.BoostStringID == m_boostManager.CurrentSPBoost.BoostStringID)
            {
                m_isBoostEquipped = true;
                ToggleBtn(m_boostDetails.Value, m_specialEquipBtn.gameObject, m_specialBuyBtn, m_boostDetails.Value.Cost, m_specialEquipBtnLab, true);
            }
            RefreshSpecialCnt();
        }

        if (!m_isBoostEquipped)
        {
            ToggleBtn(m_currentSpBoost, m_specialEquipBtn.gameObject, m_specialBuyBtn, m_currentSpBoost.Cost, m_specialEquipBtnLab);
        }
    }


    /// <summary>
    /// A visible sprite takes the equipped special boost's icon, so CurrentSPBoost must be set in
    /// that case.
    /// </summary>
    void SetEquippedSpecialBoost(UISprite a_equippedSpr, bool a_isVisible = true)
    {
        if (a_isVisible)
        {
            a_equippedSpr.spriteName = m_boostManager.CurrentSPBoost.BoostIconName;
        }
        a_equippedSpr.gameObject.SetActive(a_isVisible);
    }

    void RefreshSpecialCnt()
    {
        // The equipped special boost shows a tick mark. Otherwise the count is shown when above 0,
        // and the whole count object is hidden at 0.
        if (m_boostManager.CurrentSPBoost != null && m_currentSpBoost.BoostStringID == m_boostManager.CurrentSPBoost.BoostStringID)
        {
            m_specialCntGo.SetActive(true);
            m_labCntSpecial.gameObject.SetActive(false);
            m_sprSpecialTickMark.gameObject.SetActive(true);
        }
        else
        {
            m_sprSpecialTickMark.gameObject.SetActive(false);
            if (m_currentSpBoost.BoostCount > 0)
            {
                m_labCntSpecial.text = m_currentSpBoost.BoostCount.ToString();
                m_specialCntGo.SetActive(true);
            }
            else
            {
                m_labCntSpecial.text = string.Empty;
                m_specialCntGo.SetActive(false);
            }
        }
    }

    public void OnSPBoostClicked()
    {
        if (OnSpecialBoostClicked != null)
        {
            OnSpecialBoostClicked();
        }
    }

    public void OnEquipSPClicked()
    {
        // Equips the special boost by its string ID through the boost manager, then shows the tick
        // and the equipped state.
        m_boostManager.SetSelectedBoostByBoostID(m_currentSpBoost.BoostStringID);
        RefreshSpecialCnt();
        ToggleBtn(m_currentSpBoost, m_specialEquipBtn.gameObject, m_specialBuyBtn, m_currentSpBoost.Cost, m_specialEquipBtnLab, true);
        m_specialEquipCTA.StartCallToAction = false;

        if (OnSpecialEquipClicked != null)
        {
            OnSpecialEquipClicked();
        }
        AnalyticsEventHandler.Boost("Boost_Equip", m_currentSpBoost.BoostStringID);
    }

    public void OnPurchaseSPClicked()
    {
        // Like the normal purchase, a successful buy equips the special boost at once. The
        // call-to-action stop, delegate and purchase analytics event run whether or not it
        // succeeded.
        if (m_uimanager.PurchaseBoost(m_currentSpBoost))
        {
            m_currentSpBoost.PurchaseThisBoost();
            ToggleBtn(m_currentSpBoost, m_specialEquipBtn.gameObject, m_specialBuyBtn, m_currentSpBoost.Cost, m_specialEquipBtnLab);
            RefreshSpecialCnt();
            OnEquipSPClicked();
        }
        m_specialBuyCTA.StartCallToAction = false;
        if (OnSpecialBuyClicked != null)
        {
            OnSpecialBuyClicked();
        }
        AnalyticsEventHandler.Boost("Boost_Purchase", m_currentSpBoost.BoostStringID);
    }

    #endregion specialFunctions

    #region fightButton
    /// <summary>
    /// After the tutorial is complete or force-completed, the button shows the battle energy cost
    /// unless try-out text is given, in which case that text replaces the cost. During the tutorial
    /// only the try-out label shows, with the given text or the localized fight key.
    /// </summary>
    public void SetFightButton(string a_tryout = null)
    {
        GameManager m_gameManager = GameManager.Instance;
        m_fightBtn.SetActive(true);
        if (m_gameManager.MyFtueManager.CurrentStage == eFtuePhases.FTUE_COMPLET || m_gameManager.MyFtueManager.CurrentStage == eFtuePhases.FTUE_FORCE_COMPLETE)
        {
            if (a_tryout == null)
            {
                m_fightEnergyLab.gameObject.SetActive(true);
                m_fightLab.gameObject.SetActive(true);
                m_fightFtueTryOutLab.gameObject.SetActive(false);
                m_fightEnergyLab.text = m_gameManager.CurrentFightMode.ZombieBattleUse.ToString();
            }
            else
            {
                m_fightEnergyLab.gameObject.SetActive(false);
                m_fightLab.gameObject.SetActive(false);
                m_fightFtueTryOutLab.gameObject.SetActive(true);
                m_fightFtueTryOutLab.text = a_tryout;
            }
        }
        else
        {
            m_fightEnergyLab.gameObject.SetActive(false);
            m_fightLab.gameObject.SetActive(false);
            m_fightFtueTryOutLab.gameObject.SetActive(true);
            if (a_tryout != null)
            {
                m_fightFtueTryOutLab.text = a_tryout;
            }
            else
            {
                m_fightFtueTryOutLab.text = I2.Loc.ScriptLocalization.Get("KEY_FIGHT");
            }
        }
    }


    public void OnFightClicked()
    {
        // The callback runs before the popup stored by SetBoostPopup is closed.
        if (CallBackOnFightClicked != null)
        {
            CallBackOnFightClicked();
        }
        m_popupBaseClass.Close();
    }
    #endregion
}
