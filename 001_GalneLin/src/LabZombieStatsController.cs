/*
 * Builds and refreshes the lab screen for the zombie that LabManager has selected. SetScreen loads
 * the 3D model and works out the store state (locked, non-purchased, equipped or owned). It fills
 * the name and rating labels, sets prices and lock messages (with a melee-pack variant) and hands
 * the state to the special, health and brain-power panels. Each panel's selection callback records
 * m_currentUpgrade and resets the other two panels, so only one upgrade panel stays open. Buy and
 * equip handlers rebuild the whole screen. A wrangler level-up subscription is held while the
 * screen is shown and dropped in LeaveScreen. LabController must be set before SetScreen.
 */
using GalneLin;
using SimpleLogger;
using UnityEngine;

public class LabZombieStatsController : MonoBehaviour
{
    [SerializeField]
    protected GameObject m_itemNameLabGO;
    [SerializeField]
    protected GameObject m_itemInfoLab1GO;
    [SerializeField]
    protected GameObject m_itemInfoLab2GO;
    [SerializeField]
    private GameObject m_3dRoot;
    [SerializeField]
    private Player3DController m_playerController;
    [SerializeField]
    private ZombieStatsScreenToggleController m_taggleScreenController;

    [SerializeField]
    private LabZombieHealthUpgradeController m_healthController;
    [SerializeField]
    private LABZombieBrainPowerUpgradeController m_brainPowerController;
    [SerializeField]
    private LabZombieSpecialHandler m_specialHandler;

    [SerializeField]
    private ParticleSystem m_zombieRatingVFX;
    [SerializeField]
    private UIPlayTween m_playLevelTween;
    [SerializeField]
    private UILabel m_levelLabel;
    [SerializeField]
    private TweenScale m_tweenScale;
    [SerializeField]
    private GameObject m_commonRoot;

    protected LabManagerController m_labMgrController;
    private AbstractZombieConfig m_selectedZombieConfigOnScreen;
    /// <summary>
    /// Max until SetZombieState runs. It is then passed to every sub-panel.
    /// </summary>
    private eStoreItemState m_currentState = eStoreItemState.Max;

    public enum eLabZombieUpgradeButtons
    {
        BrainPower,
        Health,
        Special,
        Max
    }

    /// <summary>
    /// Max means no upgrade panel is active.
    /// </summary>
    private eLabZombieUpgradeButtons m_currentUpgrade = eLabZombieUpgradeButtons.Max;

    public LabManagerController LabController
    {
        get { return m_labMgrController; }
        set { m_labMgrController = value; }
    }

    public eLabZombieUpgradeButtons CurrentUpgradeButton
    {
        get { return m_currentUpgrade; }
        set { m_currentUpgrade = value; }
    }

    public Player3DController PlayerController
    {
        get { return m_playerController; }
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Passing false keeps the 3D zombie loaded and visible. The panel reset and the unsubscription
    /// happen either way.
    /// </summary>
    public void LeaveScreen(bool a_isToUnload = true)
    {
        if (a_isToUnload == true)
        {
            m_playerController.UnloadAll();
            m_3dRoot.SetActive(false);
            m_playerController.SetVisible = false;
        }
        m_currentUpgrade = eLabZombieUpgradeButtons.Max;
        m_specialHandler.ResetUpgradePanelOnLeaving();
        m_brainPowerController.ResetUpgradePanelOnLeaving();
        m_healthController.ResetUpgradePanelOnLeaving();
        RemoveWranglerLevelCallback();
    }

    /// <summary>
    /// The checks run in priority order: Locked wins over purchase status. A purchased zombie is
    /// Equiped only when it is the same config object the player has equipped, and OwnedCompatible
    /// otherwise. This method never assigns OwnedNonCompatible.
    /// </summary>
    void SetZombieState()
    {
       if (m_selectedZombieConfigOnScreen.MyZombie.IsLocked)
        {
            m_currentState = eStoreItemState.Locked;
        }
        else if (m_selectedZombieConfigOnScreen.MyZombie.IsPurchased)
        {
            if (m_selectedZombieConfigOnScreen == m_labMgrController.LabManager.PlayerEquippedZombieConfig)
            {
                m_currentState = eStoreItemState.Equiped;
            }
            else
            {
                m_currentState = eStoreItemState.OwnedCompatible;
            }
        }
        else if (!m_selectedZombieConfigOnScreen.MyZombie.IsPurchased)
        {
            m_currentState = eStoreItemState.NonPurchased;
        }
    }

    public void SetScreen()
    {
        m_commonRoot.SetActive(false);
        m_selectedZombieConfigOnScreen = m_labMgrController.LabManager.SelectedZombieConfigOnScreen;
       Set3DZombie();
        SetZombieState();
        SetNameInfoLabel();
        // Removes any earlier subscription first, so repeated calls keep a single handler.
        RemoveWranglerLevelCallback();
        SetWranglerLevelCallback();

        // The special handler gets OnSPClicked so that selecting a special closes the health and
        // brain-power panels.
        m_specialHandler.SetSPPanel(this, m_currentState, OnSPClicked);
        if (m_selectedZombieConfigOnScreen.MyZombie.PassiveList != null && m_selectedZombieConfigOnScreen.MyZombie.PassiveList.Count > 0)
        {
            // Only the first passive's description is shown.
            m_taggleScreenController.SetPassiveText(m_selectedZombieConfigOnScreen.MyZombie.PassiveList[0].PassiveDesc); 
        }
        m_taggleScreenController.SetArmorWeaponIcons(m_selectedZombieConfigOnScreen, m_labMgrController);
        // The selected item is cast to LabZombieItemStructure. A non-null MeleePackKey switches
        // the buttons, prices and lock message to the melee-pack variant.
        if (null != m_labMgrController.ItemFromSelection && ((LabZombieItemStructure)m_labMgrController.ItemFromSelection).MeleePackKey != null)
        {
            m_taggleScreenController.SelectButtonSet(m_currentState, true);
            MeleePackDefination meleeDef;
            string meleeKey = ((LabZombieItemStructure)m_labMgrController.ItemFromSelection).MeleePackKey;
            // If the key is not in the container, meleeDef stays null and no melee prices or lock
            // message are set.
            m_labMgrController.MeleePackManager.MeleePackContainer.TryGetValue(meleeKey, out meleeDef);
            if (meleeDef != null)
            {
                SetMeleePackLockScreenMsg(meleeDef);
                // A locked zombie is priced with the pack's DirectCost, any other state with its
                // Cost.
                if (m_currentState == eStoreItemState.Locked )
                {
                    m_taggleScreenController.SetMeleePackPrices(m_currentState, m_selectedZombieConfigOnScreen, meleeDef.DirectCost);
                }
                else
                {
                    m_taggleScreenController.SetMeleePackPrices(m_currentState, m_selectedZombieConfigOnScreen, meleeDef.Cost);
                }
            }
        }
        else
        {
            m_taggleScreenController.SelectButtonSet(m_currentState, false);
            SetLockScreenMsg();
            m_taggleScreenController.SetButtonPrices(m_currentState, m_selectedZombieConfigOnScreen);
        }
        m_taggleScreenController.RegisterEvent(m_currentState, OnBioClicked, OnEquipClicked, OnHardBuyClicked, OnSoftBuyClicked);
        m_healthController.SetPanel(m_currentState,this,OnHealthClicked);
        m_brainPowerController.SetPanel(m_currentState, this, OnBattleUseClicked);
    }

    void SetLockScreenMsg()
    {
        // Only Locked and NonPurchased zombies get a lock message. Owned zombies leave those
        // labels untouched.
        if (m_currentState == eStoreItemState.Locked || m_currentState == eStoreItemState.NonPurchased)
        {
            
            m_taggleScreenController.SetLockMessage(m_selectedZombieConfigOnScreen.MyZombie.ReqWranglerLevel);
            // The unlock template is chosen by zombie type and formatted with the localized name
            // of the first locked move. With no locked moves, the move-unlock label is hidden
            // instead.
            string unlockMsg = I2.Loc.ScriptLocalization.Get(StringIdentifier.MOVE_UNLOCK_MSG[(int)m_selectedZombieConfigOnScreen.MyZombie.Type]);
            if (m_selectedZombieConfigOnScreen.MyZombie.LockedMoveList != null && m_selectedZombieConfigOnScreen.MyZombie.LockedMoveList.Count > 0)
            {
                unlockMsg = System.String.Format(unlockMsg, I2.Loc.ScriptLocalization.Get(m_selectedZombieConfigOnScreen.MyZombie.LockedMoveList[0].TextKey));
                m_taggleScreenController.SetMoveUnlockMessahe(unlockMsg);
            }
            else
            {
                m_taggleScreenController.m_labMoveUnlock.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Locked and NonPurchased get identical melee-pack messages. Other states set nothing here.
    /// </summary>
    void SetMeleePackLockScreenMsg(MeleePackDefination a_meleeDef)
    {
        // Use the originning zombie lock message 
        if (m_currentState == eStoreItemState.Locked)
        {
            m_taggleScreenController.SetLockMessage(m_selectedZombieConfigOnScreen.MyZombie.ReqWranglerLevel);
            m_taggleScreenController.SetMoveUnlockMessahe(I2.Loc.ScriptLocalization.Get(a_meleeDef.MeleeNameKey));
            m_taggleScreenController.SetMeleePackInfo(a_meleeDef.InfoKey);
        }
        // Show the Melee pack info on unpurchased screen
        if (m_currentState == eStoreItemState.NonPurchased)
        {
            m_taggleScreenController.SetLockMessage(m_selectedZombieConfigOnScreen.MyZombie.ReqWranglerLevel);
            m_taggleScreenController.SetMoveUnlockMessahe(I2.Loc.ScriptLocalization.Get(a_meleeDef.MeleeNameKey));
            m_taggleScreenController.SetMeleePackInfo(a_meleeDef.InfoKey);
        }
    }

    void RefreshCompleteScreen()
    {
        SetZombieState();
        SetScreen();
    }

    protected void OnSoftBuyClicked(GameObject a_clickedObject)
    {
        // The screen is rebuilt only when BuyZombie reports success. Soft buys charge silver and
        // hard buys gold, and both pass whether a melee pack is part of the purchase.
        if (m_labMgrController.LabManager.BuyZombie(GalneLin.eCurrencyType.CURRENCY_SILVER_COINS, CheckForMellePack()) == true)
        {
            RefreshCompleteScreen();
        }
    }

    protected void OnHardBuyClicked(GameObject a_clickedObject)
    {
        if (m_labMgrController.LabManager.BuyZombie(GalneLin.eCurrencyType.CURRENCY_GOLD_COINS, CheckForMellePack()) == true)
        {
            RefreshCompleteScreen();
        }
    }

    protected void OnEquipClicked(GameObject a_clickedObject)
    {
        // Equipping rebuilds unconditionally, so the state can become Equiped, and then refreshes
        // the top-bar zombie icon.
        m_labMgrController.LabManager.EquipZombie();
        RefreshCompleteScreen();
        m_labMgrController.TopBarController.LoadSeletedZombieIcon();
    }

    /// <summary>
    /// Each of these three handlers marks its own panel as current and resets the other two.
    /// </summary>
    private void OnBattleUseClicked()
    {
        m_currentUpgrade = eLabZombieUpgradeButtons.BrainPower;
        m_specialHandler.ResetUpgradePanelOnLeaving();
        m_healthController.ResetUpgradePanelOnLeaving();
    }

    private void OnHealthClicked()
    {
        m_currentUpgrade = eLabZombieUpgradeButtons.Health;
        m_specialHandler.ResetUpgradePanelOnLeaving();
        m_brainPowerController.ResetUpgradePanelOnLeaving();
    }

    private void OnSPClicked()
    {
        m_currentUpgrade = eLabZombieUpgradeButtons.Special;
        m_brainPowerController.ResetUpgradePanelOnLeaving();
        m_healthController.ResetUpgradePanelOnLeaving();
    }

    void OnBioClicked(GameObject a_clickedObject)
    {
        // The bio view is opened through a different controller depending on whether the Zombies
        // tab is selected.
        if (m_labMgrController.LabManager.SelectedTab == eStoreTab.Zombies)
        {
            m_labMgrController.NewStateController.OnBioSelected();
        }
        else
        {
            m_labMgrController.LabZombieScreenController.OnBioSelected();
        }
    }

    void Set3DZombie()
    {
        GalneLin.eZombieType zombieType = m_selectedZombieConfigOnScreen.MyZombie.Type;
        m_playerController.LoadZombie(m_selectedZombieConfigOnScreen, pelroTixCharLocation.Store);
        m_3dRoot.SetActive(true);
        m_playerController.SetVisible = true;
    }

    /// <summary>
    /// Sets the label text and makes the object visible.
    /// </summary>
    void SetLabel(GameObject a_labelGO, string a_textKey)
    {
        a_labelGO.GetComponent<UILabel>().text = a_textKey; 
        a_labelGO.SetActive(true); 
    }

    void SetNameInfoLabel()
    {
        SetLabel(m_itemNameLabGO, I2.Loc.ScriptLocalization.Get(m_selectedZombieConfigOnScreen.MyZombie.Name).ToUpper());
        m_itemInfoLab2GO.SetActive(false);
        SetZombieRating();
    }

    /// <summary>
    /// A level of 0 skips both the tween and the "+N" label. For example, 4 shows "+4".
    /// StartSecondaryAnimation is queued to run when the level tween finishes.
    /// </summary>
    public void StartRatingAnim(int _level = 0)
    {
        if(null != m_playLevelTween && _level != 0)
        {
            m_playLevelTween.Play(true);
            m_playLevelTween.onFinished.Add(new EventDelegate(StartSecondaryAnimation));
        }
        if(null != m_levelLabel && _level != 0)
        {
            m_levelLabel.gameObject.SetActive(true);
            m_levelLabel.text = "+" + _level.ToString();
        }
    }

    public void StartSecondaryAnimation()
    {
        // Clearing onFinished prevents the delegate added in StartRatingAnim from building up over
        // repeated animations.
        m_playLevelTween.onFinished.Clear();
        m_tweenScale.PlayForward();
        if(null != m_zombieRatingVFX)
        {
            m_zombieRatingVFX.Play();
        }
    }

    void SetZombieRating()
    {
        SetLabel(m_itemInfoLab1GO, m_selectedZombieConfigOnScreen.MyZombie.ZombieLevel.ToString());
    }

    bool CheckForMellePack()
    {
        bool withMeleePack = false;
        if(null != m_labMgrController.ItemFromSelection &&
            ((LabZombieItemStructure)m_labMgrController.ItemFromSelection).MeleePackKey != null)
        {
            withMeleePack = true;
        }
        return withMeleePack;
    }

    public void OnRatingAnimOver()
    {
        // Acts only on the forward pass: it updates the rating label to the new level and then
        // plays the scale tween in reverse. On the reverse pass the check fails, so the cycle
        // ends.
        if(m_tweenScale.direction == AnimationOrTween.Direction.Forward)
        {
            SetZombieRating();
            m_tweenScale.PlayReverse();
        }
    }

    private void SetWranglerLevelCallback()
    {
        // Callers remove before adding, so at most one WrangLevelUp handler comes from this
        // controller.
        GameManager.Instance.PlayerProfile.WranglerInfo.CallBackOnWrangLvlUP += WrangLevelUp;
    }

    private void RemoveWranglerLevelCallback()
    {
        GameManager.Instance.PlayerProfile.WranglerInfo.CallBackOnWrangLvlUP -= WrangLevelUp;
    }

    void WrangLevelUp()
    {
        // Asks the lab to snap the Zombies tab array only when the monitor system holds pending
        // unlock info.
        if(GameManager.Instance.MonitorSys.CurrentUnlockInfo.Count > 0)
        {
            m_labMgrController.SetIsToSnapArray(eStoreTab.Zombies, true);
        }
    }
}
