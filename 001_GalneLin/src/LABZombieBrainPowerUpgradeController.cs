using UnityEngine;
using GalneLin;

/// <summary>
/// The brain-power (battle use) part of the lab zombie screen: the zombie's slot meter, which an
/// owned zombie's player can click to open the brain-power upgrade panel, whose buy and recharge
/// buttons the scene points at OnBuyClick and OnRechargeClick.
/// </summary>
public class LABZombieBrainPowerUpgradeController : MonoBehaviour
{
    #region PROPERTIES
    [SerializeField]
    private BattleUseStructure m_battleUseMeter;
    [SerializeField]
    private ZombieBattleUSeUpgradeController m_upgradePanel;

    private Zombie m_zombie;
    private LabManager m_labManager;
    private MyDelegates.DelegateVoid m_onUpgradeSelected;
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Shows the meter of the zombie on screen, clickable only when the zombie is owned;
    /// a_onUpgradeSelected runs when the panel is opened.
    /// </summary>
    public void SetPanel(eStoreItemState a_state, LabZombieStatsController a_statsController, MyDelegates.DelegateVoid a_onUpgradeSelected)
    {
        m_onUpgradeSelected = a_onUpgradeSelected;
        m_labManager = a_statsController.LabController.LabManager;
        m_zombie = m_labManager.SelectedZombieConfigOnScreen.MyZombie;

        bool isOwned = a_state == eStoreItemState.OwnedCompatible
            || a_state == eStoreItemState.OwnedNonCompatible
            || a_state == eStoreItemState.Equiped;
        m_battleUseMeter.SetBattleUseVisibility = true;
        m_battleUseMeter.SetBattleUseProgressMeter(m_zombie.CurrentLevelTotalSlots, m_zombie.BrainPowerFilledSlots, isOwned ? new UIEventListener.VoidDelegate(OnMeterClicked) : null);
        ResetUpgradePanelOnLeaving();
    }

    /// <summary>
    /// Closes the upgrade panel.
    /// </summary>
    public void ResetUpgradePanelOnLeaving()
    {
        m_upgradePanel.RemoveCallback();
        m_upgradePanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Buys the next brain-power level of the zombie on screen, then redraws the panel.
    /// </summary>
    public void OnBuyClick()
    {
        m_labManager.BuyZombieBrainPower();
        m_upgradePanel.SetProgressBar();
    }

    /// <summary>
    /// Refills the zombie's empty brain-power slots for coins, then redraws the panel.
    /// </summary>
    public void OnRechargeClick()
    {
        m_labManager.RechargeBrainPower();
        m_upgradePanel.SetProgressBar();
    }
    #endregion

    #region PRIVATE_METHODS
    private void OnMeterClicked(GameObject a_obj)
    {
        m_upgradePanel.gameObject.SetActive(true);
        m_upgradePanel.Initialise(m_zombie);
        if (m_onUpgradeSelected != null)
        {
            m_onUpgradeSelected();
        }
    }
    #endregion
}
