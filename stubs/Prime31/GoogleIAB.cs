// Stand-in for Prime31's Google Play billing plug-in: no store, and it answers unpaid. Only a test's
// own call to markBought makes a product owned.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
    public class GooglePurchase
    {
        public enum GooglePurchaseState
        {
            Purchased,
            Canceled,
            Refunded
        }

        public string productId;
        public GooglePurchaseState purchaseState;
    }

    public class GoogleSkuInfo
    {
        public string productId;
    }

    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;

        internal static void BillingSupported()
        {
            billingSupportedEvent?.Invoke();
        }

        internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            queryInventorySucceededEvent?.Invoke(purchases, skus);
        }

        internal static void PurchaseSucceeded(GooglePurchase purchase)
        {
            purchaseSucceededEvent?.Invoke(purchase);
        }

        internal static void PurchaseFailed(string message, int responseCode)
        {
            purchaseFailedEvent?.Invoke(message, responseCode);
        }
    }

    public static class GoogleIAB
    {
        /// <summary>
        /// Google's response code for billing that is not available.
        /// </summary>
        private const int BillingUnavailable = 3;

        private static readonly HashSet<string> bought = new HashSet<string>();

        /// <summary>
        /// Stand-in only, for a test's own call: the product counts as bought from now on.
        /// </summary>
        public static void markBought(string sku)
        {
            bought.Add(sku);
        }

        public static void init(string publicKey)
        {
            // Fires billingSupportedEvent inside init itself and ignores the key; the real plug-in
            // answers later, through a callback from the native billing service.
            GoogleIABManager.BillingSupported();
        }

        public static void queryInventory(string[] skus)
        {
            GoogleIABManager.InventoryQueried(
                skus.Where(bought.Contains).Select(sku => new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased }).ToList(),
                skus.Select(sku => new GoogleSkuInfo { productId = sku }).ToList());
        }

        public static void purchaseProduct(string sku)
        {
            // Answers before returning, with no store screen; the real plug-in opens Google Play's
            // purchase flow and raises its event afterwards.
            if (bought.Contains(sku))
                GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
            else
                GoogleIABManager.PurchaseFailed("Not paid: no store here", BillingUnavailable);
        }
    }
}
