using System;
using System.Collections.Generic;
using System.Globalization;
using GalneLin;
using UnityEngine;

/// <summary>
/// Gives the player the rewards dropped by a push notification. The notification's payload names
/// each currency by its eCurrencyType member with the amount to add, for example
/// {"CURRENCY_SILVER_COINS": 500, "CURRENCY_GOLD_COINS": 5}; other entries are not rewards.
/// </summary>
public class DropRewardManager
{
    public DropRewardManager()
    {
    }

    /// <summary>
    /// Adds the payload's coins to the player's currency and saves it. A payload that is not a JSON
    /// object arrives as null and gives nothing.
    /// </summary>
    public void ManagePushRewards(Dictionary<string, object> a_rewards)
    {
        if (a_rewards == null)
        {
            return;
        }

        bool isRewarded = false;
        foreach (KeyValuePair<string, object> reward in a_rewards)
        {
            eCurrencyType currencyType = Utility.ParseEnum<eCurrencyType>(eCurrencyType.NONE, reward.Key);
            if (currencyType != eCurrencyType.CURRENCY_SILVER_COINS && currencyType != eCurrencyType.CURRENCY_GOLD_COINS)
            {
                continue;
            }

            int amount = Convert.ToInt32(reward.Value, CultureInfo.InvariantCulture);
            GameManager.Instance.PlayerProfile.Currency.AddCurrency(currencyType, amount);
            isRewarded = true;
            Debug.Log("DropRewardManager : push reward " + amount + " " + currencyType);
        }

        if (isRewarded)
        {
            GameManager.Instance.PlayerProfile.SavePlayerCurrency();
        }
    }
}
