// Stand-in for the MoPub ad service's plug-in: no network. The banner's ad unit and whether it shows
// are kept for a caller to read; an interstitial request loads at once, or fails for an empty ad unit.
using System;

public enum MoPubAdPosition
{
    BottomCenter
}

public static class MoPubManager
{
    public static event Action onInterstitialLoadedEvent;
    public static event Action onInterstitialFailedEvent;
    public static event Action onInterstitialShownEvent;
    public static event Action onInterstitialClickedEvent;
    public static event Action onInterstitialDismissedEvent;

    internal static void InterstitialRequested(string adUnitId)
    {
        (string.IsNullOrEmpty(adUnitId) ? onInterstitialFailedEvent : onInterstitialLoadedEvent)?.Invoke();
    }

    internal static void InterstitialShown()
    {
        onInterstitialShownEvent?.Invoke();
        onInterstitialDismissedEvent?.Invoke();
    }
}

public static class MoPub
{
    public static string bannerAdUnitId { get; private set; }

    public static MoPubAdPosition bannerPosition { get; private set; }

    public static bool isBannerShown { get; private set; }

    public static void createBanner(string adUnitId, MoPubAdPosition position)
    {
        bannerAdUnitId = adUnitId;
        bannerPosition = position;
    }

    public static void showBanner(bool shouldShow)
    {
        isBannerShown = shouldShow;
    }

    public static void requestInterstitialAd(string adUnitId, string keywords)
    {
        MoPubManager.InterstitialRequested(adUnitId);
    }

    public static void showInterstitialAd(string adUnitId)
    {
        MoPubManager.InterstitialShown();
    }
}
