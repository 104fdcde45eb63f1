// The start: plays Unity's part for each script once. It builds the objects a scene would hold, wires
// their serialized fields, activates them and taps them, then prints what the game shows.
using System;
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Runs the scenarios in order on shared static state (GameManager, PackConfigManager,
    /// Application, MoPub), so each later scenario sees what earlier ones left: ads turned off,
    /// sound toggled back on, all items collected, the last level loaded.
    /// </summary>
    public static void Main()
    {
        Screen.SetResolution(2048, 1536, true);
        // Fixed here so the output does not depend on this machine's network; the walkthrough
        // scenario later switches it to NotReachable to take the other branch.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        // Appended to in the order the events fire, so the printed text shows both events and
        // their order.
        string interstitial = "";
        MoPubController.OnInterstitialShownEvent += () => interstitial += "shown, ";
        MoPubController.OnInterstitialDismissedEvent += () => interstitial += "dismissed";
        MoPubController.ShowBanner();
        // Read before HideBanner, because isBannerShown is printed again after it.
        string banner = MoPub.bannerAdUnitId + " " + MoPub.bannerPosition + " shown " + MoPub.isBannerShown;
        MoPubController.HideBanner();
        MoPubController.ShowInterstitialAd();
        Console.WriteLine("Ads: banner {0}, after HideBanner shown {1}; interstitial {2}", banner, MoPub.isBannerShown, interstitial);

        UISprite strip = Make<UISprite>("AdBannerBG");
        AdPanelController adPanel = Make<AdPanelController>("AdPanel");
        // Wired while both objects are still inactive, as a scene holds them, so the panel script
        // already has its strip when Activate wakes it.
        adPanel.adBanerBG = strip;
        UISizeWithAdController scaled = Make<UISizeWithAdController>("GamePanel");
        Activate(strip, adPanel, scaled);
        // Both readings are taken with ads on, before the flag is cleared.
        string stripOn = Strip(strip), scaledOn = Scaled(scaled);
        // The flag starts true, so this change raises GameManager.OnAdChanged; setting false a
        // second time would raise nothing.
        GameManager.Instance.bIsAdsEnabled = false;
        Console.WriteLine("Ad strip: ads on {0}; ads off {1}", stripOn, Strip(strip));
        Console.WriteLine("Ad scaling: ads on {0}; ads off {1}", scaledOn, Scaled(scaled));

        OptionsMenuController options = Make<OptionsMenuController>("OptionsMenu");
        OptionsMenuMusicLabelController music = Make<OptionsMenuMusicLabelController>("MusicLabel");
        OptionsMenuSoundLabelController sound = Make<OptionsMenuSoundLabelController>("SoundLabel");
        // The captions are read back with GetComponent, so each label sits on its controller's own
        // object.
        music.gameObject.AddComponent<UILabel>();
        sound.gameObject.AddComponent<UILabel>();
        music.SetField("optMenuController", options);
        sound.SetField("optMenuController", options);
        Activate(options, music, sound);
        // Read after Activate and before the taps, giving the starting captions.
        string musicBefore = music.GetComponent<UILabel>().text, soundBefore = sound.GetComponent<UILabel>().text;
        options.OnMusicClick();
        options.OnSoundClick();
        Console.WriteLine("Music caption: {0} -> {1}", musicBefore, music.GetComponent<UILabel>().text);
        Console.WriteLine("Sound caption: {0} -> {1}", soundBefore, sound.GetComponent<UILabel>().text);
        // Sound back on, so the later taps are heard.
        options.OnSoundClick();

        UILabel progress = Make<UILabel>("Progress");
        DownloadStatusUIController download = Make<DownloadStatusUIController>("DownloadStatus");
        // SetUIState sets the active state of all three objects on every call, so each must be
        // wired even though only one is ever shown.
        foreach (string field in new[] { "downloadObject", "pauseObject", "retryObject" })
            download.SetField(field, new GameObject(field));
        // SetDownloadingValueStatus writes value + "%" into this label, so 42 would show as "42%".
        download.SetField("progressLabel", progress);
        PackUIController tile = Make<PackUIController>("Pack1Tile");
        tile.gameObject.AddComponent<UIButton>();
        foreach (string field in new[] { "frame", "frame_title", "sign", "packImage", "texture" })
            tile.SetField(field, Make<UISprite>(field));
        tile.caption = Make<UILabel>("Caption");
        tile.SetField("downloadController", download);
        tile.purchaseType = PurchaseIDType.Pack1;
        Activate(download, tile);
        // Taken before SetPackState changes the tile.
        string locked = string.Format("{0} \"{1}\" on {2}", tile.GetPackState(), tile.caption.text, tile.GetComponent<UIButton>().normalSprite);
        tile.SetPackState(UIPackState.pack_Downloading);
        tile.SetDownloadingProgress(42);
        Console.WriteLine("Bonus pack tile: {0}; downloading: caption shown {1}, progress {2}", locked, tile.caption.enabled, progress.text);

        ScrollItemUIController item = Make<ScrollItemUIController>("LevelItem");
        item.gameObject.AddComponent<UIButton>();
        UILabel itemCaption = Wire(item);
        Activate(item);
        item.SetItemCaption("Level 1");
        item.SetItemState(UIScrollItemState.item_Complete);
        // Saved before the item is locked, since the same button is read again afterwards.
        string complete = item.GetComponent<UIButton>().normalSprite;
        item.SetItemState(UIScrollItemState.item_Lock);
        Console.WriteLine("Level item: \"{0}\" complete on {1}, locked on {2}", itemCaption.text, complete, item.GetComponent<UIButton>().normalSprite);

        AlertUIController alertPrefab = Make<AlertUIController>("Alert");
        alertPrefab.gameObject.AddComponent<UILabel>();
        alertPrefab.gameObject.AddComponent<AlertProbe>();
        // Load checks these prefabs before looking for files, and Add takes the prefab out of the
        // scene list, so a level load leaves it and later taps can still load it.
        Resources.Add(GameConstants.AlertPrefabName, alertPrefab.gameObject);
        // CollectedItemsCount starts at 0 against a MaxItemsCount of 10, so IsItemCollected is
        // false for this tap.
        string notCollected = SecretRoomTap();
        // As if the player had found every item.
        GameManager.Instance.CollectedItemsCount = GameManager.Instance.MaxItemsCount;
        string collected = SecretRoomTap();
        // Equals(null) turns true once an object is destroyed, the same check GameManager.Instance
        // makes, so the last value shows whether the level load removed the alert.
        Console.WriteLine("Secret room button: items missing -> level {0}; all collected -> alert \"{1}\", level {2}, alert gone {3}",
            notCollected, AlertProbe.last.GetComponent<UILabel>().text, collected, AlertProbe.last.Equals(null));

        UIPackItemController packItem = Make<UIPackItemController>("PackItem");
        foreach (string field in new[] { "ribbonSprite", "ribbonCloseCrossSprite", "circleMaskSprite", "gameImageSprite" })
            packItem.SetField(field, Make<UISprite>(field));
        packItem.packNameLabel = Make<UILabel>("PackName");
        Activate(packItem);
        // PackConfigManager opens only pack 0 at the start, so pack 1 is closed here and pack 0
        // open below.
        packItem.PackIndex = 1;
        // NGUI reports a tap by sending OnClick to the object; SendMessage does the same here.
        packItem.gameObject.SendMessage("OnClick");
        // The level name is still the one left by the secret room taps unless this tap loads
        // another.
        string closed = string.Format("{0}, tap stays on {1}", packItem.ribbonSprite.spriteName, Application.loadedLevelName);
        packItem.PackIndex = 0;
        packItem.SetItemState(true, false);
        packItem.gameObject.SendMessage("OnClick");
        Console.WriteLine("Pack list item: pack 1 {0}; pack 0 open, tap -> pack {1}, level {2}", closed, PackConfigManager.Instance.ActualPackIndex, Application.loadedLevelName);

        GameMenuController menus = Make<GameMenuController>("GameMenu");
        GameObject watchVideoMenu = new GameObject("WatchVideoMenu");
        // MakeTransition activates the menu whose name matches and deactivates the rest, so
        // watchVideoMenu is kept to read activeSelf.
        menus.SetField("menus", new[] { new GameObject("WalkthroughsMenu"), watchVideoMenu });
        AlertUIController alert = Make<AlertUIController>("Alert");
        alert.gameObject.AddComponent<UILabel>();
        WalkthroughsUIController walkthrough = Make<WalkthroughsUIController>("WalkthroughItem");
        walkthrough.gameObject.AddComponent<UIButton>();
        Wire(walkthrough);
        WalkthroughsUIClickController click = walkthrough.gameObject.AddComponent<WalkthroughsUIClickController>();
        click.SetField("alert", alert);
        click.CurrentLevelIndex = 2;
        // Activating the menu controller runs its Awake, which makes it GameManager's
        // GameMenuController; during the secret room taps none was registered.
        Activate(menus, walkthrough);
        walkthrough.SetItemState(UIScrollItemState.item_Open);
        walkthrough.gameObject.SendMessage("OnClick");
        string online = string.Format("WatchVideoMenu shown {0}, video {1}", watchVideoMenu.activeSelf, GameManager.Instance.CurrentVideoIndex);
        // IsInternetAvailable runs its second callback only for NotReachable, so this tap takes
        // the offline branch.
        Application.internetReachability = NetworkReachability.NotReachable;
        walkthrough.gameObject.SendMessage("OnClick");
        Console.WriteLine("Walkthrough item: online -> {0}; offline -> alert \"{1}\"", online, alert.GetComponent<UILabel>().text);

        ParticleController sparks = Make<ParticleController>("Sparks");
        sparks.gameObject.AddComponent<ParticleSystem>();
        sparks.gameObject.AddComponent<Renderer>();
        sparks.SetField("currentLayer", ParticleController.LayerPosition.popUpLayer);
        Activate(sparks);
        int layer = sparks.GetComponent<Renderer>().sortingOrder;
        // Disabling the object shows whether the particle script removes it.
        sparks.gameObject.SetActive(false);
        Console.WriteLine("Particle layering: sortingOrder {0}; disabled -> destroyed {1}", layer, sparks.gameObject.Equals(null));

        PurchaseHelper purchases = GameManager.Instance.PurchaseHelper;
        string answer = "none";
        // Nothing here calls GoogleIAB.markBought, so the billing stub answers any purchaseProduct
        // with purchaseFailedEvent and code 3; answer stays "none" if no callback runs.
        purchases.MakePurchase(PurchaseIDType.Pack1, () => answer = "success", () => answer = "failed");
        Console.WriteLine("In-app purchases: billing ready {0}; Pack1 on unpaid billing -> {1}, pack 1 open {2}",
            purchases.IsPurchaseAvailable, answer, PackConfigManager.Instance.GetPackByIndex(1).IsPackOpen);
    }

    /// <summary>
    /// An inactive object with one component, as a scene holds it before it is activated.
    /// </summary>
    static T Make<T>(string name) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        // Deactivated before AddComponent, so the component's Awake waits until Activate, after
        // its fields are wired.
        gameObject.SetActive(false);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Activates in argument order, so the components wake in that order.
    /// </summary>
    static void Activate(params Component[] components)
    {
        foreach (Component component in components)
            component.gameObject.SetActive(true);
    }

    /// <summary>
    /// Wires a level item's widgets; gives its caption.
    /// </summary>
    static UILabel Wire(ScrollItemUIController item)
    {
        // The four sprites and the caption are all wired before the item is activated.
        foreach (string field in new[] { "frame", "caption_frame", "levelImage", "sign" })
            item.SetField(field, Make<UISprite>(field));
        UILabel caption = Make<UILabel>("Caption");
        item.SetField("caption", caption);
        return caption;
    }

    /// <summary>
    /// Taps a fresh secret room button in a scene without a menu controller; gives the level loaded.
    /// </summary>
    static string SecretRoomTap()
    {
        // A fresh button each time, since a level load from the previous tap destroys every object
        // not kept with DontDestroyOnLoad.
        SecretRoomUIClickController button = Make<SecretRoomUIClickController>("SecretRoomButton");
        Activate(button);
        button.gameObject.SendMessage("OnClick");
        return Application.loadedLevelName;
    }

    /// <summary>
    /// Enabled state and the two anchor offsets, as the ad panel controller left them.
    /// </summary>
    static string Strip(UISprite strip)
    {
        return string.Format("enabled {0}, anchors {1}/{2}", strip.enabled, strip.topAnchor.absolute, strip.bottomAnchor.absolute);
    }

    static string Scaled(Component panel)
    {
        return string.Format("scale {0}, position {1}", panel.transform.localScale, panel.transform.localPosition);
    }
}

/// <summary>
/// Rides on the alert prefab to show the host the last alert made.
/// </summary>
public class AlertProbe : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each Awake; after a level load it can point at a destroyed object, hence the
    /// Equals(null) check.
    /// </summary>
    public static AlertProbe last;

    private void Awake()
    {
        last = this;
    }
}
