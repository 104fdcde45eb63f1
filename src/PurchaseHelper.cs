/*
 * Wraps the Prime31 Google in-app billing plugin. Game code asks for a purchase by PurchaseIDType;
 * the helper queues a Purchase holding its callbacks, maps the type to a store product ID and
 * sends the store request once billing has been reported as supported. Plugin events come back
 * through the Handleon handlers. These find the queued Purchase by product ID, run its callback,
 * drop it from the queue and re-raise success through OnPurchaseCompleteEvent. Init must run
 * first. When billing becomes supported, the helper subscribes its PurchaseProvider and queries
 * inventory, which refills the list that GetPurchaseCount reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EscapeEngine;
using Prime31;
using Purchases;
using SettingsSystem;

public class PurchaseHelper
{
    private const string _publicAppKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    public delegate void OnPurchaseComplete(string purchaseID);
    public event Action<bool> OnRestoreEvent;
    public event OnPurchaseComplete OnPurchaseCompleteEvent;
    /// <summary>
    /// Store product IDs. GetIDFromPurchaseIDType reads them by fixed index, so reordering the
    /// entries changes which product each PurchaseIDType buys. RestorePurchases queries exactly
    /// this list.
    /// </summary>
    private List<string> _allPurchasableItems;
    /// <summary>
    /// Product ID of the most recent MakePurchase call. Failure handling matches queued purchases
    /// against it because the failure event carries no product ID.
    /// </summary>
    private string _lastPurchasableItem;
    /// <summary>
    /// Product IDs owned as of the last successful inventory query. The list is replaced whole on
    /// each query and stays empty until the first one.
    /// </summary>
    private List<string> _purchasedItemList;
    public bool Logged;
    /// <summary>
    /// Set only in HandleonBillerReady. Until then, purchase requests are not sent, restores and
    /// the purchase handlers do nothing, and TryInitiatePurchase calls init again instead.
    /// </summary>
    private bool _billingServiceAvailable;
    private PurchaseProvider _purchaseProvider;
    /// <summary>
    /// Pending purchases, at most one per PurchaseIDType, as enforced by
    /// IsNonComsumablePurchaseAlreadyInQueue.
    /// </summary>
    private List<Purchase> _purchases;

    public PurchaseHelper()
    {
        _allPurchasableItems = new List<string> { "com.elretra.craftescape.bonuslevels1",
                                                 "com.elretra.craftescape.bonuslevels2",
                                                 "com.elretra.craftescape.bonuslevels3",
                                                  "com.elretra.craftescape.removeads",
                                                  "com.elretra.craftescape.allinpackage" };
        _purchasedItemList = new List<string>();
        Logged = true;
        _purchases = new List<Purchase>();
        _purchaseProvider = new PurchaseProvider();
        _billingServiceAvailable = false;

        // A missing resource only logs. Every field is already set above, so the helper is still
        // usable.
        if (UnityEngine.Resources.Load("unibillInventory.json") == null)
        {
            DebugLog("You must define your purchasable inventory within the inventory editor!");
            return;
        }

     
    }

    /// <summary>
    /// Handlers are attached before GoogleIAB.init so the events that init leads to reach them.
    /// Calling Init twice attaches each handler a second time.
    /// </summary>
    public void Init()
    {
        GoogleIABManager.billingSupportedEvent += HandleonBillerReady;
        GoogleIABManager.purchaseSucceededEvent += HandleonPurchaseCompleteEvent;
        GoogleIABManager.purchaseFailedEvent += HandleonPurchaseFailed;
        GoogleIABManager.queryInventorySucceededEvent += HandleonTransactionsRestored;
        GoogleIABManager.queryInventoryFailedEvent += HandleonTransactionsRestoredFailed;
        GoogleIAB.init(_publicAppKey);
    }

    /// <summary>
    /// A request for a type that is already queued returns without calling either callback until
    /// the first request completes or fails. If billing is not yet available, both attempts call
    /// GoogleIAB.init and return false, and the Purchase stays queued with no store request made.
    /// </summary>
    public void MakePurchase(PurchaseIDType purchaseID, Action successAction, Action failAction)
    {
        if (IsNonComsumablePurchaseAlreadyInQueue(purchaseID))
        {
            return;
        }
        
        var purchase = new Purchase(purchaseID, successAction, failAction);
        _purchases.Add(purchase);

        _lastPurchasableItem = GetIDFromPurchaseIDType(purchaseID);

        if (!TryInitiatePurchase(purchase))
        {
            TryInitiatePurchase(purchase);
        }
    }

    /// <summary>
    /// Behaves like the three-argument overload, except the queued Purchase also carries
    /// cancelAction.
    /// </summary>
    public void MakePurchase(PurchaseIDType purchaseID, Action successAction, Action failAction, Action cancelAction)
    {
        if (IsNonComsumablePurchaseAlreadyInQueue(purchaseID))
        {
            return;
        }

        var purchase = new Purchase(purchaseID, successAction, failAction,cancelAction);
        _purchases.Add(purchase);

        _lastPurchasableItem = GetIDFromPurchaseIDType(purchaseID);

        if (!TryInitiatePurchase(purchase))
        {
            TryInitiatePurchase(purchase);
        }
    }

    /// <summary>
    /// Results arrive in HandleonTransactionsRestored or HandleonTransactionsRestoredFailed. Before
    /// billing is available this does nothing and raises no OnRestoreEvent.
    /// </summary>
    public void RestorePurchases()
    {
        if (_billingServiceAvailable)
        {
            UnityEngine.Debug.Log(":: Start Updated restore ::");
            GoogleIAB.queryInventory(_allPurchasableItems.ToArray());
        }
    }

    public string[] GetAllPurchaseItems()
    {
        return _allPurchasableItems.ToArray();
    }

    /// <summary>
    /// Matches on PurchaseIDType only. For example, two BuyItem requests count as duplicates even
    /// if MissingItemsCount changed between them.
    /// </summary>
    private bool IsNonComsumablePurchaseAlreadyInQueue(PurchaseIDType purchaseID)
    {
        foreach (var purchase in _purchases)
            if (purchase.PurchaseID == purchaseID)
                return true;
        
        return false;
    }

    /// <summary>
    /// Fixed types map to list indices, and unknown types yield an empty string. BuyItem builds its
    /// ID from a prefix plus GameManager.Instance.MissingItemsCount, so a count of 2 yields the
    /// prefix followed by "2". Because of this, a queued BuyItem is matched against whatever the
    /// count is when the store event arrives.
    /// </summary>
    public string GetIDFromPurchaseIDType(PurchaseIDType type)
    {
        var purchaseSettigs = (PurchaseSettigs)ApplicationSettings.Get(typeof(PurchaseSettigs));
        switch (type)
        {
            case PurchaseIDType.Pack1:
                return _allPurchasableItems[0];

            case PurchaseIDType.Pack2:
                return _allPurchasableItems[1];

            case PurchaseIDType.Pack3:
                return _allPurchasableItems[2];

            case PurchaseIDType.AllPacks:
                return _allPurchasableItems[4];

            case PurchaseIDType.RemoveAds:
                return _allPurchasableItems[3];

            case PurchaseIDType.BuyItem:
               return "com.elretra.craftescape.strawberry" + GameManager.Instance.MissingItemsCount;

            default:
                    return string.Empty;
        }
    }

    /// <summary>
    /// Concatenates the configured ItemID prefix with the index, so index 3 gives the prefix
    /// followed by "3".
    /// </summary>
    public string GetItemIDByIndexFromPurchaseID(int itemIndex)
    {
        var purchaseSettigs = (PurchaseSettigs)ApplicationSettings.Get(typeof(PurchaseSettigs));
        return purchaseSettigs.ItemID + itemIndex;
    }

    /// <summary>
    /// Driven by PurchaseSettigs rather than the list in this class. The exact checks ignore case
    /// and run in order. Any other ID containing the ItemID prefix (a case-sensitive check) is
    /// BuyItem, and everything else is Default. A null purchaseID passes the comparisons and throws
    /// at Contains.
    /// </summary>
    public PurchaseIDType GetPurchaseIDTypeFromID(string purchaseID)
    {
        var purchaseSettigs = (PurchaseSettigs)ApplicationSettings.Get(typeof(PurchaseSettigs));
        if (String.Compare(purchaseID, purchaseSettigs.BonusPack1ID, true) == 0)
        {
            return PurchaseIDType.Pack1;
        }

        if (String.Compare(purchaseID, purchaseSettigs.BonusPack2ID, true) == 0)
        {
            return PurchaseIDType.Pack2;
        }

        if (String.Compare(purchaseID, purchaseSettigs.BonusPack3ID, true) == 0)
        {
            return PurchaseIDType.Pack3;
        }

        if (String.Compare(purchaseID, purchaseSettigs.AllInPackageID, true) == 0)
        {
            return PurchaseIDType.AllPacks;
        }

        if (String.Compare(purchaseID, purchaseSettigs.RemoveAdsID, true) == 0)
        {
            return PurchaseIDType.RemoveAds;
        }

        if (purchaseID.Contains(purchaseSettigs.ItemID))
        {
            return PurchaseIDType.BuyItem;
        }
        
        return PurchaseIDType.Default;
    }

    /// <summary>
    /// After handling the queue, OnPurchaseCompleteEvent is raised even when no queued Purchase
    /// matched the product. PurchaseProvider listens to that event to apply the purchase to game
    /// state.
    /// </summary>
    private void HandleonPurchaseCompleteEvent(GooglePurchase obj)
    {
        if (_billingServiceAvailable)
        {
            // Find returns the first match or null.
            var purchase = _purchases.Find(x => GetIDFromPurchaseIDType(x.PurchaseID) == obj.productId);
            if (purchase != null)
            {
                DebugLog("Purchase complete successfully. ID " + obj.productId);
                purchase.SuccessPurchaseCallback();
                _purchases.Remove(purchase);
            }

            if (OnPurchaseCompleteEvent != null)
            {
                OnPurchaseCompleteEvent(obj.productId);
            }
        }
    }

    /// <summary>
    /// The failure event gives no product ID, so the queued Purchase whose ID equals
    /// _lastPurchasableItem is taken to be the failed one. Removing it lets the same type be
    /// requested again.
    /// </summary>
    private void HandleonPurchaseFailed(string message, int responceCode)
    {
        if (_billingServiceAvailable)
        {
            var purchase = _purchases.Find(x => GetIDFromPurchaseIDType(x.PurchaseID) == _lastPurchasableItem);
            if (purchase != null)
            {
                DebugLog("Purchase failed. ID " + purchase.PurchaseID);
                purchase.FailedPurchaseCallback();
                
                _purchases.Remove(purchase);
            }
        }
    }

    private void HandleonPurchaseCancelled()
    {
        if (_billingServiceAvailable)
        {
            var purchase = _purchases.Find(x => GetIDFromPurchaseIDType(x.PurchaseID) == _lastPurchasableItem);
            if (purchase != null)
            {
                DebugLog("Purchase canceled. ID " + purchase.PurchaseID);
                
                if (purchase.CanceledPurchaseCallback != null)
                {
                    purchase.CanceledPurchaseCallback();
                }
                _purchases.Remove(purchase);
            }
        }
    }

    /// <summary>
    /// Returns 1 if the last inventory query listed itemId as purchased, otherwise 0. The
    /// comparison is exact and case-sensitive.
    /// </summary>
    public int GetPurchaseCount(string itemId)
    {
        return _purchasedItemList.Contains(itemId) ? 1 : 0;
    }

    private void HandleonTransactionsRestored(IEnumerable<GooglePurchase> list, IEnumerable<GoogleSkuInfo> infos)
    {
        UnityEngine.Debug.Log(":: Success Updated restore ::");
        // Keeps only entries in the Purchased state and replaces the previous list rather than
        // merging into it.
        _purchasedItemList = list.Where(x => x.purchaseState == GooglePurchase.GooglePurchaseState.Purchased).Select(z => z.productId).ToList();
        if (OnRestoreEvent != null)
        {
            OnRestoreEvent(true);
        }
    }

    /// <summary>
    /// Leaves _purchasedItemList as it was and reports false to listeners.
    /// </summary>
    private void HandleonTransactionsRestoredFailed(string message)
    {
        UnityEngine.Debug.Log(":: Error Updated restore ::"); 
        UnityEngine.Debug.LogError(message);
        if (OnRestoreEvent != null)
        {
            OnRestoreEvent(false);
        }
    }

    /// <summary>
    /// The flag is set before RestorePurchases, which checks it. Subscribe reaches back to this
    /// helper through GameManager.Instance.PurchaseHelper.
    /// </summary>
    private void HandleonBillerReady()
    {
        DebugLog("Unibilling initialized successfully.");
        _billingServiceAvailable = true;
        _purchaseProvider.Subscribe();
        RestorePurchases();
    }

    /// <summary>
    /// Returns true once the store request is sent. Otherwise it calls GoogleIAB.init again, so
    /// that a later billing-supported event can set the flag, and returns false.
    /// </summary>
    protected bool TryInitiatePurchase(Purchase purchase)
    {
        UnityEngine.Debug.Log("TryInitiatePurchase  " + purchase.PurchaseID);
         if (_billingServiceAvailable)
        {
            UnityEngine.Debug.Log("_billingServiceAvailable  " + _billingServiceAvailable);
            GoogleIAB.purchaseProduct(GetIDFromPurchaseIDType(purchase.PurchaseID));
            return true;
        }
        UnityEngine.Debug.Log("_billingServiceAvailable  " + _billingServiceAvailable);
        if (!_billingServiceAvailable)
        {
            GoogleIAB.init(_publicAppKey);
        }
        return false;
    }

    /// <summary>
    /// Logged starts true in the constructor, and callers can clear it to silence these messages.
    /// </summary>
    private void DebugLog(string message)
    {
        if (Logged)
            UnityEngine.Debug.Log("[PurchaseHelper] " + message);
    }

    public bool IsPurchaseAvailable
    {
        get { return _billingServiceAvailable; }
    }
}
