// Stand-in for the Prime31 Google Play billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo, Utils); not the real plugin. It never pays unless a test calls GoogleIAB.PayForTest(true).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class GoogleIAB
    {
        const string UnpaidError = "Payment declined (stand-in billing answers unpaid)";
        const int UnpaidResponse = 6;

        static bool pays;
        static readonly List<GooglePurchase> held = new List<GooglePurchase>();

        static GoogleIAB()
        {
            Engine.OnReset += Reset;
        }

        // For tests only: the one way to make purchases pay. Nothing in src/ or the start calls it.
        public static void PayForTest(bool paysNow)
        {
            pays = paysNow;
        }

        static void Reset()
        {
            pays = false;
            held.Clear();
        }

        public static void init(string publicKey)
        {
            // The key is ignored and billingSupportedEvent is raised at once, inside this call.
            // The real plugin sets up the Play billing service and reports supported or not
            // supported later, from the Java side.
            GoogleIABManager.RaiseBillingSupported();
        }

        public static void queryInventory(string[] skus)
        {
            // The requested skus are ignored. This answers with the purchases this stub holds and
            // an empty sku list, where the real plugin reports details for the skus asked about.
            GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(held), new List<GoogleSkuInfo>());
        }

        public static void purchaseProduct(string sku, object developerPayload)
        {
            // No store purchase flow opens here. While pays is false, each purchase fails at once
            // with this fixed error and response.
            if (!pays)
            {
                GoogleIABManager.RaisePurchaseFailed(UnpaidError, UnpaidResponse);
                return;
            }
            GooglePurchase purchase = Find(sku);
            if (purchase == null)
            {
                purchase = new GooglePurchase(new Dictionary<string, object>());
                purchase.productId = sku;
                held.Add(purchase);
            }
            GoogleIABManager.RaisePurchaseSucceeded(purchase);
        }

        public static void consumeProduct(string sku)
        {
            GooglePurchase purchase = Find(sku);
            if (purchase == null)
            {
                GoogleIABManager.RaiseConsumePurchaseFailed("Item not owned: " + sku);
                return;
            }
            held.Remove(purchase);
            GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase);
        }

        static GooglePurchase Find(string sku)
        {
            foreach (GooglePurchase p in held)
            {
                if (p.productId == sku)
                {
                    return p;
                }
            }
            return null;
        }
    }

    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
#pragma warning disable CS0067 // subscribed by src/, never raised by this stand-in
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
#pragma warning restore CS0067
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void RaiseBillingSupported()
        {
            if (billingSupportedEvent != null) billingSupportedEvent();
        }

        internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
        }

        internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
        {
            if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
        }

        internal static void RaisePurchaseFailed(string error, int response)
        {
            if (purchaseFailedEvent != null) purchaseFailedEvent(error, response);
        }

        internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
        {
            if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
        }

        internal static void RaiseConsumePurchaseFailed(string error)
        {
            if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
        }
    }

    public class GooglePurchase
    {
        public string productId { get; set; }

        public GooglePurchase(Dictionary<string, object> dict)
        {
            object id;
            if (dict != null && dict.TryGetValue("productId", out id))
            {
                productId = id as string;
            }
        }

        public override string ToString()
        {
            return "GooglePurchase productId: " + productId;
        }
    }

    public class GoogleSkuInfo
    {
        public string productId { get; set; }
        public string price { get; set; }
        public string priceCurrencyCode { get; set; }
        public long priceAmountMicros { get; set; }

        public override string ToString()
        {
            return "GoogleSkuInfo productId: " + productId + ", price: " + price;
        }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            IEnumerable list = obj as IEnumerable;
            if (list == null || obj is string)
            {
                Debug.Log(obj == null ? "null" : obj.ToString());
                return;
            }
            foreach (object item in list)
            {
                Debug.Log(item == null ? "null" : item.ToString());
            }
        }
    }
}
