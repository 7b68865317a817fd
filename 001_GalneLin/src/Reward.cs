using GalneLin;

/// <summary>
/// What a fight, a bonus or a challenge pays: coins, XP and stars. Rewards add up with + and are
/// scaled with * (coins and XP are scaled and truncated; stars are counted, never scaled, so a
/// repeat fight at 0.8 still shows its stars).
/// </summary>
[System.Serializable]
public class Reward
{
    #region Attributes

    private CurrencyHolder m_currencyReward;
    private int m_xpReward;
    private int m_starReward;

    #endregion

    #region Initialization

    /// <summary>
    /// Argument order is silver, gold, XP, stars: new Reward(50, 0, 0, 0) is 50 silver coins.
    /// </summary>
    public Reward(int a_silver, int a_gold, int a_xp, int a_stars)
    {
        m_currencyReward = new CurrencyHolder(a_silver, a_gold);
        m_xpReward = a_xp;
        m_starReward = a_stars;
    }

    /// <summary>
    /// A copy: the currency is a new holder, so changing the copy leaves the source as it was.
    /// </summary>
    public Reward(Reward a_reward)
        : this(a_reward.CurrencyReward.SilverCoins, a_reward.CurrencyReward.GoldCoins, a_reward.XpReward, a_reward.StarReward)
    {
    }

    #endregion

    #region Properties

    public CurrencyHolder CurrencyReward
    {
        get { return m_currencyReward; }
    }

    public int XpReward
    {
        get { return m_xpReward; }
        set { m_xpReward = value; }
    }

    public int StarReward
    {
        get { return m_starReward; }
        set { m_starReward = value; }
    }

    #endregion

    #region Operators

    public static Reward operator +(Reward a_first, Reward a_second)
    {
        return new Reward(a_first.CurrencyReward.SilverCoins + a_second.CurrencyReward.SilverCoins,
                          a_first.CurrencyReward.GoldCoins + a_second.CurrencyReward.GoldCoins,
                          a_first.XpReward + a_second.XpReward,
                          a_first.StarReward + a_second.StarReward);
    }

    /// <summary>
    /// A bonus paid per event: new Reward(5, 0, 0, 0) * 3 is 15 silver.
    /// </summary>
    public static Reward operator *(Reward a_reward, int a_count)
    {
        return new Reward(a_reward.CurrencyReward.SilverCoins * a_count,
                          a_reward.CurrencyReward.GoldCoins * a_count,
                          a_reward.XpReward * a_count,
                          a_reward.StarReward);
    }

    /// <summary>
    /// A scale such as the repeat-fight multiplier: 100 silver * 0.8 is 80, 5 XP * 0.5 is 2.
    /// </summary>
    public static Reward operator *(Reward a_reward, float a_scale)
    {
        return new Reward((int)(a_reward.CurrencyReward.SilverCoins * a_scale),
                          (int)(a_reward.CurrencyReward.GoldCoins * a_scale),
                          (int)(a_reward.XpReward * a_scale),
                          a_reward.StarReward);
    }

    #endregion
}
