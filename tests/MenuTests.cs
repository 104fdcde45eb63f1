using System;
using System.IO;
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
    /// <summary>
    /// Rides on the alert prefab to keep hold of the last alert made from it.
    /// </summary>
    public class AlertProbe : MonoBehaviour
    {
        public static AlertProbe last;

        private void Awake()
        {
            last = this;
        }
    }

    /// <summary>
    /// Runs the action and gives what it wrote to the console, where the stand-in plays sounds.
    /// </summary>
    static string ConsoleOutput(Action action)
    {
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// A caption shows its text at start and after each flip of its button; a destroyed one is left
    /// alone.
    /// </summary>
    static void CaptionFollowsButton<T>(Action<OptionsMenuController> flip, Func<AudioManager, bool> muted, string on, string off) where T : MonoBehaviour, new()
    {
        OptionsMenuController options = Make<OptionsMenuController>("Options");
        T caption = Make<T>("Caption");
        UILabel label = caption.gameObject.AddComponent<UILabel>();
        caption.SetField("optMenuController", options);
        Activate(options, caption);
        Assert.Equal(on, label.text);

        flip(options);
        Assert.True(muted(GameManager.Instance.AudioManager));
        Assert.Equal(off, label.text);

        UnityEngine.Object.Destroy(label.gameObject);
        flip(options);
        Assert.Equal(off, label.text);
    }

    [Fact]
    public void MusicCaptionFollowsTheMusicButton()
    {
        CaptionFollowsButton<OptionsMenuMusicLabelController>(options => options.OnMusicClick(), audio => audio.MuteMusic, "Music: on", "Music: off");
        Assert.False(GameManager.Instance.AudioManager.MuteSFX);
    }

    [Fact]
    public void SoundCaptionFollowsTheSoundButton()
    {
        CaptionFollowsButton<OptionsMenuSoundLabelController>(options => options.OnSoundClick(), audio => audio.MuteSFX, "Sound effects: on", "Sound effects: off");
        Assert.False(GameManager.Instance.AudioManager.MuteMusic);
    }

    [Fact]
    public void SecretRoomOpensWithEveryItemCollected()
    {
        AlertUIController prefab = Make<AlertUIController>("Alert");
        prefab.gameObject.AddComponent<UILabel>();
        prefab.gameObject.AddComponent<AlertProbe>();
        Resources.Add(GameConstants.AlertPrefabName, prefab.gameObject);
        GameManager.Instance.CollectedItemsCount = GameManager.Instance.MaxItemsCount;
        SecretRoomUIClickController button = Make<SecretRoomUIClickController>("SecretRoom");
        Activate(button);

        string sounds = ConsoleOutput(() => button.gameObject.SendMessage("OnClick"));

        Assert.Equal("(sound) Tap the screen", sounds.Trim());
        Assert.Equal("BonusMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_SecretRoom]);
        Assert.Equal("Loading...", AlertProbe.last.GetComponent<UILabel>().text);
        Assert.True(GameManager.Instance.IsSecretRoom);
        Assert.Equal("SecretRoom", Application.loadedLevelName);
        Assert.True(AlertProbe.last.Equals(null));
        Assert.False(prefab.gameObject.Equals(null));
    }

    [Fact]
    public void SecretRoomShowsCollectionStatusWhileItemsAreMissing()
    {
        GameObject[] menus = MakeMenus("BonusMenu", "ItemCollectionStatus");
        SecretRoomUIClickController button = Make<SecretRoomUIClickController>("SecretRoom");
        Activate(button);
        GameManager.Instance.AudioManager.MuteSFX = true;

        string sounds = ConsoleOutput(() => button.gameObject.SendMessage("OnClick"));

        Assert.Equal("", sounds);
        Assert.False(menus[0].activeSelf);
        Assert.True(menus[1].activeSelf);
        Assert.Equal("Test", Application.loadedLevelName);

        Application.LoadLevel("BonusMenu");
        button = Make<SecretRoomUIClickController>("SecretRoom");
        Activate(button);
        button.gameObject.SendMessage("OnClick");

        Assert.Null(GameManager.Instance.GameMenuController);
        Assert.False(GameManager.Instance.IsSecretRoom);
        Assert.Equal("ItemCollectionStatus", Application.loadedLevelName);
    }

    [Fact]
    public void PackItemShowsItsStateAndOpensOnlyOpenPacks()
    {
        UIPackItemController item = Make<UIPackItemController>("PackItem");
        item.ribbonSprite = Make<UISprite>("Ribbon");
        item.ribbonCloseCrossSprite = Make<UISprite>("Cross");
        item.circleMaskSprite = Make<UISprite>("Mask");
        Activate(item);
        Assert.Equal("ribbon_close", item.ribbonSprite.spriteName);
        Assert.True(item.ribbonCloseCrossSprite.enabled);
        Assert.Equal("circle_mask_open", item.circleMaskSprite.spriteName);
        Assert.Equal(0.1f, item.circleMaskSprite.alpha);

        item.PackIndex = 2;
        item.gameObject.SendMessage("OnClick");
        Assert.Equal("Test", Application.loadedLevelName);

        PackConfigManager.Instance.UnlockPack(2);
        item.SetItemState(true, true);
        Assert.Equal("ribbon_open", item.ribbonSprite.spriteName);
        Assert.False(item.ribbonCloseCrossSprite.enabled);
        Assert.Equal("circle_mask_complete", item.circleMaskSprite.spriteName);
        Assert.Equal(1f, item.circleMaskSprite.alpha);
        item.SetItemState(true, false);
        Assert.Equal("circle_mask_open", item.circleMaskSprite.spriteName);
        Assert.Equal(0.4f, item.circleMaskSprite.alpha);

        item.gameObject.SendMessage("OnClick");
        Assert.Equal(2, PackConfigManager.Instance.ActualPackIndex);
        Assert.Equal("SelectLevelMenu", Application.loadedLevelName);
    }

    /// <summary>
    /// A walkthrough item in the given state, tapped; gives the alert it reports to.
    /// </summary>
    static AlertUIController TapWalkthrough(UIScrollItemState state, bool withAlert = true)
    {
        AlertUIController alert = Make<AlertUIController>("Alert");
        alert.gameObject.AddComponent<UILabel>();
        WalkthroughsUIController item = Make<WalkthroughsUIController>("Walkthrough");
        foreach (string field in new[] { "frame", "caption_frame", "sign" })
            item.SetField(field, Make<UISprite>(field));
        item.SetField("caption", Make<UILabel>("Caption"));
        item.gameObject.AddComponent<UIButton>();
        WalkthroughsUIClickController click = item.gameObject.AddComponent<WalkthroughsUIClickController>();
        click.SetField("alert", withAlert ? alert : null);
        click.CurrentLevelIndex = 4;
        Activate(item);
        item.SetItemState(state);
        item.gameObject.SendMessage("OnClick");
        return alert;
    }

    [Fact]
    public void WalkthroughItemOpensTheVideoOnlineAndWarnsOffline()
    {
        GameObject[] menus = MakeMenus("WalkthroughsMenu", "WatchVideoMenu");
        TapWalkthrough(UIScrollItemState.item_Complete);

        Assert.Equal(4, GameManager.Instance.CurrentVideoIndex);
        Assert.Equal("WalkthroughsMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_WatchVideo]);
        Assert.True(menus[1].activeSelf);

        Application.internetReachability = NetworkReachability.NotReachable;
        menus[1].SetActive(false);
        AlertUIController alert = TapWalkthrough(UIScrollItemState.item_Open);

        Assert.False(menus[1].activeSelf);
        Assert.True(alert.gameObject.activeSelf);
        Assert.Equal("No internet connection. Please try again later.", alert.GetComponent<UILabel>().text);
        Assert.False(TapWalkthrough(UIScrollItemState.item_Open, false).gameObject.activeSelf);
    }

    [Fact]
    public void WalkthroughItemWithMenuControllerMakesTransitions()
    {
        GameObject[] menus = MakeMenus("ItemCollectionStatus", "BonusMenu", "WatchVideoMenu");

        TapWalkthrough(UIScrollItemState.item_Hidden);
        Assert.Equal("GameplayOptionsMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_SecretRoom]);
        Assert.True(menus[0].activeSelf);

        TapWalkthrough(UIScrollItemState.item_Lock);
        Assert.Equal("GameplayOptionsMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus]);
        Assert.True(menus[1].activeSelf);

        TapWalkthrough(UIScrollItemState.item_Close);
        Assert.True(menus[1].activeSelf);
        Assert.Equal(0, GameManager.Instance.CurrentVideoIndex);
        Assert.Equal("Test", Application.loadedLevelName);
    }

    [Fact]
    public void WalkthroughItemWithoutMenuControllerLoadsLevels()
    {
        TapWalkthrough(UIScrollItemState.item_Hidden);
        Assert.Equal("StartMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_SecretRoom]);
        Assert.Equal("ItemCollectionStatus", Application.loadedLevelName);

        TapWalkthrough(UIScrollItemState.item_Lock);
        Assert.Equal("StartMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus]);
        Assert.Equal("BonusMenu", Application.loadedLevelName);

        TapWalkthrough(UIScrollItemState.item_Open);
        Assert.Equal("WalkthroughsMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_WatchVideo]);
        Assert.Equal("WatchVideoMenu", Application.loadedLevelName);
    }
}
