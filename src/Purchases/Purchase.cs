/*
 * Holds one pending purchase: the product ID and the callbacks for success, failure and cancel,
 * all fixed at construction and read-only after.
 */
using System;
using EscapeEngine;

namespace Purchases
{
    /// <summary>
    /// A purchase waiting for the store's answer, with the callbacks to run on it.
    /// </summary>
    public class Purchase
    {
        /// <summary>
        /// The three-argument form passes null for the cancel callback, so code that runs
        /// CanceledPurchaseCallback has to allow for null.
        /// </summary>
        public Purchase(PurchaseIDType purchaseID, Action successCallback, Action failedCallback)
            : this(purchaseID, successCallback, failedCallback, null)
        {
        }

        public Purchase(PurchaseIDType purchaseID, Action successCallback, Action failedCallback, Action canceledCallback)
        {
            PurchaseID = purchaseID;
            SuccessPurchaseCallback = successCallback;
            FailedPurchaseCallback = failedCallback;
            CanceledPurchaseCallback = canceledCallback;
        }

        public PurchaseIDType PurchaseID { get; private set; }

        public Action SuccessPurchaseCallback { get; private set; }

        public Action FailedPurchaseCallback { get; private set; }

        public Action CanceledPurchaseCallback { get; private set; }
    }
}
