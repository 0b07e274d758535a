// Stand-in for the store's billing service, which is not here: every purchase answers unpaid.
// Only a test may replace IsPaid to try the paid path.
using System;

namespace Billing
{
    public static class BillingService
    {
        public static Func<string, bool> IsPaid = productId => false;

        public static void Purchase(string productId, Action<bool> onFinished)
        {
            bool wasPaid = IsPaid(productId);
            Console.WriteLine("[billing] purchase " + productId + ": " + (wasPaid ? "paid" : "not paid"));
            onFinished(wasPaid);
        }
    }
}
