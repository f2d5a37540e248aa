// Stand-in for the SmartIAP billing library (not the real package): purchases come back unpaid unless a test sets answersPaid.
using System;

namespace SmartIAPLib
{
    public class SmartIAP
    {
        static SmartIAP instance;

        // Gets the sku of each paid purchase.
        public event Action<string> OnPurchaseSuccess;

        // Set only by tests: the next purchases come back paid.
        internal bool answersPaid;

        public static SmartIAP Instance() => instance ??= new SmartIAP();

        public void Purchase(string sku)
        {
            UnityEngine.Debug.Log("SmartIAP: the purchase of " + sku + " came back " + (answersPaid ? "paid" : "unpaid"));
            if (!answersPaid || OnPurchaseSuccess == null)
                return;
            foreach (Action<string> listener in OnPurchaseSuccess.GetInvocationList())
            {
                // A listener on a destroyed object (an earlier scene or test) is skipped.
                if (listener.Target is UnityEngine.Object owner && owner == null)
                    continue;
                listener(sku);
            }
        }
    }
}
