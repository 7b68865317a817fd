using UnityEngine;

/// <summary>
/// Handles the operations of league champion popup item.
/// </summary>
public class LeagueChampionPopupItemController : MonoBehaviour
{
    /// <summary>
    /// Enum CrownItemState defines the state of the card.
    /// </summary>
    public enum eCrownItemState
    {
        RewardOn,
        RewardClaimed,
        Locked
    }

    /// <summary>
    /// Reference to crown zombie texture.
    /// </summary>
    [SerializeField]
    UITexture m_texture;

    /// <summary>
    /// Reference to crown icon game object.
    /// </summary>
    [SerializeField]
    GameObject m_crownIconGo;

    /// <summary>
    /// Reference to crown zombie name.
    /// </summary>
    [SerializeField]
    UILabel m_zombieName;

    /// <summary>
    /// Reference to main reward.
    /// </summary>
    [SerializeField]
    UILabel m_rewardLabel;

    /// <summary>
    /// Reference to currency icon.
    /// </summary>
    [SerializeField]
    UISprite m_currencyIcon;

    /// <summary>
    /// Reference to reward button game object.
    /// </summary>
    [SerializeField]
    GameObject m_btnRewardGo;

    /// <summary>
    /// Reference to disable background.
    /// </summary>
    [SerializeField]
    GameObject m_disableBg;

    /// <summary>
    /// Reference to champion tag.
    /// </summary>
    [SerializeField]
    GameObject m_champion;

    [SerializeField]
    TweenTransform m_tweenTransform;

    GalneLin.CrownData m_crownData;

    eCrownItemState m_cardState;

    MainMenuUIController m_uiController;

    /// <summary>
    /// Sets the crown card.
    /// </summary>
    /// <param name="a_data">The crown data.</param>
    /// <param name="a_uiController">The main menu UI controller.</param>
    public void SetCrownCard(GalneLin.CrownData a_data, MainMenuUIController a_uiController)
    {
        GalneLin.GameManager gameManager;
        gameManager = GalneLin.GameManager.Instance;

        m_uiController = a_uiController;

        GalneLin.ZombieConfigManager _zombieConfigManager = gameManager.PlayerProfile.ZombieConfigMgr;

        GalneLin.AbstractZombieConfig zombieConfig = _zombieConfigManager.GetZombieConfigByKey(a_data.m_zombieKey);

        Debug.Log(zombieConfig.MyZombie.Key);

        m_crownData = a_data;

        LoadTexture(zombieConfig);

        m_zombieName.text = I2.Loc.ScriptLocalization.Get(zombieConfig.MyZombie.Name);

        SetReward(m_crownData.m_reward);

        m_cardState = SetCardState();

        SetCard();
    }

    /// <summary>
    /// Sets the reward.
    /// </summary>
    /// <param name="a_reward">The reward.</param>
    private void SetReward(GalneLin.CurrencyHolder a_reward)
    {
        // -9 is treated as no amount; gold wins when both gold and silver are positive.
        if (a_reward.GoldCoins != -9 && a_reward.GoldCoins > 0)
        {
            m_rewardLabel.text = a_reward.GoldCoins.ToString();

            // A reward with neither gold nor silver above zero leaves the label and icon as they
            // were.
            m_currencyIcon.spriteName = "cash_topbar_icon";
        }
        else if (a_reward.SilverCoins != -9 && a_reward.SilverCoins > 0)
        {
            m_rewardLabel.text = a_reward.SilverCoins.ToString();
            m_currencyIcon.spriteName = "coin_topbar_icon";
        }
    }

    /// <summary>
    /// Sets the card view.
    /// </summary>
    private void SetCard()
    {
        switch (m_cardState)
        {
            case eCrownItemState.RewardOn:
                m_btnRewardGo.SetActive(true);
                m_crownIconGo.SetActive(true);
                m_currencyIcon.gameObject.SetActive(true);
                m_rewardLabel.gameObject.SetActive(true);
                m_disableBg.SetActive(false);
                m_champion.SetActive(false);
                break;
            case eCrownItemState.RewardClaimed:
                m_btnRewardGo.SetActive(false);
                m_currencyIcon.gameObject.SetActive(false);
                m_crownIconGo.SetActive(true);
                m_rewardLabel.gameObject.SetActive(false);
                m_disableBg.SetActive(false);
                m_champion.SetActive(true);
                break;
            case eCrownItemState.Locked:
                m_btnRewardGo.SetActive(false);
                m_crownIconGo.SetActive(false);
                // A locked card still shows the reward amount but hides the claim button, and its
                // currency icon keeps its earlier state.
                m_rewardLabel.gameObject.SetActive(true);
                m_disableBg.SetActive(true);
                m_champion.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Sets the state of the card.
    /// </summary>
    /// <returns>The crown item state.</returns>
    private eCrownItemState SetCardState()
    {
        // Locked takes priority over the claimed flag.
        if (m_crownData.m_isLocked)
        {
            return eCrownItemState.Locked;
        }

        if (m_crownData.m_isLocked == false && m_crownData.m_isRewardClaimed == false)
        {
            return eCrownItemState.RewardOn;
        }

        return eCrownItemState.RewardClaimed;
    }

    /// <summary>
    /// Called when reward is claimed.
    /// </summary>
    public void OnRewardClaimed()
    {
        // The claim is saved before the animation, so closing the popup mid-tween does not lose
        // it.
        m_crownData.SaveRewardClaimed(true);
        // The coin tween flies toward the gold button even when the reward is silver.
        m_tweenTransform.to = m_uiController.TopBarController.GoldBtnTransform;
        m_tweenTransform.ResetToBeginning();
        m_tweenTransform.PlayForward();
        m_uiController.TopBarController.SetCurrencies(GalneLin.GameManager.Instance.PlayerProfile.Currency);
    }

    /// <summary>
    /// Invoked when tween animation end.
    /// </summary>
    public void OnTweenAnimEnd()
    {
        // The card switches to claimed only when the tween ends.
        m_uiController.UpdateTopBar();
        m_cardState = eCrownItemState.RewardClaimed;
        SetCard();
    }

    /// <summary>
    /// Loads the texture.
    /// </summary>
    /// <param name="a_zombieConfig">The zombie configuration.</param>
    private void LoadTexture(GalneLin.AbstractZombieConfig a_zombieConfig)
    {
        m_texture.mainTexture = AssetBundles.LoadResource(StringIdentifier.GetZombieTexturePath(a_zombieConfig)) as Texture;
    }

    /// <summary>
    /// Called when clean up is executed.
    /// </summary>
    public void Clean()
    {
        if (m_texture != null)
        {
            // Unloads the shared texture asset, so any other user of the same texture loses it
            // too.
            Resources.UnloadAsset(m_texture.mainTexture);
            m_texture.mainTexture = null;
        }
    }
}
