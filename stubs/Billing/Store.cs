// Stand-in for the app store's billing service (Unity IAP) that IAPController asks. No store is
// reached: there is no product catalogue, so no localized price, and every purchase answers
// unpaid. Only a test's own call to AllowNextPurchase lets the next purchase of that product
// succeed, once.
using System.Collections.Generic;

namespace Billing
{
    public static class Store
    {
        private static readonly Dictionary<string, int> allowedPurchases = new Dictionary<string, int>();
        private static int transactionCounter;

        /// <summary>
        /// For tests: the next purchase of productId is paid. Each call allows one purchase.
        /// </summary>
        public static void AllowNextPurchase(string productId)
        {
            int count;
            allowedPurchases.TryGetValue(productId, out count);
            allowedPurchases[productId] = count + 1;
        }

        /// <summary>
        /// True and a transaction id when the purchase was paid; false (unpaid) otherwise.
        /// </summary>
        public static bool Purchase(string productId, out string transactionId)
        {
            transactionId = null;
            int count;
            if (productId == null || !allowedPurchases.TryGetValue(productId, out count) || count <= 0)
            {
                return false;
            }

            if (count == 1)
            {
                allowedPurchases.Remove(productId);
            }
            else
            {
                allowedPurchases[productId] = count - 1;
            }

            transactionCounter++;
            transactionId = "stand-in-" + transactionCounter;
            return true;
        }

        /// <summary>
        /// No catalogue is loaded, so there is no localized price.
        /// </summary>
        public static string GetLocalizedPrice(string productId)
        {
            return null;
        }
    }
}
