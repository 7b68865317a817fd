// Stand-in for the Unibill billing package. The items come from Resources/Billing/UnibillItems.csv
// (id, type, title, description, price, currency code). No store is reached and nothing is ever
// paid: a purchase is reported cancelled and grants nothing; a restore restores nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Initialise reads the item list and raises onBillerReady with SUCCESS before it returns, so a
/// handler subscribed later misses it; until then the list is empty and GetPurchasableItemById
/// gives null. Of the purchase events, only onPurchaseCancelled is ever raised here, whereas
/// Unibill raises onPurchaseComplete after a paid purchase.
/// </summary>
public static class Unibiller
{
    private static PurchasableItem[] s_items = new PurchasableItem[0];

    public static event Action<UnibillState> onBillerReady;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<PurchasableItem> onPurchaseComplete;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<PurchasableItem> onPurchaseRefunded;
    public static event Action<bool> onTransactionsRestored;

    public static bool Initialised { get; private set; }
    public static PurchasableItem[] AllPurchasableItems { get { return (PurchasableItem[])s_items.Clone(); } }

    public static void Initialise()
    {
        List<PurchasableItem> items = new List<PurchasableItem>();
        TextAsset csv = Resources.Load("Billing/UnibillItems", typeof(TextAsset)) as TextAsset;
        if (csv != null)
            foreach (string line in csv.text.Split('\n'))
            {
                string[] f = line.Trim().Split(',');
                if (f.Length < 6 || f[0].StartsWith("#")) continue;
                decimal price = decimal.Parse(f[4], CultureInfo.InvariantCulture);
                items.Add(new PurchasableItem(f[0], (PurchaseType)Enum.Parse(typeof(PurchaseType), f[1]), f[2], f[3], price, f[5]));
            }
        s_items = items.ToArray();
        Initialised = true;
        if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
    }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        return Array.Find(s_items, i => i.Id == id);
    }

    /// <summary>Nothing is paid here: the purchase is cancelled.</summary>
    public static void initiatePurchase(PurchasableItem item, string developerPayload = "")
    {
        if (item == null) { Debug.LogError("Unibiller: unknown item"); return; }
        Debug.Log("Unibiller: purchase of " + item.Id + " cancelled (no store)");
        if (onPurchaseCancelled != null) onPurchaseCancelled(item);
    }

    /// <summary>Nothing was ever bought, so nothing is restored.</summary>
    public static void restoreTransactions()
    {
        if (onTransactionsRestored != null) onTransactionsRestored(true);
    }
}

public class PurchasableItem
{
    public PurchasableItem(string id, PurchaseType type, string title, string text, decimal price, string currency)
    {
        Id = id; PurchaseType = type; localizedTitle = title; description = text;
        priceInLocalCurrency = price; isoCurrencySymbol = currency;
        localizedPriceString = price.ToString("0.00", CultureInfo.InvariantCulture) + " " + currency;
    }

    public string Id { get; private set; }
    public PurchaseType PurchaseType { get; private set; }
    public string localizedTitle { get; private set; }
    public string description { get; private set; }
    public string localizedPriceString { get; private set; }
    public decimal priceInLocalCurrency { get; private set; }
    public string isoCurrencySymbol { get; private set; }
}

public class PurchaseEvent
{
    public PurchaseEvent(PurchasableItem item, string receipt) { PurchasedItem = item; Receipt = receipt; }

    public PurchasableItem PurchasedItem { get; private set; }
    public string Receipt { get; private set; }
}

public enum PurchaseType { Consumable, NonConsumable, Subscription }

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }
