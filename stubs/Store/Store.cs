// Stand-in for the store's billing service: every purchase answers unpaid; only a test may set
// answerPaid (InternalsVisibleTo Tests).
using System;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        internal static bool answerPaid;

        public static void Buy(string productId, Action<bool> done)
        {
            Debug.Log("[Store] purchase of " + productId + ": " + (answerPaid ? "paid" : "not paid"));
            done?.Invoke(answerPaid);
        }

        internal static void Reset()
        {
            answerPaid = false;
        }
    }
}
