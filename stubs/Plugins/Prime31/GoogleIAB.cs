// Stand-in for the Prime31 Google In-App Billing plugin (GoogleIAB, GoogleIABManager): a billing stand-in that
// answers unpaid. Billing reports itself supported, the store lists no products and every purchase fails,
// unless a test has set a product paid through the TestOnly_ hooks below.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
        public string orderId;
        public string originalJson;
        public string signature;
    }

    public class GoogleSkuInfo
    {
        public string productId;
        public string price;
        public string priceCurrencyCode;
        public long priceAmountMicros;
        public string type;  // "inapp" or "subs"

        public override string ToString()
        {
            return string.Format("<GoogleSkuInfo> productId: {0}, price: {1}, priceCurrencyCode: {2}, priceAmountMicros: {3}",
                productId, price, priceCurrencyCode, priceAmountMicros);
        }
    }

    public class GoogleIABManager : AbstractManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void RaiseBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
        internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
        internal static void RaisePurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
        internal static void RaisePurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }
        internal static void RaiseConsumeSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
        internal static void RaiseConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
    }

    public class GoogleIAB
    {
        // Billing response code for a purchase that did not go through ("user canceled").
        const int ResultUnpaid = 1;

        static readonly List<GoogleSkuInfo> s_skus = new List<GoogleSkuInfo>();
        static readonly HashSet<string> s_paid = new HashSet<string>();
        static readonly List<GooglePurchase> s_owned = new List<GooglePurchase>();
        static int s_orderCounter;

        /// <summary>Only tests may call this: lists a product in the store.</summary>
        public static void TestOnly_AddSku(GoogleSkuInfo sku)
        {
            s_skus.Add(sku);
        }

        /// <summary>Only tests may call this: the next purchase of this product is paid.</summary>
        public static void TestOnly_SetPurchasePaid(string productId)
        {
            s_paid.Add(productId);
        }

        /// <summary>Only tests may call this: forgets listed products, paid marks and owned purchases.</summary>
        public static void TestOnly_Reset()
        {
            s_skus.Clear();
            s_paid.Clear();
            s_owned.Clear();
        }

        public static void init(string publicKey)
        {
            GoogleIABManager.RaiseBillingSupported();
        }

        /// <summary>Answers with the owned purchases and the listed products among the asked ids.</summary>
        public static void queryInventory(string[] skus)
        {
            List<string> ids = new List<string>(skus);
            GoogleIABManager.RaiseQueryInventorySucceeded(
                s_owned.FindAll(p => ids.Contains(p.productId)),
                s_skus.FindAll(s => ids.Contains(s.productId)));
        }

        public static void purchaseProduct(string sku)
        {
            if (!s_paid.Remove(sku))
            {
                GoogleIABManager.RaisePurchaseFailed("Purchase not paid", ResultUnpaid);
                return;
            }
            GooglePurchase purchase = new GooglePurchase
            {
                productId = sku,
                orderId = "TEST." + (++s_orderCounter),
                signature = string.Empty,
            };
            purchase.originalJson = Newtonsoft.Json.JsonConvert.SerializeObject(new { orderId = purchase.orderId, productId = sku });
            s_owned.Add(purchase);
            GoogleIABManager.RaisePurchaseSucceeded(purchase);
        }

        public static void consumeProduct(string sku)
        {
            GooglePurchase purchase = s_owned.Find(p => p.productId == sku);
            if (purchase == null)
            {
                GoogleIABManager.RaiseConsumeFailed("Item not owned");
                return;
            }
            s_owned.Remove(purchase);
            GoogleIABManager.RaiseConsumeSucceeded(purchase);
        }
    }
}
