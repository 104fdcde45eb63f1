/*
 * Wraps the MoPub plugin for banners and interstitials, and showing either one is gated by
 * GameManager's ads flag. LazyInit subscribes once to the plugin's interstitial events, and each
 * public entry point calls it first. ShowInterstitialAd requests an interstitial, and the load
 * callback shows it using the same settings key. The failed, shown, clicked and dismissed
 * callbacks log and then raise this class's own events.
 */
using System;
using UnityEngine;
using EscapeEngine;

public static class MoPubController
{

    public static event Action OnInterstitialFailedEvent;
    public static event Action OnInterstitialShownEvent;
    public static event Action OnInterstitialClickedEvent;
    public static event Action OnInterstitialDismissedEvent;

    private static bool bInitialized;

    private static string _interstitialAdUnit = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";

    public static void LazyInit()
    {
        if (bInitialized)
            return;

        // The flag is set before subscribing, so each plugin event gets one handler however many
        // times LazyInit is called.
        bInitialized = true;

        // Listen to all impression-related events.
        MoPubManager.onInterstitialLoadedEvent += OnInterstitialDidLoadAd;
        MoPubManager.onInterstitialFailedEvent += OnInterstitialFailed;
        MoPubManager.onInterstitialShownEvent += OnInterstitialShown;
        MoPubManager.onInterstitialClickedEvent += OnInterstitialClicked;
        MoPubManager.onInterstitialDismissedEvent += OnInterstitialDismissed;

    }

    private static void OnInterstitialDidLoadAd()
    {
        Debug.Log("OnInterstitialDidLoadAd");

        string key = ((AdsSettings)SettingsSystem.ApplicationSettings.Get(typeof(AdsSettings))).MoPubIntersticialKey;
        Debug.Log("MoPubIntersticialKey " + key);

        // Showing happens here because the request made in ShowInterstitialAd only starts loading
        // the ad.
        MoPub.showInterstitialAd(key);
    }

    private static void OnInterstitialFailed()
    {
        Debug.Log("OnInterstitialFailed");

        // The null check skips raising the event when nothing has subscribed.
        if (OnInterstitialFailedEvent != null)
            OnInterstitialFailedEvent();
    }

    private static void OnInterstitialShown()
    {
        Debug.Log("OnInterstitialShown");

        if (OnInterstitialShownEvent != null)
            OnInterstitialShownEvent();
    }

    private static void OnInterstitialClicked()
    {
        Debug.Log("OnInterstitialClicked");

        if (OnInterstitialClickedEvent != null)
            OnInterstitialClickedEvent();
    }

    private static void OnInterstitialDismissed()
    {
        Debug.Log("OnInterstitialDismissed");

        if (OnInterstitialDismissedEvent != null)
            OnInterstitialDismissedEvent();
    }

    public static void ShowBanner()
    {
        if (!GameManager.Instance.bIsAdsEnabled)
            return;

        LazyInit();
        // Creates the banner at the bottom center on each call, using the banner key from
        // AdsSettings.
        MoPub.createBanner(((AdsSettings)SettingsSystem.ApplicationSettings.Get(typeof(AdsSettings))).MoPubAdKey, MoPubAdPosition.BottomCenter);
        MoPub.showBanner(true);
    }

    public static void HideBanner()
    {
        // Not gated by the ads flag, so a banner can still be hidden after ads are turned off.
        LazyInit();
        MoPub.showBanner(false);
    }

    public static void ShowInterstitialAd()
    {
        if (!GameManager.Instance.bIsAdsEnabled)
            return;

        LazyInit();

        Debug.Log("ShowInterstitialAd");

        string key = ((AdsSettings)SettingsSystem.ApplicationSettings.Get(typeof(AdsSettings))).MoPubIntersticialKey;
        Debug.Log("MoPubIntersticialKey " + key);

        MoPub.requestInterstitialAd(key, string.Empty);
    }
}
