/*
 * Carries a purchase identifier and error text as event data, and ToString formats both into one
 * line.
 */
using System;

namespace Purchases
{
    public class PurchaseInfoEventArgs : EventArgs
    {
        public PurchaseInfoEventArgs()
        {
        }

        public string PurchaseIdentifier { get; set; }

        public string Error { get; set; }

        public override string ToString()
        {
            return String.Format("PurchaseIdentifier: {0}; Error: {1}.", PurchaseIdentifier, Error);
        }
    }
}
