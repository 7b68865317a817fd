/*
 * Coordinates the three weapon tutorial phases. Start sets the FTUE stage and resets to phase 0.
 * It then resumes the phase index saved in FTUE pref data, activates that phase and points the
 * card call-to-action. When a phase ends, OnCurrentPhaseEnd advances, saves the new index and
 * activates it. Going back to the selection screen restarts from phase 0. A non-purchase event
 * from the toggle control decides, after a short delay, whether phase 2 shows its message. The
 * remaining public methods forward HUD and card toggles to the zombie store tutorial and Phase1,
 * and grant the starting currency.
 */
using UnityEngine;

/// <summary>
/// FTUE Manager.
/// </summary>
public class ZombieWeaponFtueManager : FtueManagerBase
{
    [SerializeField]
    private ZombieStoreFtue m_zombieStoreFtue = null;

    [SerializeField]
    private FTUEMessage m_npcMessage = null;

    [SerializeField]
    private EquipmentScreenToggleController m_toggleControl = null;

    [SerializeField]
    private LabEquipmentController m_TopBarControl = null;

    [SerializeField]
    private WeaponFtuePhase1 m_phase1 = null;

    /// <summary>
    /// The that phases list.
    /// </summary>
    [SerializeField]
    private GameObject[] m_Event;

    [SerializeField]
    private TweenTransform m_giveCoinEffect = null;

    /// <summary>
    /// Holds the item state from the latest non-purchase event until the delayed
    /// OnCheckNonPurchaseEvent reads it.
    /// </summary>
    private eStoreItemState m_selectedWeaponTab;

    /// <summary>
    /// Name of the currently selected zombie; Phase2 passes it through localization as a message
    /// argument.
    /// </summary>
    public string GetZombieName
    {
        get
        {
            return GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Name;
        }
    }

    /// <summary>Start this instance.</summary>
    protected override void Start()
    {
        GalneLin.GameManager.Instance.MyFtueManager.CurrentStage = GalneLin.eFtuePhases.FTUE_ZOMBIE_WEAPON;
        // OnReset sets the phase to 0 and IsStartCall to true; the saved index then overwrites 0.
        // Example: a saved value of 1 resumes at list entry 1, the WeaponFtuePhase2 that
        // OnCheckNonPurchaseEvent casts.
        OnReset();
        m_currentPhase = GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.ZombieWeaponPhase;
        Debug.Log(" ZombieWeaponPhase   " + m_currentPhase);
        m_zombieStoreFtue.OnHudButton(false, false);
        SetPhaseToCurrent();
        DecideCTAForCard();
    }

    /// <summary>Called when [enable].</summary>
    private void OnEnable()
    {
        // These handlers are removed in OnDisable, so enable/disable cycles keep a single
        // subscription.
        m_TopBarControl.OnClickBackButton += OnClickBack;
        m_toggleControl.NonPurchaseEvent += OnNonPurchaseEvent;
    }

    /// <summary>Called when [disable].</summary>
    private void OnDisable()
    {
        m_TopBarControl.OnClickBackButton -= OnClickBack;
        m_toggleControl.NonPurchaseEvent -= OnNonPurchaseEvent;
        Debug.Log(" ZombieWeaponPhase   " + GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.ZombieWeaponPhase);
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>Next Phase will call.</summary>
    public override void NextPhase()
    {
        base.NextPhase();
    }

    public override void OnCurrentPhaseEnd()
    {
        NextPhase();
        // The index is saved before the next phase is activated, so a restart resumes at the phase
        // just reached.
        GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.ZombieWeaponPhase = m_currentPhase;
        SetPhaseToCurrent();
    }

    /// <summary>Sets the phase to current.</summary>
    public override void SetPhaseToCurrent()
    {
        // The object is always activated; base activation runs only when IsStartCall is set.
        gameObject.SetActive(true);
        if (IsStartCall)
        {
            base.SetPhaseToCurrent();
        }
    }

    /// <summary>Resets this instance.</summary>
    public override void OnReset()
    {
        // Setting IsStartCall lets the next SetPhaseToCurrent run the base activation.
        IsStartCall = true;
        m_npcMessage.OnReset();
        m_npcMessage.SetMessage = string.Empty;
        m_currentPhase = 0;
        base.OnReset();
    }

    /// <summary>Mies the animation started.</summary>
    public override void MyAnimationStarted(Custom.UFE.eAnimationMovesState _AnimState)
    {

    }

    /// <summary>Mies the action move completed.</summary>
    public override void MyActionMoveCompleted(Custom.UFE.eAnimationMovesState _AnimState)
    {

    }

    private void OnClickBack(LabEquipmentController.eEquipmentStates _tab)
    {
        // Returning to the selection screen restarts from phase 0 and persists 0, so leaving the
        // stats screen part-way restarts the tutorial.
        if (_tab == LabEquipmentController.eEquipmentStates.SelectionScreen)
        {
            Debug.Log("------------------------------ " + GalneLin.GameManager.Instance.ISZombieWeaponFTUE);
            OnReset();
            SetPhaseToCurrent();
            GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.ZombieWeaponPhase = m_currentPhase;
            m_phase1.CallToActionIsEnabled(false);
            // Once Phase3 has cleared this flag, the card call-to-action is no longer scheduled.
            if (GalneLin.GameManager.Instance.ISZombieWeaponFTUE)
            {
                // Invoke calls DecideCTAForCard by its string name after 0.4 s.
                Invoke("DecideCTAForCard", 0.4f);
            }
        }
        else if (_tab == LabEquipmentController.eEquipmentStates.StatsScreen)
        {
        }
    }

    private void OnNonPurchaseEvent(eStoreItemState _tab)
    {
        Debug.Log("OnNonPurchaseEvent WEAPON ---- : " + _tab);
        m_selectedWeaponTab = _tab;
        // Each call stores the state and schedules a check; calls within 0.2 s all read the last
        // stored state.
        Invoke("OnCheckNonPurchaseEvent", 0.2f);
    }

    private void OnCheckNonPurchaseEvent()
    {
        // Requires entry 1 of the phase list to be a WeaponFtuePhase2; otherwise the cast throws
        // InvalidCastException.
        WeaponFtuePhase2 wep2 = (WeaponFtuePhase2)m_phaseList[1];
        // Equiped makes phase 2 end without a message; any other state shows the message.
        if (m_selectedWeaponTab == eStoreItemState.Equiped)
        {
            wep2.m_isMessage = false;
        }
        else
        {
            wep2.m_isMessage = true;
        }
        wep2.OnReset();
    }

    /// <summary>
    /// OnClickBack reaches Phase1 through this method by its Invoke string name.
    /// </summary>
    private void DecideCTAForCard()
    {
        m_phase1.DecideCTAForCard();
    }

    public void SelectedZombieCard(bool _flag)
    {
        // True unlocks all cards; false leaves only the WeaponKey card clickable.
        m_phase1.SetColliderForNonClickableItems(_flag);
    }

    public void ResetSelectedCard()
    {
        m_phase1.resetSelectedCard();
    }

    /// <summary>Ons the back calltoaction.</summary>
    public void OnBackCalltoAction(bool _flag)
    {
        m_zombieStoreFtue.OnHudBackButtonEnabled(_flag);
    }

    /// <summary>Ons the next calltoaction.</summary>
    public void OnNextCalltoAction(bool _flag)
    {
        m_zombieStoreFtue.OnNextCalltoAction(_flag);
    }

    /// <summary>Ons the enable zombie icon.</summary>
    public void OnEnableZombieIcon(bool _flag)
    {
        m_zombieStoreFtue.OnEnableZombieIcon(_flag);
    }

    /// <summary>Ons the is lock.</summary>
    public void OnIsLock(bool _flag)
    {
        m_zombieStoreFtue.ISLock = _flag;
    }

    /// <summary>
    /// Recomputed on each access as the cheapest weapon for the selected zombie's type, so it
    /// follows changes to the selected zombie.
    /// </summary>
    public string WeaponKey
    {
        get
        {
            string key = GalneLin.GameManager.Instance.PlayerProfile.Inventory.WeaponMgr.GetCheapestWeaponKey(GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.Type);
            return key;
        }
    }

    public void AddCurrency()
    {
        Equipment eqpm = GalneLin.GameManager.Instance.PlayerProfile.Inventory.WeaponMgr.GetWeaponFromKey(WeaponKey);
        // Grants silver coins equal to that weapon's silver cost. Example: a cost of 250 adds 250
        // silver coins.
        GalneLin.GameManager.Instance.PlayerProfile.Currency.AddCurrency(GalneLin.eCurrencyType.CURRENCY_SILVER_COINS, (int)eqpm.Cost.SilverCoins);
        // Setting this flag stops Phase2's Update from granting again.
        GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieWeaponCurrency = true;
        // The coin effect is optional; when it is unassigned only the currency is added.
        if (null != m_giveCoinEffect)
        {
            m_giveCoinEffect.gameObject.SetActive(true);
            m_giveCoinEffect.PlayForward();
        }
    }

    public void OnAnimOver()
    {
        if (null != m_giveCoinEffect)
        {
            m_giveCoinEffect.gameObject.SetActive(false);
        }
        // Plays the silver gain effect on the top bar after the coin effect is hidden.
        m_zombieStoreFtue.MenuFTUEManagerRef.MenuUIControllerRef.TopBarController.PlayCurrencyGainVFX(GalneLin.eCurrencyType.CURRENCY_SILVER_COINS);
    }

}
