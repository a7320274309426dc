// Stand-in for the monetization plugin's billing (FenveFen.BillingManager): every purchase is answered
// unpaid, unless a test's own call has set that product paid. Only what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenveFen
{
    public class BillingManager
    {
        public static class Products
        {
            public const string SKU_ADMOB = "no_ads";
            public const string SKU_COINS_LITE = "coins_lite";
            public const string SKU_COINS_LARGE = "coins_large";
            public const string SKU_COINS_EXTRALARGE = "coins_extralarge";
        }

        static BillingManager s_Instance;
        readonly HashSet<string> paid = new HashSet<string>();

        static BillingManager()
        {
            Engine.OnReset += () => s_Instance = null;
        }

        public static BillingManager Instance
        {
            get { return s_Instance ?? (s_Instance = new BillingManager()); }
        }

        /// <summary>Buys the product: onResult(true) only when it was set paid.</summary>
        public void Purchase(string sku, Action<bool> onResult = null)
        {
            bool ok = IsPaid(sku);
            Engine.Log("billing", "purchase " + sku + (ok ? ": paid" : ": not paid"));
            if (onResult != null) onResult(ok);
        }

        public bool IsPaid(string sku) { return paid.Contains(sku); }

        /// <summary>For tests only (no game code or host command calls it): the product is paid from now on;
        /// the no-ads product turns ads off.</summary>
        public void SetPaid(string sku)
        {
            if (!paid.Add(sku)) return;
            Engine.Log("billing", sku + " paid");
            if (sku == Products.SKU_ADMOB) ManagerGoogle.Instance.AdsTurnedOff();
        }
    }
}
