/*
 * Shows the detail screen for the zombie picked in the store: it tweens the 3D model into view,
 * fills the name, level and bio labels, and sets buy and equip buttons to fit the zombie's state.
 * SetScreen derives an eStoreItemState from the on-screen config. When the card that opened the
 * screen carries a melee pack key, SetScreen prices the pack instead of the zombie. The buy and
 * equip handlers call the lab manager and then rebuild the whole screen, so the labels and buttons
 * follow the new state.
 */
using UnityEngine;
using GalneLin;

public class LabZombieBioController : MonoBehaviour
{
    [SerializeField] private Player3DController m_playerController;
    [SerializeField] GameObject m_itemNameLabGO;
    [SerializeField] GameObject m_labZOmbieLevel;
    [SerializeField] GameObject m_zombieSpeed;
    [SerializeField] GameObject m_meleePackLabel;

    public LabManagerController LabController
    {
        set { m_labMgrController = value; }
    }
    [SerializeField] UILabel m_labFavWeapon;
    [SerializeField] UILabel m_labFavSecretMove;
    [SerializeField] UILabel m_labFavProjectileMove;
    [SerializeField] UILabel m_labFavRipMove;
    [SerializeField] UILabel m_labZombieInfo;

    [SerializeField] GameObject m_3dRoot;
    [SerializeField] GameObject m_commonRoot;
    [SerializeField] LabZombieBioToggleController m_taggleScreenController;

    [SerializeField] AnimationCurve m_zombieDetailBioAnimationCurve;

    protected LabManagerController m_labMgrController;
    private AbstractZombieConfig m_zombieConfig;
    /// <summary>
    /// Stays Max until SetZombieState runs, then feeds the button set, price and event calls in
    /// SetScreen.
    /// </summary>
    private eStoreItemState m_currentState = eStoreItemState.Max;
    /// <summary>
    /// Stops a second demo move from starting while one plays. AnimComplete and each SetScreen open
    /// it again.
    /// </summary>
    private bool m_isToKeepDemoBtnOn;
    private bool m_isZombieAnimationPlayed;
    public void LeaveScreen()
    {
        // Clears the flag and plays the model's bio tween in reverse.
        m_isZombieAnimationPlayed = false;
        m_playerController.PlayZombieBioReverseAnimation();
    }
    /// <summary>
    /// Locked wins over owned. An owned zombie is Equiped only when the on-screen config is the
    /// same object as the equipped one, and anything else is NonPurchased. This reads the on-screen
    /// config directly, not m_zombieConfig.
    /// </summary>
    private void SetZombieState()
    {
        if (m_labMgrController.LabManager.SelectedZombieConfigOnScreen.MyZombie.IsLocked)
        {
            m_currentState = eStoreItemState.Locked;
        }
        else if (m_labMgrController.LabManager.SelectedZombieConfigOnScreen.MyZombie.IsPurchased)
        {
            if (m_labMgrController.LabManager.SelectedZombieConfigOnScreen == m_labMgrController.LabManager.PlayerEquippedZombieConfig)
            {
                m_currentState = eStoreItemState.Equiped;
            }
            else
            {
                m_currentState = eStoreItemState.OwnedCompatible;
            }
        }
        else if (!m_labMgrController.LabManager.SelectedZombieConfigOnScreen.MyZombie.IsPurchased)
        {
            m_currentState = eStoreItemState.NonPurchased;
        }
    }
    public void SetScreen()
    {
        m_commonRoot.SetActive(false);
        // The bio, labels and armor icons use this config. In the melee pack case it is then
        // replaced by the pack's zombie config, which the prices and the move list popup use.
        m_zombieConfig = m_labMgrController.LabManager.SelectedZombieConfigOnScreen;
        Set3DZombie();
        SetZombieState();
        SetNameInfoLabel();
        SetZombieBio();
        m_isToKeepDemoBtnOn = true;
        m_taggleScreenController.SetArmorWeaponIcons(m_zombieConfig, m_labMgrController);
        // A card with a melee pack key switches to the pack button set. The card must be a
        // LabZombieItemStructure, because the cast throws otherwise.
        if (null != m_labMgrController.ItemFromSelection
            && ((LabZombieItemStructure)m_labMgrController.ItemFromSelection).MeleePackKey != null)
        {
            m_taggleScreenController.SelectButtonSet(m_currentState, true);
            MeleePackDefination meleePack;
            string meleePackKey = ((LabZombieItemStructure)m_labMgrController.ItemFromSelection).MeleePackKey;
            m_labMgrController.MeleePackManager.MeleePackContainer.TryGetValue(meleePackKey, out meleePack);
            m_zombieConfig = m_labMgrController.LabManager.GetZombieConfig(meleePack.ZombieKey);
            // A locked zombie shows the pack's direct cost; any other state shows its regular
            // cost.
            if (m_currentState == eStoreItemState.Locked)
            {
                m_taggleScreenController.SetMeleePackPrices(m_currentState, m_zombieConfig, meleePack.DirectCost);
            }
            else
            {
                m_taggleScreenController.SetMeleePackPrices(m_currentState, m_zombieConfig, meleePack.Cost);
            }
        }
        else
        {
            m_taggleScreenController.SelectButtonSet(m_currentState);
            m_taggleScreenController.SetButtonPrices(m_currentState, m_zombieConfig);
        }
        m_isZombieAnimationPlayed = true;
        m_taggleScreenController.RegisterEvent(m_currentState, OnEquipClicked,OnHardBuyClicked,OnSoftBuyClicked);
    }
    private void SetZombieBio()
    {
        Zombie zombie = m_zombieConfig.MyZombie;
        m_labFavProjectileMove.text = Utility.ToCamelCase(I2.Loc.ScriptLocalization.Get(zombie.ProjectileMoveKey));
        m_labFavRipMove.text = Utility.ToCamelCase(I2.Loc.ScriptLocalization.Get(zombie.RipMoveKey));
        // Uses the first locked move, so the list needs at least one entry.
        m_labFavSecretMove.text = Utility.ToCamelCase(I2.Loc.ScriptLocalization.Get(zombie.LockedMoveList[0].TextKey));
        m_labFavWeapon.text = Utility.ToCamelCase(I2.Loc.ScriptLocalization.Get(zombie.FavWeaponKey));
        m_labZombieInfo.text = I2.Loc.ScriptLocalization.Get(zombie.InfoKey);
    }
    private void SetLockScreenMsg()
    {
        if (m_currentState == eStoreItemState.Locked)
        {
            m_taggleScreenController.SetLockMessage(m_labMgrController.LabManager.SelectedZombieConfigOnScreen.MyZombie.ReqWranglerLevel);
        }
    }
    private void Set3DZombie()
    {
        m_3dRoot.SetActive(true);
        m_playerController.SetVisible = true;
        // Tweens the model from its store location to its bio location along the serialized curve.
        m_playerController.SetZombieBioTweenPositionAnimation(m_zombieConfig, pelroTixCharLocation.Store,pelroTixCharLocation.Bio, m_zombieDetailBioAnimationCurve);
    }
    private void SetLabel(GameObject a_labelGO, string a_textKey)
    {
        a_labelGO.GetComponent<UILabel>().text = a_textKey;
        a_labelGO.SetActive(true);
    }
    private void SetNameInfoLabel()
    {
        SetLabel(m_itemNameLabGO, I2.Loc.ScriptLocalization.Get(m_labMgrController.LabManager.SelectedZombieConfigOnScreen.MyZombie.Name).ToUpper());
        SetLabel(m_labZOmbieLevel, m_labMgrController.LabManager.SelectedZombieConfigOnScreen.MyZombie.ZombieLevel.ToString());
        m_zombieSpeed.SetActive(false);
        if (CheckForMellePack())
        {
            m_meleePackLabel.SetActive(true);
        }
        else
        {
            m_meleePackLabel.SetActive(false);
        }
    }
    /// <summary>
    /// True when the opening card has a melee pack key. Both buy handlers pass this flag to
    /// BuyZombie.
    /// </summary>
    private bool CheckForMellePack()
    {
        bool check = false;
        if (m_labMgrController.ItemFromSelection != null && ((LabZombieItemStructure)m_labMgrController.ItemFromSelection).MeleePackKey != null)
        {
            check = true;
        }
        return check;
    }
    private void RefreshZombieButtonSet()
    {
        SetZombieState();
        m_taggleScreenController.SelectButtonSet(m_currentState);
    }
    private void RefreshCompleteScreen()
    {
        SetZombieState();
        SetScreen();
    }
    #region BuyingAndEquip
    /// <summary>
    /// A successful purchase re-derives the state and redraws the screen, so the buttons are chosen
    /// again from the new state.
    /// </summary>
    protected void OnSoftBuyClicked(GameObject a_clickedObject)
    {
        if (m_labMgrController.LabManager.BuyZombie(eCurrencyType.CURRENCY_SILVER_COINS, CheckForMellePack()))
        {
            RefreshCompleteScreen();
        }
    }
    protected void OnHardBuyClicked(GameObject a_clickedObject)
    {
        if (m_labMgrController.LabManager.BuyZombie(eCurrencyType.CURRENCY_GOLD_COINS, CheckForMellePack()))
        {
            RefreshCompleteScreen();
        }
    }
    /// <summary>
    /// Equips the zombie, redraws the screen from the new state, then reloads the top bar's zombie
    /// icon.
    /// </summary>
    protected void OnEquipClicked(GameObject a_clickedObject)
    {
        m_labMgrController.LabManager.EquipZombie();
        RefreshCompleteScreen();
        m_labMgrController.TopBarController.LoadSeletedZombieIcon();
    }
    #endregion
    #region  move animation
    public void OnDemoClicked()
    {
        if(m_isToKeepDemoBtnOn)
        {
            m_playerController.PlayDemoMove(AnimComplete);
            m_isToKeepDemoBtnOn = false;
        }
    }
    public void OnMoveListClicked()
    {
        // The popup lists the moves of m_zombieConfig, which is the pack's zombie while a melee
        // pack is shown.
        MoveControlsController popup = (MoveControlsController)m_labMgrController.PopUpManager.CreatePop(RG.POPUP.PopUp.MoveControls.ToString(), ePopupType.BYUSER,true);
        popup.SetPopup(m_zombieConfig.MyZombie);
        popup.SetAttackListPopupForBIO();
    }
    private void AnimComplete()
    {
        m_isToKeepDemoBtnOn = true;
    }
    #endregion
}
