// Stand-in for the app store's billing service: it lists the products it is given at a made-up price, declines every purchase and restores nothing, unless test code sets it to paid.
using System;
using System.Collections.Generic;

namespace Billing
{
    public static class Store
    {
        private const string DisplayPrice = "$0.99";

        // No non-test code sets this; tests set it by reflection. When paid, purchases of listed products
        // succeed and a restore returns every listed product (all products here are non-consumable).
        private static bool paid;

        private static readonly Dictionary<string, string> prices = new Dictionary<string, string>();

        public static bool IsReady { get; private set; }

        public static void Initialize(IEnumerable<string> productIds, Action onReady)
        {
            foreach (string id in productIds)
            {
                prices[id] = DisplayPrice;
            }
            IsReady = true;
            if (onReady != null) onReady();
        }

        // Null when the product is not listed.
        public static string GetDisplayPrice(string productId)
        {
            string price;
            return prices.TryGetValue(productId, out price) ? price : null;
        }

        public static void Purchase(string productId, Action<bool> onDone)
        {
            bool success = paid && IsReady && prices.ContainsKey(productId);
            Console.WriteLine("[store] purchase of " + productId + (success ? " paid" : " declined"));
            if (onDone != null) onDone(success);
        }

        public static void Restore(Action<IList<string>> onDone)
        {
            List<string> restored = paid ? new List<string>(prices.Keys) : new List<string>();
            Console.WriteLine("[store] restore returned " + (restored.Count == 0 ? "nothing" : string.Join(", ", restored)));
            if (onDone != null) onDone(restored);
        }
    }
}
