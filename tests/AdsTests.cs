using System;
using System.Reflection;
using EscapeEngine;
using SettingsSystem;
using UnityEngine;
using Xunit;

public class AdsTests : HostTest
{
    static int AdChangedHandlers()
    {
        Action handlers = (Action)typeof(GameManager).GetField("OnAdChanged", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameManager.Instance);
        return handlers == null ? 0 : handlers.GetInvocationList().Length;
    }

    static AdPanelController MakeAdPanel(UISprite strip)
    {
        AdPanelController panel = Make<AdPanelController>("AdPanel");
        panel.adBanerBG = strip;
        Activate(panel);
        return panel;
    }

    [Fact]
    public void AdStripFollowsAdsFlag()
    {
        UISprite strip = Make<UISprite>("AdBannerBG");
        MakeAdPanel(strip);

        Assert.True(strip.enabled);
        Assert.Equal(98, strip.topAnchor.absolute);
        Assert.Equal(-3, strip.bottomAnchor.absolute);
        Assert.Equal(101, strip.height);

        GameManager.Instance.bIsAdsEnabled = false;

        Assert.False(strip.enabled);
        Assert.Equal(-1, strip.topAnchor.absolute);
        Assert.Equal(-3, strip.bottomAnchor.absolute);
        // The anchors were updated while the strip was still enabled.
        Assert.Equal(2, strip.height);
    }

    [Fact]
    public void AdStripSubscribesOnceAndLeavesOnDestroy()
    {
        AdPanelController panel = MakeAdPanel(Make<UISprite>("AdBannerBG"));
        Assert.Equal(1, AdChangedHandlers());

        UnityEngine.Object.Destroy(panel.gameObject);
        Assert.Equal(0, AdChangedHandlers());
    }

    [Fact]
    public void PanelMakesRoomForAdsAndGivesItBack()
    {
        UISizeWithAdController panel = Make<UISizeWithAdController>("GamePanel");
        panel.transform.localPosition = new Vector3(5f, 10f, 0f);
        Activate(panel);

        Assert.Equal(1.08f, panel.transform.localScale.x, 3);
        Assert.Equal(70f, panel.transform.localPosition.y, 3);

        GameManager.Instance.bIsAdsEnabled = false;

        Assert.Equal(1f, panel.transform.localScale.y, 3);
        Assert.Equal(10f, panel.transform.localPosition.y, 3);
        Assert.Equal(5f, panel.transform.localPosition.x, 3);
    }

    [Fact]
    public void PanelScalingDoesNotCompoundAndKeepsFactorOneOutsideBands()
    {
        UISizeWithAdController panel = Make<UISizeWithAdController>("GamePanel");
        Activate(panel);
        panel.gameObject.SetActive(false);
        panel.gameObject.SetActive(true);

        Assert.Equal(1.08f, panel.transform.localScale.z, 3);
        Assert.Equal(60f, panel.transform.localPosition.y, 3);

        Screen.SetResolution(1000, 1000, true);
        UISizeWithAdController square = Make<UISizeWithAdController>("SquarePanel");
        Activate(square);

        Assert.Equal(0.9f, square.transform.localScale.x, 3);
        Assert.Equal(50f, square.transform.localPosition.y, 3);
    }

    [Fact]
    public void MoPubShowsBannerAndLoadedInterstitial()
    {
        AdsSettings settings = (AdsSettings)ApplicationSettings.Get(typeof(AdsSettings));
        string events = "";
        Action shown = () => events += "shown ", dismissed = () => events += "dismissed";
        MoPubController.OnInterstitialShownEvent += shown;
        MoPubController.OnInterstitialDismissedEvent += dismissed;

        MoPubController.ShowBanner();
        Assert.Equal(settings.MoPubAdKey, MoPub.bannerAdUnitId);
        Assert.Equal(MoPubAdPosition.BottomCenter, MoPub.bannerPosition);
        Assert.True(MoPub.isBannerShown);

        MoPubController.HideBanner();
        Assert.False(MoPub.isBannerShown);

        MoPubController.LazyInit();
        MoPubController.LazyInit();
        MoPubController.ShowInterstitialAd();
        MoPubController.OnInterstitialShownEvent -= shown;
        MoPubController.OnInterstitialDismissedEvent -= dismissed;

        // Once each, though LazyInit ran again.
        Assert.Equal("shown dismissed", events);
    }

    [Fact]
    public void MoPubReportsFailedLoadAndDoesNothingWithAdsOff()
    {
        AdsSettings settings = (AdsSettings)ApplicationSettings.Get(typeof(AdsSettings));
        string key = settings.MoPubIntersticialKey;
        int failed = 0, shown = 0;
        Action onFailed = () => failed++, onShown = () => shown++;
        MoPubController.OnInterstitialFailedEvent += onFailed;
        MoPubController.OnInterstitialShownEvent += onShown;
        try
        {
            settings.MoPubIntersticialKey = "";
            MoPubController.ShowInterstitialAd();
            Assert.Equal(1, failed);

            settings.MoPubIntersticialKey = key;
            MoPubController.HideBanner();
            GameManager.Instance.bIsAdsEnabled = false;
            MoPubController.ShowBanner();
            MoPubController.ShowInterstitialAd();
            Assert.False(MoPub.isBannerShown);
            Assert.Equal(0, shown);
        }
        finally
        {
            settings.MoPubIntersticialKey = key;
            MoPubController.OnInterstitialFailedEvent -= onFailed;
            MoPubController.OnInterstitialShownEvent -= onShown;
        }
    }
}
