/*
 * Turns completed purchases into game state. Subscribe attaches to the helper's
 * OnPurchaseCompleteEvent. Each product ID raised there is mapped back to a PurchaseIDType and
 * applied by unlocking packs, turning ads off or setting collected items to the maximum.
 */
using EscapeEngine;
using Purchases;

public class PurchaseProvider
{
    public PurchaseProvider()
    {
    }

    public void Subscribe()
    {
        // Removing before adding keeps a single subscription, since HandleonBillerReady calls
        // Subscribe each time billing is reported ready.
        GameManager.Instance.PurchaseHelper.OnPurchaseCompleteEvent -= HandleOnPurchaseCompleteEvent;
        GameManager.Instance.PurchaseHelper.OnPurchaseCompleteEvent += HandleOnPurchaseCompleteEvent;
    }

    public void Unscribe()
    {
        GameManager.Instance.PurchaseHelper.OnPurchaseCompleteEvent -= HandleOnPurchaseCompleteEvent;
    }

    private void HandleOnPurchaseCompleteEvent(string purchaseID)
    {
        // Unknown IDs map to Default and change nothing. AllPacks unlocks packs 1 to 3 and also
        // disables ads.
        PurchaseIDType purchase = GameManager.Instance.PurchaseHelper.GetPurchaseIDTypeFromID(purchaseID);
        switch (purchase)
        {
            case PurchaseIDType.Pack1:
                PackConfigManager.Instance.UnlockPack(1);
                break;

            case PurchaseIDType.Pack2:
                PackConfigManager.Instance.UnlockPack(2);
                break;

            case PurchaseIDType.Pack3:
                PackConfigManager.Instance.UnlockPack(3);
                break;

            case PurchaseIDType.AllPacks:
                PackConfigManager.Instance.UnlockPack(1);
                PackConfigManager.Instance.UnlockPack(2);
                PackConfigManager.Instance.UnlockPack(3);
                GameManager.Instance.bIsAdsEnabled = false;
                break;

            case PurchaseIDType.RemoveAds:
                GameManager.Instance.bIsAdsEnabled = false;
                break;

            case PurchaseIDType.BuyItem:
                GameManager.Instance.CollectedItemsCount = GameManager.Instance.MaxItemsCount;
                break;
            default:
                break;
        }
    }
}
