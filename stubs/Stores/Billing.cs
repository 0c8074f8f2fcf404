// Stand-in for the app store's billing service (GL_IAP_Logic calls it): every purchase answers unpaid.
// Only a test's own call to Billing.PayNextPurchase(productId) lets the next purchase of that id be paid.
using System;
using System.Collections.Generic;

namespace Stores
{
    public static class Billing
    {
        private static readonly HashSet<string> _payNext = new HashSet<string>();

        /// <summary>For tests: the next purchase of this product is paid.</summary>
        public static void PayNextPurchase(string productId)
        {
            _payNext.Add(productId);
        }

        /// <summary>Buys the product, then reports (product id, paid).</summary>
        public static void Purchase(string productId, Action<string, bool> onResult)
        {
            onResult(productId, _payNext.Remove(productId));
        }
    }
}
