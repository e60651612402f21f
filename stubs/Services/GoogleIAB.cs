// Stand-in for the Prime31 Google billing plug-in. It answers unpaid: billing is supported, the
// inventory holds only what a test's own call recorded, and every purchase fails. Its answers go
// out through the events below, to whatever listens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class GoogleIAB
    {
        static readonly Dictionary<string, string> prices = new Dictionary<string, string>();
        static readonly List<string> owned = new List<string>();

        public static event Action billingSupportedEvent;
        public static event Action<Dictionary<string, string>, List<string>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<string> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;

        internal static void Reset()
        {
            prices.Clear();
            owned.Clear();
            billingSupportedEvent = null;
            queryInventorySucceededEvent = null;
            queryInventoryFailedEvent = null;
            purchaseSucceededEvent = null;
            purchaseFailedEvent = null;
        }

        // For tests only: a product's price, and whether the player owns it.
        public static void Record(string sku, string price, bool isOwned)
        {
            prices[sku] = price;
            if (isOwned && !owned.Contains(sku)) owned.Add(sku);
        }

        public static void init(string publicKey)
        {
            Debug.Log("[billing] supported");
            if (billingSupportedEvent != null) billingSupportedEvent();
        }

        public static void queryInventory(string[] skus)
        {
            Dictionary<string, string> found = new Dictionary<string, string>();
            List<string> mine = new List<string>();
            foreach (string sku in skus)
            {
                if (prices.ContainsKey(sku)) found[sku] = prices[sku];
                if (owned.Contains(sku)) mine.Add(sku);
            }
            Debug.Log("[billing] inventory: " + found.Count + " prices, " + mine.Count + " owned");
            if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(found, mine);
        }

        public static void purchaseProduct(string sku)
        {
            Debug.Log("[billing] purchase of " + sku + " failed: not paid");
            if (purchaseFailedEvent != null) purchaseFailedEvent("not paid");
        }
    }
}
