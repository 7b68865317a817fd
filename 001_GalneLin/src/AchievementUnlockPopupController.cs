/*
 * Popup listing newly unlocked achievements and their total reward. PopulateUnlockedAchievements
 * fills rows from the given keys, marks each shown achievement unlocked and saves it, sums gold
 * and silver, and shows a total only for a currency above zero. OnClaimClicked marks those
 * achievements claimed, credits and saves both totals, logs analytics and flies coin tweens toward
 * the top bar. OnTweenAnimEnd then refreshes the top bar, calls OnPopupScreenClosed once, clears
 * it and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementUnlockPopupController : RG.POPUP.PopUp
{
    [SerializeField]
    UIGrid m_grid;
    [SerializeField]
    GameObject m_topBarAchievementIcon;
    [SerializeField]
    MainMenuUIController m_uiController;
    [SerializeField]
    List<AchievementPopupItemCOntroller> m_uiAchievementList;


    [SerializeField]
    TweenTransform m_goldTransform;
    [SerializeField]
    TweenTransform m_silverTransform;

    public MyDelegates.DelegateVoid OnPopupScreenClosed { get; set; }

    public UIGrid m_bottomRewardGrid;
    public GameObject m_goldParent;
    public GameObject m_silverParent;
    public UILabel m_labGoldCurrency;
    public UILabel m_labSilverCurrency;

    List<AchievementBase> m_unlockedAch;

    /// <summary>
    /// Running totals, reset on each populate, that OnClaimClicked credits.
    /// </summary>
    int m_totalGoldCurrency;
    int m_totalSilverCurrency;

    void Start()
    {
        base.Start();
        // Any close routes through OnPopupClosed, which calls the state's callback.
        OnClosed = OnPopupClosed;
    }

    public void PopulateUnlockedAchievements(List<string> a_unlockedAchievementList, MainMenuUIController a_uiController)
    {
        m_totalGoldCurrency = 0;
        m_totalSilverCurrency = 0;
        m_uiController = (MainMenuUIController)a_uiController;
        ArrangeUnlockAchievements(a_unlockedAchievementList);
        SetClaimReward(m_goldParent, m_totalGoldCurrency, m_labGoldCurrency);
        SetClaimReward(m_silverParent, m_totalSilverCurrency, m_labSilverCurrency);
        m_bottomRewardGrid.Reposition();
    }

    void ArrangeUnlockAchievements(List<string> a_unlockedAchievementList)
    {
        m_unlockedAch = new List<AchievementBase>();
        // Keys beyond the number of row slots are dropped. With 5 keys and 3 rows, only the first
        // 3 are shown, unlocked, summed and later claimed. With 2 keys and 3 rows, the third row
        // is hidden.
        for (int i = 0; i < m_uiAchievementList.Count; i++)
        {
            if (a_unlockedAchievementList.Count > i)
            {
                AchievementBase Achievement = GalneLin.GameManager.Instance.AchievementMgr.GetAchievementForKey(a_unlockedAchievementList[i]);
                m_unlockedAch.Add(Achievement);
                m_uiAchievementList[i].SetActive = true;
                m_uiAchievementList[i].SetCurrency(Achievement.Rewards);
                m_uiAchievementList[i].SetAchievementName(Achievement.Name);
                // Each row adds the amounts its SetCurrency call stored.
                m_totalGoldCurrency += m_uiAchievementList[i].m_goldCurrency;
                m_totalSilverCurrency += m_uiAchievementList[i].m_silverCurrency;
                // The unlock is saved as soon as the popup is filled, before any claim.
                Achievement.IsAchievementUnlocked = true;
                Achievement.SaveRelevantData();
            }
            else
            {
                m_uiAchievementList[i].SetActive = false;
            }
        }
        m_grid.Reposition();
    }

    void SetClaimReward(GameObject a_parentGo, int a_currencyVal, UILabel a_label)
    {
        // A zero total hides that currency's reward block; for example, silver-only rewards hide
        // the gold block.
        if (a_currencyVal > 0)
        {
            a_parentGo.SetActive(true);
            a_label.text = a_currencyVal.ToString();
        }
        else
            a_parentGo.SetActive(false);
    }

    public void OnClaimClicked()
    {
        // Claim state is saved for each achievement before any currency is credited.
        for (int i = 0; i < m_unlockedAch.Count; i++)
        {
            m_unlockedAch[i].IsRewardClaimed = true;
            m_unlockedAch[i].SaveRelevantData();
        }

        GalneLin.CurrencyHolder currencyHolder = GalneLin.GameManager.Instance.PlayerProfile.Currency;
        currencyHolder.AddCurrency(GalneLin.eCurrencyType.CURRENCY_SILVER_COINS, m_totalSilverCurrency);
        currencyHolder.AddCurrency(GalneLin.eCurrencyType.CURRENCY_GOLD_COINS, m_totalGoldCurrency);
        // One analytics event is sent per currency, even when that total is zero.
        AnalyticsEventHandler.AchievementRewardClaim(GalneLin.eCurrencyType.CURRENCY_SILVER_COINS, new FakeCurrency(m_totalSilverCurrency, 0));
        AnalyticsEventHandler.AchievementRewardClaim(GalneLin.eCurrencyType.CURRENCY_GOLD_COINS, new FakeCurrency(0, m_totalGoldCurrency));
        GalneLin.GameManager.Instance.PlayerProfile.SavePlayerCurrency();

        if (m_goldTransform != null)
        {
            // Each coin tween targets the top-bar button for its own currency.
            m_goldTransform.to = m_uiController.TopBarController.GoldBtnTransform;
            m_goldTransform.PlayForward();
        }

        if (m_silverTransform != null)
        {
            m_silverTransform.to = m_uiController.TopBarController.SilverBtnTransform;
            m_silverTransform.PlayForward();
        }
    }

    public void OnTweenAnimEnd()
    {
        m_uiController.UpdateTopBar();
        // The callback is cleared before Close, so if closing reaches OnPopupClosed the callback
        // does not run a second time.
        if (OnPopupScreenClosed != null)
		{
            OnPopupScreenClosed();
		}
		OnPopupScreenClosed = null;
        Close();
    }

    void OnPopupClosed()
    {
        if (OnPopupScreenClosed != null)
        {
            OnPopupScreenClosed();
        }
    }
}
