using UnityEngine;
using RG.POPUP;
using GalneLin;

/// <summary>
/// Shown when the player's wrangler level goes up: the new level and the coins that level rewards.
/// The top bar is moved to the new level at once; OK, or a skip request through SkipAction, closes
/// the popup and plays the top bar's gain effect for each rewarded currency.
/// </summary>
public class WranglerLvlUpPopupController : PopUp
{
	#region declaration
	[SerializeField]
	private UILabel m_labLevel;

	[SerializeField]
	private GameObject m_silverRewardGo;

	[SerializeField]
	private UILabel m_labSilverReward;

	[SerializeField]
	private GameObject m_goldRewardGo;

	[SerializeField]
	private UILabel m_labGoldReward;

	private MenuTopBarController m_topBarController;

	private CurrencyHolder m_reward;
	#endregion

	#region public_methods
	/// <summary>
	/// Fills the popup from the player's new level. Called right after the popup is created, once
	/// the level-up flag is cleared.
	/// </summary>
	public void SetPopup(MenuTopBarController a_topBarController)
	{
		m_topBarController = a_topBarController;

		PlayerProfile profile = GameManager.Instance.PlayerProfile;
		int wranglerLevel = (int)profile.WranglerInfo.WranglerLevel;

		m_labLevel.text = wranglerLevel.ToString();

		m_reward = profile.WranglerInfo.GetCurrentCurrencyReward();
		SetReward(m_silverRewardGo, m_labSilverReward, (int)m_reward.SilverCoins);
		SetReward(m_goldRewardGo, m_labGoldReward, (int)m_reward.GoldCoins);

		m_topBarController.SetXP(wranglerLevel, (int)profile.XpInfo.XP, profile.XpInfo.XPStep);

		SkipAction = OnSkip;
		OnClosed += OnPopupClosed;
	}

	public void OnOkClicked()
	{
		Close();
	}
	#endregion

	#region private_methods
	/// <summary>
	/// A reward of zero hides its block.
	/// </summary>
	private void SetReward(GameObject a_rewardGo, UILabel a_label, int a_amount)
	{
		a_rewardGo.SetActive(a_amount > 0);
		a_label.text = a_amount.ToString();
	}

	/// <summary>
	/// A skip (true) closes the popup as OK does; false leaves it open.
	/// </summary>
	private void OnSkip(bool a_isSkip)
	{
		if (a_isSkip)
		{
			Close();
		}
	}

	private void OnPopupClosed()
	{
		OnClosed -= OnPopupClosed;
		SkipAction = null;

		if ((int)m_reward.SilverCoins > 0)
		{
			m_topBarController.PlayCurrencyGainVFX(eCurrencyType.CURRENCY_SILVER_COINS);
		}
		if ((int)m_reward.GoldCoins > 0)
		{
			m_topBarController.PlayCurrencyGainVFX(eCurrencyType.CURRENCY_GOLD_COINS);
		}
	}
	#endregion
}
