using System;
using EscapeEngine;
using Prime31;
using SettingsSystem;
using Xunit;

public class PurchaseTests : HostTest
{
    static PurchaseSettigs Settings
    {
        get { return (PurchaseSettigs)ApplicationSettings.Get(typeof(PurchaseSettigs)); }
    }

    [Fact]
    public void GameStartsBillingAndRestoresOwnedProducts()
    {
        GoogleIAB.markBought(Settings.RemoveAdsID);

        PurchaseHelper helper = GameManager.Instance.PurchaseHelper;

        Assert.True(helper.IsPurchaseAvailable);
        Assert.Equal(1, helper.GetPurchaseCount(Settings.RemoveAdsID));
        Assert.Equal(0, helper.GetPurchaseCount(Settings.BonusPack1ID));

        bool? restored = null;
        helper.OnRestoreEvent += result => restored = result;
        GoogleIAB.markBought(Settings.BonusPack1ID);
        helper.RestorePurchases();

        Assert.True(restored);
        Assert.Equal(1, helper.GetPurchaseCount(Settings.BonusPack1ID));
    }

    [Fact]
    public void UnpaidPurchaseFailsAndUnlocksNothing()
    {
        string answer = null;
        GameManager.Instance.PurchaseHelper.MakePurchase(PurchaseIDType.AllPacks, () => answer = "success", () => answer = "fail");

        Assert.Equal("fail", answer);
        Assert.False(PackConfigManager.Instance.GetPackByIndex(1).IsPackOpen);
        Assert.True(GameManager.Instance.bIsAdsEnabled);

        GameManager.Instance.PurchaseHelper.MakePurchase(PurchaseIDType.AllPacks, () => answer = "success", () => answer = "again", () => answer = "cancel");
        Assert.Equal("again", answer);
    }

    [Theory]
    [InlineData(PurchaseIDType.Pack1, "1", true)]
    [InlineData(PurchaseIDType.Pack2, "2", true)]
    [InlineData(PurchaseIDType.Pack3, "3", true)]
    [InlineData(PurchaseIDType.AllPacks, "123", false)]
    [InlineData(PurchaseIDType.RemoveAds, "", false)]
    [InlineData(PurchaseIDType.BuyItem, "", true)]
    public void PaidPurchaseTakesEffect(PurchaseIDType type, string openPacks, bool adsEnabled)
    {
        GameManager manager = GameManager.Instance;
        manager.CollectedItemsCount = 3;
        int adChanges = 0;
        manager.OnAdChanged += () => adChanges++;
        GoogleIAB.markBought(manager.PurchaseHelper.GetIDFromPurchaseIDType(type));
        bool succeeded = false;

        manager.PurchaseHelper.MakePurchase(type, () => succeeded = true, () => { });

        Assert.True(succeeded);
        for (int pack = 1; pack <= 3; pack++)
            Assert.Equal(openPacks.Contains(pack.ToString()), PackConfigManager.Instance.GetPackByIndex(pack).IsPackOpen);
        Assert.Equal(adsEnabled, manager.bIsAdsEnabled);
        Assert.Equal(adsEnabled ? 0 : 1, adChanges);
        Assert.Equal(type == PurchaseIDType.BuyItem, manager.IsItemCollected);
    }

    [Fact]
    public void ProductIdsMapBothWays()
    {
        PurchaseHelper helper = GameManager.Instance.PurchaseHelper;
        GameManager.Instance.CollectedItemsCount = 4;

        foreach (PurchaseIDType type in Enum.GetValues(typeof(PurchaseIDType)))
        {
            if (type != PurchaseIDType.Default)
                Assert.Equal(type, helper.GetPurchaseIDTypeFromID(helper.GetIDFromPurchaseIDType(type)));
        }
        Assert.Equal(PurchaseIDType.AllPacks, helper.GetPurchaseIDTypeFromID(Settings.AllInPackageID.ToUpperInvariant()));
        Assert.Equal(Settings.ItemID + "6", helper.GetIDFromPurchaseIDType(PurchaseIDType.BuyItem));
        Assert.Equal(Settings.ItemID + "2", helper.GetItemIDByIndexFromPurchaseID(2));
        Assert.Equal(PurchaseIDType.Default, helper.GetPurchaseIDTypeFromID("unknown.product"));
        Assert.Equal(string.Empty, helper.GetIDFromPurchaseIDType(PurchaseIDType.Default));
    }
}
