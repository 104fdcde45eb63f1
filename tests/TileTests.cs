/*
 * Tests how pack tiles, level items and particle controllers react to their state inside the test
 * host. Each test makes components with Make, fills their private fields through SetField, then
 * calls Activate before checking sprites, labels and status objects. The labels, sprites and
 * status objects built in the constructor are shared by every controller a test makes, so a second
 * tile overwrites what the first one showed. Unlocking a pack on PackConfigManager.Instance before
 * a tile is made decides which state that tile starts in.
 */
using EscapeEngine;
using EscapeEngine.UILogic;
using UnityEngine;
using Xunit;

public class TileTests : HostTest
{
    /// <summary>
    /// These widgets are shared by all controllers made in one test, so assertions on them see
    /// whatever the most recently activated controller wrote.
    /// </summary>
    UILabel caption, progress;
    UISprite frame, sign;
    /// <summary>
    /// The order is download, pause, retry, and the Theory's shown index relies on it.
    /// </summary>
    GameObject[] statusObjects;

    /// <summary>
    /// Made here, after the base constructor has emptied the scene.
    /// </summary>
    public TileTests()
    {
        caption = Make<UILabel>("Caption");
        progress = Make<UILabel>("Progress");
        frame = Make<UISprite>("Frame");
        sign = Make<UISprite>("Sign");
        statusObjects = new[] { new GameObject("Download"), new GameObject("Pause"), new GameObject("Retry") };
    }

    /// <summary>
    /// Wires the download status controller to the shared status objects and progress label, then
    /// wires the tile to the shared frame, sign and caption. Only the title sprite is new on each
    /// call. The added UIButton is there so the tests can read its normalSprite.
    /// </summary>
    PackUIController MakeTile(PurchaseIDType purchaseType)
    {
        DownloadStatusUIController download = Make<DownloadStatusUIController>("DownloadStatus");
        download.SetField("downloadObject", statusObjects[0]);
        download.SetField("pauseObject", statusObjects[1]);
        download.SetField("retryObject", statusObjects[2]);
        download.SetField("progressLabel", progress);
        PackUIController tile = Make<PackUIController>("Tile");
        tile.gameObject.AddComponent<UIButton>();
        tile.SetField("frame", frame);
        tile.SetField("frame_title", Make<UISprite>("Title"));
        tile.SetField("sign", sign);
        tile.SetField("downloadController", download);
        tile.caption = caption;
        tile.purchaseType = purchaseType;
        // Every field is set before this call, so the assertions that follow see how both
        // controllers acted on the wired values.
        Activate(download, tile);
        return tile;
    }

    [Fact]
    public void BonusPackTileShowsLockedOrPurchased()
    {
        // Pack3 was never unlocked, so the tile is expected to be locked, show its bonus caption
        // and base frame, and hide the sign.
        PackUIController tile = MakeTile(PurchaseIDType.Pack3);
        Assert.Equal(UIPackState.pack_Lock, tile.GetPackState());
        Assert.Equal("Bonus pack 3", caption.text);
        Assert.Equal("frame_base", frame.spriteName);
        Assert.Equal("frame_base", tile.GetComponent<UIButton>().normalSprite);
        Assert.False(sign.enabled);

        // Unlocking pack 2 first makes the next tile start purchased; it reuses the caption and
        // frame, overwriting the locked tile's values.
        PackConfigManager.Instance.UnlockPack(2);
        tile = MakeTile(PurchaseIDType.Pack2);
        Assert.Equal(UIPackState.pack_Purchased, tile.GetPackState());
        Assert.Equal("Purchased", caption.text);
        Assert.Equal("frame_done", frame.spriteName);
        Assert.True(sign.enabled);
        Assert.True(caption.enabled);
    }

    [Fact]
    public void TileOfAnotherPurchaseTypeSetsNoStateAtStart()
    {
        // AllPacks is not an individual pack, and the shared widgets stay at their null defaults.
        PackUIController tile = MakeTile(PurchaseIDType.AllPacks);
        Assert.Null(caption.text);
        Assert.Null(frame.spriteName);
        Assert.Null(tile.GetComponent<UIButton>().normalSprite);
    }

    [Theory]
    [InlineData(UIPackState.pack_Downloading, 0)]
    [InlineData(UIPackState.pack_PauseDownloading, 1)]
    [InlineData(UIPackState.pack_FailDownloading, 2)]
    public void DownloadStatesHideCaptionAndShowTheirStatus(UIPackState state, int shown)
    {
        // Pack1 is unlocked so the tile starts purchased; the download states are then expected to
        // keep its frame_done sprite.
        PackConfigManager.Instance.UnlockPack(1);
        PackUIController tile = MakeTile(PurchaseIDType.Pack1);
        tile.SetPackState(state);
        // The shared progress label should read 42 followed by a percent sign.
        tile.SetDownloadingProgress(42);

        Assert.Equal(state, tile.GetPackState());
        Assert.False(caption.enabled);
        Assert.False(sign.enabled);
        Assert.Equal("frame_done", frame.spriteName);
        // Exactly one status object is active, the one at the row's index; for pause that is index
        // 1.
        for (int i = 0; i < statusObjects.Length; i++)
            Assert.Equal(i == shown, statusObjects[i].activeSelf);
        Assert.Equal("42%", progress.text);

        // Returning to purchased must deactivate all three status objects.
        tile.SetPackState(UIPackState.pack_Purchased);
        Assert.All(statusObjects, status => Assert.False(status.activeSelf));
    }

    [Theory]
    [InlineData(UIScrollItemState.item_Complete, "frame_done", "btn_done", 165, "done", true)]
    [InlineData(UIScrollItemState.item_Open, "frame_base", "btn_base", 232, "start", false)]
    [InlineData(UIScrollItemState.item_Close, "frame_dark", "btn_dark", 115, "start", false)]
    [InlineData(UIScrollItemState.item_Lock, "frame_dark", "btn_dark", 115, "lock", true)]
    [InlineData(UIScrollItemState.item_Hidden, "frame_dark", "btn_dark", 115, "lock", true)]
    public void LevelItemLooksAsItsState(UIScrollItemState state, string frameSprite, string captionFrameSprite, int red, string signSprite, bool signShown)
    {
        UISprite captionFrame = Make<UISprite>("CaptionFrame");
        UISprite levelImage = Make<UISprite>("LevelImage");
        ScrollItemUIController item = Make<ScrollItemUIController>("LevelItem");
        item.gameObject.AddComponent<UIButton>();
        item.SetField("frame", frame);
        item.SetField("caption_frame", captionFrame);
        item.SetField("levelImage", levelImage);
        item.SetField("caption", caption);
        item.SetField("sign", sign);
        Activate(item);
        // Presetting "start" means the Open and Close rows pass whether SetItemState writes that
        // sprite or leaves it unchanged.
        sign.spriteName = "start";

        item.SetItemState(state);
        item.SetItemCaption("Level 7");

        Assert.Equal(state, item.GetItemState());
        Assert.Equal(frameSprite, frame.spriteName);
        Assert.Equal(captionFrameSprite, captionFrame.spriteName);
        Assert.Equal(frameSprite, item.GetComponent<UIButton>().normalSprite);
        // The red channel is checked to four decimals; for example 165 / 255 is about 0.6471.
        Assert.Equal(red / 255f, caption.color.r, 4);
        Assert.Equal(signSprite, sign.spriteName);
        Assert.Equal(signShown, sign.enabled);
        Assert.Equal("Level 7", caption.text);

        // With the second argument true, the width set here is expected to stay at 300 after the
        // sprite changes.
        levelImage.width = 300;
        item.SetBackgroundImage("level_7", true);
        Assert.Equal("level_7", levelImage.spriteName);
        Assert.Equal(300, levelImage.width);
    }

    [Fact]
    public void ParticlesTakeTheirLayerAndGoWhenDisabled()
    {
        ParticleController particles = Make<ParticleController>("Sparks");
        particles.gameObject.AddComponent<ParticleSystem>();
        particles.gameObject.AddComponent<Renderer>();
        // The inventoryLayerHigher position is expected to give the renderer sorting order 7.
        particles.SetField("currentLayer", ParticleController.LayerPosition.inventoryLayerHigher);
        Activate(particles);
        Assert.Equal(7, particles.GetComponent<Renderer>().sortingOrder);

        particles.gameObject.SetActive(false);
        // UnityEngine.Object equality reports a destroyed object as equal to null, so this checks
        // that disabling removed the object.
        Assert.True(particles.gameObject.Equals(null));
    }

    /// <summary>
    /// With removeWhenDisable off, the object must survive being disabled. The particle system is
    /// returned so callers can check how it was left.
    /// </summary>
    static ParticleSystem DisableParticles(bool hideWhenDisable)
    {
        ParticleController particles = Make<ParticleController>("Sparks");
        ParticleSystem system = particles.gameObject.AddComponent<ParticleSystem>();
        particles.gameObject.AddComponent<Renderer>();
        particles.removeWhenDisable = false;
        particles.hideWhenDisable = hideWhenDisable;
        Activate(particles);
        particles.gameObject.SetActive(false);
        Assert.False(particles.gameObject.Equals(null));
        return system;
    }

    [Fact]
    public void ParticlesWithoutRemoveOnlyHideWhenSoSet()
    {
        // Hiding is expected to stop playback, turn off emission and clear playOnAwake.
        ParticleSystem hidden = DisableParticles(true);
        Assert.False(hidden.isPlaying);
        Assert.False(hidden.enableEmission);
        Assert.False(hidden.playOnAwake);

        // Without hiding, the disabled system is expected to keep playing and emitting.
        ParticleSystem kept = DisableParticles(false);
        Assert.True(kept.isPlaying);
        Assert.True(kept.enableEmission);
    }
}
