/*
 * Hosts the zombie upgrade tutorial phases and supplies their side effects. It grants the silver
 * or gold needed for the guided purchases and plays a coin effect, and it forwards back/next
 * prompt toggles to the store tutorial. It also reports whether the first special move has been
 * upgraded. HealthUpgrade calls AddCurrency, AddGoldCurrency, IsSpUpgraded and OnBackCalltoAction
 * and reads m_isSelfUpgrade; phase progress is stored in FtuePrefData.
 */
using UnityEngine;
using GalneLin;

public class ZombieUpGradeFtueManager : FtueManagerBase
{
    [SerializeField]
    private ZombieStatsScreenToggleController m_ToggleControl = null;

    [SerializeField]
    private ZombieStoreFtue m_zombieStoreFtue = null;

    [SerializeField]
    private TweenTransform m_giveCoinEffect = null;
    [HideInInspector]
    public bool m_isSelfUpgrade = false;

    public void PhaseStart()
    {
        // Activating the object lets Unity run Start on first activation, which resets the phase
        // and may grant currency.
        gameObject.SetActive(true);
    }

    protected override void Start()
    {
        OnReset();

        SetPhaseToCurrent();

        if (!GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieUpgradeCurrency)
        {
            AddCurrency();
        }
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    protected override void Update()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void NextPhase()
    {
        base.NextPhase();
    }

    /// <summary>
    /// Advances the phase, saves the new index so a restart resumes there, then applies it.
    /// </summary>
    public override void OnCurrentPhaseEnd()
    {
        NextPhase();

        GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.ZombieUpgradePhase = m_currentPhase;

        SetPhaseToCurrent();
    }

    public override void SetPhaseToCurrent()
    {
        base.SetPhaseToCurrent();
    }

    public override void OnReset()
    {
        base.OnReset();

        GalneLin.GameManager.Instance.MyFtueManager.CurrentStage = GalneLin.eFtuePhases.FTUE_ZOMBIE_UPGRADE;

        m_currentPhase = GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.ZombieUpgradePhase;

        m_currentPhase = 0;
    }

    public override void MyAnimationStarted(Custom.UFE.eAnimationMovesState _AnimState)
    {
    }

    public override void MyActionMoveCompleted(Custom.UFE.eAnimationMovesState _AnimState)
    {
    }

    public void OnBackCalltoAction(bool _flag)
    {
        m_zombieStoreFtue.OnHudBackButtonEnabled(_flag);
    }

    public void OnNextCalltoAction(bool _flag)
    {
        m_zombieStoreFtue.OnNextCalltoAction(_flag);
    }

    /// <summary>
    /// Counts the first special as not upgraded while its current upgrade's cost reports free
    /// status. SpecialList must hold at least one entry.
    /// </summary>
    public bool IsSpUpgraded()
    {
        bool isUpgraded = true;

        SpecialMoveUpgrade currentUpgrade = GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.SpecialList[0].CurrentUpgrade;
        if (currentUpgrade.Cost.GetFreeStatus())
        {
            isUpgraded = false;
        }
        Debug.Log("------------------------------------------------------ " + isUpgraded);
        return isUpgraded;
    }

    /// <summary>
    /// Sets the granted flag before anything else; callers check that flag, which limits the silver
    /// grant to once. The amount matches the next purchase the tutorial will ask for: the next
    /// health upgrade's silver cost, or the next special upgrade's cost when SP1 will follow. Costs
    /// are cast to int, which drops any fraction.
    /// </summary>
    public void AddCurrency()
    {
        GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieUpgradeCurrency = true;

        m_zombieStoreFtue.MenuFTUEManagerRef.MenuUIControllerRef.TopBarController.PlayCurrencyGainVFX(global::GalneLin.eCurrencyType.CURRENCY_SILVER_COINS);
        int value = (int)GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.NextHealthUpgrade.Cost.SilverCoins;
        if (!m_isSelfUpgrade && !IsSpUpgraded())
        {
            value = (int)GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.SpecialList[0].GetNextUpgrade(GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.SpecialList[0].CurrentUpgrade.Key).Cost.SilverCoins;
        }
        GalneLin.GameManager.Instance.PlayerProfile.Currency.AddCurrency(GalneLin.eCurrencyType.CURRENCY_SILVER_COINS, value);

        if (null != m_giveCoinEffect)
        {
            m_giveCoinEffect.gameObject.SetActive(true);
            m_giveCoinEffect.PlayForward();
        }
    }

    /// <summary>
    /// Grants exactly the gold needed to skip the next health upgrade's delivery timer.
    /// </summary>
    public void AddGoldCurrency()
    {
        int value = (int)GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.NextHealthUpgrade.DeliveryTimerCost.GoldCoins;
        m_zombieStoreFtue.MenuFTUEManagerRef.MenuUIControllerRef.TopBarController.PlayCurrencyGainVFX(global::GalneLin.eCurrencyType.CURRENCY_GOLD_COINS);
        GalneLin.GameManager.Instance.PlayerProfile.Currency.AddCurrency(GalneLin.eCurrencyType.CURRENCY_GOLD_COINS, value);

        if (null != m_giveCoinEffect)
        {
            m_giveCoinEffect.gameObject.SetActive(true);
            m_giveCoinEffect.PlayForward();
        }
    }

    /// <summary>
    /// Hides the coin effect that AddCurrency and AddGoldCurrency show.
    /// </summary>
    public void OnAnimOver()
    {
        if (null != m_giveCoinEffect)
        {
            m_giveCoinEffect.gameObject.SetActive(false);
        }
    }
}
