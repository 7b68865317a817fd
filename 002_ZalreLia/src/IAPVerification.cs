// Part of the publisher's IAP-verification plug-in. The verification itself would be done by the
// publisher's server, which is not reached here (see Utility.ProductVerification); only the
// purchase details the game reads from a store receipt are kept.
namespace ZalreLia
{
    /// <summary>
    /// IAP verification: holds the details of a purchase that are sent with it for checking.
    /// </summary>
    public static class IAPVerification
    {
        /// <summary>
        /// The order details read from a store receipt (order id, purchase time and state), as text.
        /// </summary>
        public class PurchaseDetails
        {
            public string orderId;
            public string purchaseTime;
            public string purchaseState;
        }
    }
}
