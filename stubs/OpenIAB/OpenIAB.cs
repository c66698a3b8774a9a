// Stand-in for the OpenIAB billing plug-in (OnePF): a store that takes real money, so every purchase answers
// unpaid unless a test's own call authorised that product (BillingStandIn.Authorize).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public static class BillingStandIn
    {
        static readonly List<string> authorized = new List<string>();
        internal static readonly List<Purchase> owned = new List<Purchase>();

        // Lets the next purchase of this product go through as paid (tests only).
        public static void Authorize(string sku)
        {
            authorized.Add(sku);
        }

        internal static bool TakePayment(string sku)
        {
            return authorized.Remove(sku);
        }

        public static void Reset()
        {
            authorized.Clear();
            owned.Clear();
        }
    }

    public class Options
    {
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
        public string[] prefferedStoreNames = new string[0];
        public bool checkInventory;
    }

    public class Purchase
    {
        public string ItemType = "inapp";
        public string OrderId;
        public string PackageName;
        public string Sku;
        public long PurchaseTime;
        public int PurchaseState;
        public string DeveloperPayload;
        public string Token;
        public string AppstoreName = "com.google.play";
    }

    public class Inventory
    {
        List<Purchase> purchases;

        internal Inventory(List<Purchase> purchases)
        {
            this.purchases = purchases;
        }

        public bool HasPurchase(string sku)
        {
            return purchases.Exists(p => p.Sku == sku);
        }

        public Purchase GetPurchase(string sku)
        {
            return purchases.Find(p => p.Sku == sku);
        }

        public List<Purchase> GetAllPurchases()
        {
            return new List<Purchase>(purchases);
        }
    }

    public class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public class OpenIABEventManager : MonoBehaviour
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
        internal static void InventoryQueried(Inventory inventory) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(inventory); }
        internal static void Purchased(Purchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
        internal static void PurchaseFailed(int code, string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(code, error); }
        internal static void Consumed(Purchase purchase) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); }
        internal static void ConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
    }

    public static class OpenIAB
    {
        public static void init(Options options)
        {
            SdkDriver.Later(OpenIABEventManager.BillingSupported);
        }

        public static void mapSku(string sku, string storeName, string storeSku) { }

        public static void queryInventory()
        {
            Inventory inventory = new Inventory(new List<Purchase>(BillingStandIn.owned));
            SdkDriver.Later(() => OpenIABEventManager.InventoryQueried(inventory));
        }

        public static void queryInventory(string[] inAppSkus)
        {
            queryInventory();
        }

        public static void purchaseProduct(string sku, string developerPayload = "")
        {
            if (!BillingStandIn.TakePayment(sku))
            {
                Debug.Log("[Billing] purchase of " + sku + " not paid");
                SdkDriver.Later(() => OpenIABEventManager.PurchaseFailed(1, "User canceled: the purchase of " + sku + " was not paid"));
                return;
            }
            Purchase purchase = new Purchase { Sku = sku, DeveloperPayload = developerPayload, OrderId = Guid.NewGuid().ToString("N"),
                Token = Guid.NewGuid().ToString("N"), PurchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
            BillingStandIn.owned.Add(purchase);
            Debug.Log("[Billing] purchase of " + sku + " paid");
            SdkDriver.Later(() => OpenIABEventManager.Purchased(purchase));
        }

        public static void consumeProduct(Purchase purchase)
        {
            if (BillingStandIn.owned.Remove(purchase))
                SdkDriver.Later(() => OpenIABEventManager.Consumed(purchase));
            else
                SdkDriver.Later(() => OpenIABEventManager.ConsumeFailed("Item not owned: " + purchase.Sku));
        }
    }
}
