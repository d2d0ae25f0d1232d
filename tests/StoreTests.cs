using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    internal const string GP = "com.pelmeren.vampire_princess_love.";

    public StoreTests() => EngineHost.SetAndroidStatic("platformCode", 32);

    static PluginManager Billing => PluginManager.Instance;

    internal static MiniStoreManager MiniPrefab()
    {
        MiniStoreManager w = Wired<MiniStoreManager>("MiniStore");
        w.given = Btn("given", w.transform).GetComponent<Image>();
        return w;
    }

    static StoreManager OpenStore()
    {
        Wired<StoreManager>("Store");
        Scene("HomePage", () => Canvas());
        StoreManager store = WindowTests.Mgr.Open<StoreManager>("Store", WindowAnimationType.ScaleFromCenter);
        EngineHost.Step();
        return store;
    }

    static bool[] Greyed(StoreManager s) => Array.ConvertAll(new[] { s.fullPack, s.levels, s.decorations, s.noAds, s.restore },
        b => !b.enabled && b.GetComponent<Image>().color == Color.gray);

    [Fact]
    public void BuyingNoAdsAsksBillingAndOnlyARaisedSuccessRemovesAds()
    {
        StoreManager store = OpenStore();
        EngineHost.Run(0.4f);
        Assert.Equal(1f, store.fullPack.transform.localScale.x, 3);
        Assert.InRange(store.levels.transform.localScale.x, 0.1f, 0.9f);
        Assert.Equal(0f, store.noAds.transform.localScale.x);
        EngineHost.Run(1.2f);
        Assert.Equal(1f, store.noAds.transform.localScale.x, 3);
        Assert.True(EngineHost.Click(store.noAds));
        Assert.Equal(new[] { GP + "noads" }, Billing.purchaseRequests);
        EngineHost.Run(0.6f);
        Assert.True(store == null);
        Assert.False(Billing.IsAdRemovedByIAP);
        Assert.Equal(0, PlayerPrefs.GetInt(GP + "noads"));
        Billing.RaisePurchaseSuccess(GP + "noads");
        Assert.True(Billing.IsAdRemovedByIAP);
        store = OpenStore();
        Assert.Equal(new[] { false, false, false, true, false }, Greyed(store));
        Assert.False(EngineHost.Click(store.noAds));
        NoException();
    }

    [Theory]
    [InlineData(new[] { "unlockall" }, true, true)]
    [InlineData(new[] { "levels", "decorations", "noads" }, true, true)]
    [InlineData(new[] { "levels", "decorations" }, false, false)]
    public void OwnedItemsAreGreyedAndOwningEverythingGreysTheFullPack(string[] owned, bool full, bool noAds)
    {
        Assert.NotNull(IapManager.instance);
        foreach (string id in owned)
        {
            Billing.RaisePurchaseSuccess(GP + id);
        }
        StoreManager store = OpenStore();
        Assert.Equal(new[] { full, true, true, noAds, false }, Greyed(store));
        NoException();
    }

    [Fact]
    public void RestoreFindsNothingAndALevelsPurchaseKeepsTheAds()
    {
        StoreManager store = OpenStore();
        EngineHost.Run(1.6f);
        Assert.True(EngineHost.Click(store.restore));
        Assert.Equal(1, Billing.restoreRequests);
        EngineHost.Run(0.6f);
        Assert.True(store == null);
        Assert.Equal(new bool[5], Greyed(OpenStore()));
        int done = 0;
        IapManager.instance.onPurchaseItemsSuccess = () => done++;
        Billing.RaisePurchaseSuccess(GP + "levels");
        Assert.Equal(1, done);
        Assert.Equal(1, PlayerPrefs.GetInt(GP + "levels"));
        Assert.False(Billing.IsAdRemovedByIAP);
        Billing.RaisePurchaseSuccess(GP + "unlockall");
        Assert.True(Billing.IsAdRemovedByIAP);
        NoException();
    }

    [Theory]
    [InlineData(32, GP)]
    [InlineData(7, "com.pelmeren.vampire_princesslove.")]
    public void ProductIdsFollowTheStoreCode(int code, string prefix)
    {
        EngineHost.SetAndroidStatic("platformCode", code);
        Assert.Equal(new[] { "unlockall", "levels", "decorations", "noads", "" },
            Array.ConvertAll(new[] { "IAPID_ALL", "IAPID_LEVELS", "IAPID_DECORATION", "IAPID_NOADS", "IAPID_GEMS" },
                k => GameConfigs.GetIAPID(k).Replace(prefix, "")));
    }

    [Fact]
    public void MiniStoreBuysThePackOrEverythingOrOpensTheStore()
    {
        MiniStoreManager mini = MiniPrefab();
        Wired<StoreManager>("Store");
        Scene("Level2_MakeUp", () => Canvas());
        foreach (Func<MiniStoreManager, Button> tap in new Func<MiniStoreManager, Button>[] { m => m.given.GetComponent<Button>(), m => m.full, m => m.store })
        {
            mini = WindowTests.Mgr.Open<MiniStoreManager>("MiniStore", WindowAnimationType.ScaleFromCenter);
            EngineHost.Run(0.7f);
            Assert.True(EngineHost.Click(tap(mini)));
            EngineHost.Run(0.6f);
            Assert.True(mini == null);
        }
        Assert.Equal(new[] { GP + "levels", GP + "unlockall" }, Billing.purchaseRequests);
        Assert.NotNull(EngineHost.Find<StoreManager>());
        NoException();
    }
}
