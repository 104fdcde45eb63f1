/*
 * Enumerations shared by the UI controllers and the purchase code: product IDs, pack tile and list
 * item states, alert states and menu transitions.
 */
namespace EscapeEngine
{
    public enum PurchaseIDType
    {
        /// <summary>
        /// Default is the zero value, so a PurchaseIDType field that is never set reads as Default.
        /// </summary>
        Default,
        Pack1,
        Pack2,
        Pack3,
        AllPacks,
        RemoveAds,
        BuyItem
    }

    public enum UIPackState
    {
        pack_Lock,
        pack_Purchased,
        pack_Downloading,
        pack_PauseDownloading,
        pack_FailDownloading
    }

    public enum UIScrollItemState
    {
        item_Close,
        item_Open,
        item_Complete,
        item_Lock,
        item_Hidden
    }

    /// <summary>
    /// Item types set on UIItemType in the Inspector; no script reads a member yet.
    /// </summary>
    public enum UIItemTypes
    {
    }

    public enum UIMiniMenuState
    {
        /// <summary>
        /// AlertUIController shows the alert_loading text only for state_Loading; any other value
        /// gets the internet error text.
        /// </summary>
        state_Loading,
        state_InternetError
    }

    public enum TransitionMenuType
    {
        transition_SecretRoom,
        transition_Bonus,
        transition_WatchVideo
    }
}
