/*
 * Drives the button panel of a zombie stats screen by store state. For each state it shows the
 * matching button root, binds click handlers for that set, fills in prices, and toggles melee
 * pack, passive and move-unlock labels. OnDisable clears the click handler on every button, so
 * handlers must be registered again after the panel is re-enabled. Passive and move-unlock text
 * appear only once the FTUE stage is complete or force-complete. While GameManager reports the
 * zombie store FTUE, each state selection is also passed to NonZombiePurchaseEvent.
 */
using UnityEngine;
using System;
using GalneLin;
using I2.Loc;
using OnePF;

public class ZombieStatsScreenToggleController : MonoBehaviour 
{

    /// <summary>
    /// SetPassiveText hides both of these before FTUE completes and only sets the text afterwards.
    /// </summary>
    [SerializeField] private UILabel m_passiveLab;
    [SerializeField] private UILabel m_passiveInfo;

    /// <summary>
    /// Tinted with the lab controller's enable or disable colour depending on whether the config
    /// has armor.
    /// </summary>
    [SerializeField] private UISprite m_armorTexture;

    [SerializeField] private UISprite m_weaponTexture;
    
    #region Button Sets
    //Equip Button Set
    [SerializeField] private GameObject m_equipBtnRoot; //Equip Root GameObject
    /// <summary>
    /// Each root below holds one state's buttons. SelectButtonSet shows one root for a matched
    /// state, and the lock message root is shown only alongside the lock set.
    /// </summary>
    [SerializeField] private GameObject m_bioEquip;     //Button

    //Purchased Button set
    [SerializeField] private GameObject m_purchasedBtnSetRoot; //Purchase Root GameObject
    [SerializeField] private GameObject m_bioPurchased;     //Button
    [SerializeField] private GameObject m_equipPurchased;   //Button

    //Non-Purchased Button
    [SerializeField] private GameObject m_nonPurchasedBtnSetRoot; //Non-Purchase Root GameObject
    /// <summary>
    /// Both grids are repositioned on enable and after price changes.
    /// </summary>
    [SerializeField] private UIGrid m_nonPurchasedGrid;                   //Grid
    [SerializeField] private GameObject m_bioNonPurchased;   //Button
    [SerializeField] private UIBuyBtnHandler m_softNonPurchased; //Button
    [SerializeField] private UIBuyBtnHandler m_hardNonPurchased; //Button

    //Locked Button
    [SerializeField] private GameObject m_lockBtnSetRoot;   //Lock root GameObject
    [SerializeField] private GameObject m_lockMsgRoot;      //To show locked message
    [SerializeField] private GameObject m_bioLocked;    //Button
    /// <summary>
    /// SelectButtonSet hides this label for owned or equipped items, shows it for non-purchased
    /// items, and leaves it unchanged when locked; SetMoveUnlockMessahe sets its text.
    /// </summary>
    [SerializeField] public UILabel m_labMoveUnlock;
    [SerializeField] private UIBuyBtnHandler m_buyHardLock; //Button
    [SerializeField] private UIBuyBtnHandler m_buySoftLock; //Button
    [SerializeField] private UIGrid m_lockGrid;             //Grid

    #endregion

    [SerializeField] private GameObject m_meleePackLabel;
    /// <summary>
    /// Info object whose UILabel SetMeleePackInfo fills with localized text.
    /// </summary>
    [SerializeField] private GameObject m_m_meleePackInfo;

    /// <summary>
    /// Receives the state chosen in SelectButtonSet, but only while the zombie store FTUE is
    /// active.
    /// </summary>
    public Action<eStoreItemState> NonZombiePurchaseEvent; //To Connect Zombie with non zombie purchase FTUE.

	// Use this for initialization
	void Start () 
    {
        
    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// Clears onClick on every button in all sets, not just the current one, so the next
    /// RegisterEvent starts from buttons with no handler.
    /// </summary>
    void OnDisable()
    {
        DeleteEvent(m_bioLocked);
        DeleteEvent(m_buyHardLock.gameObject);
        DeleteEvent(m_buySoftLock.gameObject);
        DeleteEvent(m_bioPurchased);
        DeleteEvent(m_equipPurchased);
        DeleteEvent(m_bioNonPurchased);
        DeleteEvent(m_hardNonPurchased.gameObject);
        DeleteEvent(m_softNonPurchased.gameObject);
        DeleteEvent(m_bioEquip);
    }

    /// <summary>
    /// Lays out both grids using whatever buttons are active at that moment.
    /// </summary>
    void OnEnable()
    {
        m_lockGrid.Reposition();
        m_nonPurchasedGrid.Reposition();
    }

    #region EventRegisteration
    /// <summary>
    /// Assigns rather than adds, so each button keeps a single handler. Null objects are skipped,
    /// and a null delegate clears the click.
    /// </summary>
    protected void AddEvent(GameObject a_object, UIEventListener.VoidDelegate methodName)
    {
        if (a_object != null)
        {
            UIEventListener.Get(a_object).onClick = methodName;

        }
    }

    protected void DeleteEvent(GameObject a_object)
    {
        if (a_object != null)
        {
            UIEventListener.Get(a_object).onClick = null;
        }
    }

    /// <summary>
    /// Binds handlers only for the given state's set. Locked gets bio and hard buy, OwnedCompatible
    /// gets bio and equip, Equiped gets bio only, and NonPurchased gets bio, hard and soft.
    /// Delegates a state does not use are ignored, and any other value binds nothing.
    /// </summary>
    public void RegisterEvent(eStoreItemState a_currentState, UIEventListener.VoidDelegate a_bioDelegate, UIEventListener.VoidDelegate a_equipDelegate, UIEventListener.VoidDelegate a_hardClicked, UIEventListener.VoidDelegate a_softClicked)
    {

        switch (a_currentState)
        {
            case eStoreItemState.Locked:
                AddEvent(m_bioLocked, a_bioDelegate);
                AddEvent(m_buyHardLock.gameObject, a_hardClicked);
                break;
            case eStoreItemState.OwnedCompatible:
                AddEvent(m_bioPurchased, a_bioDelegate);
                AddEvent(m_equipPurchased, a_equipDelegate);
                break;
            case eStoreItemState.Equiped:
                AddEvent(m_bioEquip, a_bioDelegate);
                break;
            case eStoreItemState.NonPurchased:
                AddEvent(m_bioNonPurchased, a_bioDelegate);
                AddEvent(m_hardNonPurchased.gameObject, a_hardClicked);
                AddEvent(m_softNonPurchased.gameObject, a_softClicked);
                break;

        }
    }
    #endregion

    #region Select Button Set
    protected void SetActiveBtn(GameObject a_btnGO, bool a_flag)
    {
        a_btnGO.SetActive(a_flag);
    }

    /// <summary>
    /// Toggles only the UIButton component and leaves the GameObject visible; the object must carry
    /// a UIButton.
    /// </summary>
    protected void EnableButton(GameObject a_btnGO, bool a_flag)
    {
        a_btnGO.GetComponent<UIButton>().enabled = a_flag;
    }

    /// <summary>
    /// Activates the matching state root and hides the others; for example, NonPurchased shows the
    /// non-purchased root and the move-unlock label. Locked shows the lock message and leaves
    /// m_labMoveUnlock as it was. A value outside these four cases leaves every root unchanged. The
    /// melee pack label and info always follow a_isMeleePack.
    /// </summary>
    public void SelectButtonSet(eStoreItemState a_currentState, bool a_isMeleePack = false)
    {
        
        switch (a_currentState)
        {
            case eStoreItemState.Locked:
                SetActiveBtn(m_lockBtnSetRoot, true);
                SetActiveBtn(m_lockMsgRoot, true);
                SetActiveBtn(m_purchasedBtnSetRoot, false);
                SetActiveBtn(m_nonPurchasedBtnSetRoot, false);
                SetActiveBtn(m_equipBtnRoot, false);
                break;
            case eStoreItemState.OwnedCompatible:
                m_labMoveUnlock.gameObject.SetActive(false);
                SetActiveBtn(m_lockMsgRoot, false);
                SetActiveBtn(m_lockBtnSetRoot, false);
                SetActiveBtn(m_purchasedBtnSetRoot, true);
                SetActiveBtn(m_nonPurchasedBtnSetRoot, false);
                SetActiveBtn(m_equipBtnRoot, false);
                break;
            case eStoreItemState.Equiped:
                m_labMoveUnlock.gameObject.SetActive(false);
                SetActiveBtn(m_lockMsgRoot, false);
                SetActiveBtn(m_lockBtnSetRoot, false);
                SetActiveBtn(m_purchasedBtnSetRoot, false);
                SetActiveBtn(m_nonPurchasedBtnSetRoot, false);
                SetActiveBtn(m_equipBtnRoot, true);
                break;
            case eStoreItemState.NonPurchased:
                m_labMoveUnlock.gameObject.SetActive(true);
                SetActiveBtn(m_lockBtnSetRoot, false);
                SetActiveBtn(m_lockMsgRoot, false);
                SetActiveBtn(m_purchasedBtnSetRoot, false);
                SetActiveBtn(m_nonPurchasedBtnSetRoot, true);
                SetActiveBtn(m_equipBtnRoot, false);
                break;
        }

        if (a_isMeleePack)
        {
            m_meleePackLabel.SetActive(true);
            m_m_meleePackInfo.SetActive(true);
        }
        else
        {
            m_meleePackLabel.SetActive(false);
            m_m_meleePackInfo.SetActive(false);
        }

        // The FTUE hook runs after the buttons are switched, so a listener sees the final layout.
        if(NonZombiePurchaseEvent != null && GameManager.Instance.ISZombieStoreFTUE)
        {
            NonZombiePurchaseEvent(a_currentState);
        }

    }
    #endregion

    //Set armor and weapon iconic status
    public void SetArmorWeaponIcons(AbstractZombieConfig a_config, LabManagerController a_labController)
    {
        // The armor and weapon checks are independent; each icon gets the enable colour when its
        // item exists and the disable colour otherwise.
        if (a_config.MyArmor != null)
        {
            m_armorTexture.color = a_labController.EquipmentIconEnableColor;
        }
        else
        {
            m_armorTexture.color = a_labController.EquipmentIconDisableColor;
        }

        if (a_config.MyWeapon != null)
        {
            m_weaponTexture.color = a_labController.EquipmentIconEnableColor;
        }
        else
        {
            m_weaponTexture.color = a_labController.EquipmentIconDisableColor;
        }
    }

    #region Button Prices
    /// <summary>
    /// When Locked, prices come from the zombie's DirectCost; when NonPurchased, they come from
    /// Cost. Prices are truncated to int, and other states change nothing. Only the soft lock
    /// button shows the required wrangler level, and the affected grid is repositioned afterwards.
    /// </summary>
    public void SetButtonPrices(eStoreItemState a_currentState, AbstractZombieConfig a_zombieConfig)
    {

        switch (a_currentState)
        {
            case eStoreItemState.Locked:
                m_buySoftLock.SetPrice((int)a_zombieConfig.MyZombie.DirectCost.SilverCoins, eCurrencyType.CURRENCY_SILVER_COINS);
                m_buySoftLock.SetWranglerLvlOnBtn(a_zombieConfig.MyZombie.ReqWranglerLevel);
                m_buyHardLock.SetPrice((int)a_zombieConfig.MyZombie.DirectCost.GoldCoins, eCurrencyType.CURRENCY_GOLD_COINS);
                m_lockGrid.Reposition();
                break;

            case eStoreItemState.NonPurchased:
                m_hardNonPurchased.SetPrice((int)a_zombieConfig.MyZombie.Cost.GoldCoins, eCurrencyType.CURRENCY_GOLD_COINS);
                m_softNonPurchased.SetPrice((int)a_zombieConfig.MyZombie.Cost.SilverCoins, eCurrencyType.CURRENCY_SILVER_COINS);
                m_nonPurchasedGrid.Reposition();

                break;
        }
    }

    /// <summary>
    /// Same layout as SetButtonPrices, but prices come from the passed currency holder, while the
    /// required level still comes from the config.
    /// </summary>
    public void SetMeleePackPrices(eStoreItemState a_currentState, AbstractZombieConfig a_zombieConfig, CurrencyHolder a_currency)
    {

        switch (a_currentState)
        {
            case eStoreItemState.Locked:
                m_buySoftLock.SetPrice((int)a_currency.SilverCoins, eCurrencyType.CURRENCY_SILVER_COINS);
                m_buySoftLock.SetWranglerLvlOnBtn(a_zombieConfig.MyZombie.ReqWranglerLevel);
                m_buyHardLock.SetPrice((int)a_currency.GoldCoins, eCurrencyType.CURRENCY_GOLD_COINS);
                m_lockGrid.Reposition();
                break;

            case eStoreItemState.NonPurchased:
                m_hardNonPurchased.SetPrice((int)a_currency.GoldCoins, eCurrencyType.CURRENCY_GOLD_COINS);
                m_softNonPurchased.SetPrice((int)a_currency.SilverCoins, eCurrencyType.CURRENCY_SILVER_COINS);
                m_nonPurchasedGrid.Reposition();

                break;
        }
    }

    #endregion

    /// <summary>
    /// Shows the lock message root and puts the required level on the soft lock button, without
    /// touching the other roots.
    /// </summary>
    public void SetLockMessage(int a_wrngLvlReq)
    {
        m_lockMsgRoot.SetActive(true);
        m_buySoftLock.SetWranglerLvlOnBtn(a_wrngLvlReq);
    }

    /// <summary>
    /// After FTUE only the text is set, so objects hidden by an earlier call are not shown again
    /// here.
    /// </summary>
    public void SetPassiveText(string a_passiveMsgKey)
    {
        if (GameManager.Instance.MyFtueManager.CurrentStage == eFtuePhases.FTUE_COMPLET || GameManager.Instance.MyFtueManager.CurrentStage == eFtuePhases.FTUE_FORCE_COMPLETE)
        {
            m_passiveInfo.text = ScriptLocalization.Get(a_passiveMsgKey);
        }
        else
        {
            m_passiveLab.gameObject.SetActive(false);
            m_passiveInfo.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// After FTUE this shows the label with the given text, and before FTUE it hides it, overriding
    /// the visibility SelectButtonSet gave it.
    /// </summary>
    public void SetMoveUnlockMessahe(string a_unlockMoveMsg)
    {
        if (GameManager.Instance.MyFtueManager.CurrentStage == eFtuePhases.FTUE_COMPLET || GameManager.Instance.MyFtueManager.CurrentStage == eFtuePhases.FTUE_FORCE_COMPLETE)
        {
            m_labMoveUnlock.gameObject.SetActive(true);
            m_labMoveUnlock.text = a_unlockMoveMsg;
        }
        else
        {
            m_labMoveUnlock.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Activates the info object and sets its text from the localization key; the object must carry
    /// a UILabel.
    /// </summary>
    public void SetMeleePackInfo(string a_key)
    {
        m_m_meleePackInfo.SetActive(true);
        m_m_meleePackInfo.GetComponent<UILabel>().text = ScriptLocalization.Get(a_key);
    }
}
