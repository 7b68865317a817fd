// Stand-in for the analytics packages (Flurry, AppsFlyer, Upsight): events go to the log; nothing
// is sent.
using UnityEngine;

public static class FlurryAndroid
{
    public static void onEndSession() { Debug.Log("Flurry: session ended"); }
}

public static class AppsFlyer
{
    private static string s_currencyCode = "";

    public static void setCurrencyCode(string currencyCode) { s_currencyCode = currencyCode; }
    public static void trackEvent(string eventName, string eventValue) { Debug.Log("AppsFlyer: " + eventName + " = " + eventValue + " " + s_currencyCode); }
}

/// <summary>A virtual-goods purchase offered by Upsight.</summary>
public class UpsightPurchase
{
    public string productIdentifier { get; set; }
    public int quantity { get; set; }
    public double price { get; set; }
}
