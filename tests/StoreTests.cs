/*
 * Exercises the store windows and in-app purchases against PluginManager.Instance, which records
 * each request and grants an item only when RaisePurchaseSuccess is called. Ownership is kept per
 * product id in PlayerPrefs, and the store greys the button of anything already owned. The
 * constructor sets the Android platformCode before each test because product ids depend on it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    public StoreTests() => EngineHost.SetAndroidStatic("platformCode", 32);

    static PluginManager Billing => PluginManager.Instance;

    /// <summary>
    /// Maps an item key to its product id under the current platformCode; an unknown key gives "".
    /// </summary>
    internal static string Id(string key) => GameConfigs.GetIAPID(key);

    const string NoAds = GameConfigs.IAP_ITEM_NOADS_KEY;

    /// <summary>
    /// The mini store prefab with an extra "given" button, whose click buys the levels pack.
    /// </summary>
    internal static MiniStoreManager MiniPrefab()
    {
        MiniStoreManager w = Wired<MiniStoreManager>("MiniStore");
        w.given = Btn("given", w.transform).GetComponent<Image>();
        return w;
    }

    /// <summary>
    /// One Step after opening lets the window run its first frame before the test reads it.
    /// </summary>
    static StoreManager OpenStore()
    {
        Wired<StoreManager>("Store");
        Scene("HomePage", () => Canvas());
        StoreManager store = WindowTests.Mgr.Open<StoreManager>("Store", WindowAnimationType.ScaleFromCenter);
        EngineHost.Step();
        return store;
    }

    /// <summary>
    /// Buttons are taken in the order fullPack, levels, decorations, noAds, restore; an entry is
    /// true when the button is disabled and gray.
    /// </summary>
    static bool[] Greyed(StoreManager s) => Array.ConvertAll(new[] { s.fullPack, s.levels, s.decorations, s.noAds, s.restore },
        b => !b.enabled && b.GetComponent<Image>().color == Color.gray);

    [Fact]
    public void BuyingNoAdsAsksBillingAndOnlyARaisedSuccessRemovesAdsForGood()
    {
        StoreManager store = OpenStore();
        // Buttons pop in one after another: at 0.4 s the full pack is done, levels is mid-scale
        // and noAds has not started; by 1.6 s all are full size.
        EngineHost.Run(0.4f);
        Assert.Equal(1f, store.fullPack.transform.localScale.x, 3);
        Assert.InRange(store.levels.transform.localScale.x, 0.1f, 0.9f);
        Assert.Equal(0f, store.noAds.transform.localScale.x);
        EngineHost.Run(1.2f);
        Assert.Equal(1f, store.noAds.transform.localScale.x, 3);
        Assert.True(EngineHost.Click(store.noAds));
        // The click only sends a request; the store closes, but ads stay until billing reports
        // success.
        Assert.Equal(new[] { Id(NoAds) }, Billing.purchaseRequests);
        EngineHost.Run(0.6f);
        Assert.True(store == null);
        Assert.False(Billing.IsAdRemovedByIAP);
        Assert.Equal(0, PlayerPrefs.GetInt(Id(NoAds)));
        Billing.RaisePurchaseSuccess(Id(NoAds));
        Assert.True(Billing.IsAdRemovedByIAP);
        store = OpenStore();
        // After the success only noAds is greyed, and clicking it does nothing.
        Assert.Equal(new[] { false, false, false, true, false }, Greyed(store));
        Assert.False(EngineHost.Click(store.noAds));

        // The player quits through the exit window; a new run reads PlayerPrefs back from the file.
        WindowTests.BackPrefab();
        Add<GameKey>("key");
        // Escape, handled by GameKey, opens the exit window.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.True(EngineHost.Click(EngineHost.Find<BackWindow>().yes));
        // Setting the same path reloads PlayerPrefs from the file, so the 1 read below comes from
        // disk.
        EngineHost.SetPersistentDataPath(Application.persistentDataPath);
        Scene("HomePage", () => Add<HomePageManager>("manager"));
        Assert.Empty(Billing.shownAds);
        Assert.Equal(1, PlayerPrefs.GetInt(Id(NoAds)));
        NoException();
    }

    /// <summary>
    /// The full pack and noAds grey only when every item is owned, whether through the all-in-one
    /// pack or by buying the rest one by one. Levels and decorations alone leave both active, and
    /// restore never greys.
    /// </summary>
    [Theory]
    [InlineData(new[] { GameConfigs.IAP_ITEM_ALL_KEY }, true, true)]
    [InlineData(new[] { GameConfigs.IAP_ITEM_LEVELS_KEY, GameConfigs.IAP_ITEM_DECORATION_KEY, GameConfigs.IAP_ITEM_NOADS_KEY }, true, true)]
    [InlineData(new[] { GameConfigs.IAP_ITEM_LEVELS_KEY, GameConfigs.IAP_ITEM_DECORATION_KEY }, false, false)]
    public void OwnedItemsAreGreyedAndOwningEverythingGreysTheFullPack(string[] owned, bool full, bool noAds)
    {
        Assert.NotNull(IapManager.instance);
        foreach (string key in owned)
        {
            Billing.RaisePurchaseSuccess(Id(key));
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
        // Restore sent one request and changed nothing, so no button is greyed.
        Assert.Equal(new bool[5], Greyed(OpenStore()));
        int done = 0;
        // The callback runs once for each reported success.
        IapManager.instance.onPurchaseItemsSuccess = () => done++;
        Billing.RaisePurchaseSuccess(Id(GameConfigs.IAP_ITEM_LEVELS_KEY));
        Assert.Equal(1, done);
        Assert.Equal(1, PlayerPrefs.GetInt(Id(GameConfigs.IAP_ITEM_LEVELS_KEY)));
        // The levels pack leaves the ads in place; the all-in-one pack removes them.
        Assert.False(Billing.IsAdRemovedByIAP);
        Billing.RaisePurchaseSuccess(Id(GameConfigs.IAP_ITEM_ALL_KEY));
        Assert.True(Billing.IsAdRemovedByIAP);
        NoException();
    }

    [Fact]
    public void ProductIdsFollowTheStoreCode()
    {
        string[] keys = { GameConfigs.IAP_ITEM_ALL_KEY, GameConfigs.IAP_ITEM_LEVELS_KEY, GameConfigs.IAP_ITEM_DECORATION_KEY, NoAds };
        // Id reads platformCode on each call, so codes 32 and 7 give ids with the same suffixes
        // but no id in common.
        string[][] sets = Array.ConvertAll(new[] { 32, 7 }, code =>
        {
            EngineHost.SetAndroidStatic("platformCode", code);
            return Array.ConvertAll(keys, Id);
        });
        foreach (string[] ids in sets)
        {
            Assert.Equal(new[] { ".unlockall", ".levels", ".decorations", ".noads" }, Array.ConvertAll(ids, id => id.Substring(id.LastIndexOf('.'))));
        }
        Assert.Empty(sets[0].Intersect(sets[1]));
        Assert.Equal("", Id("IAPID_GEMS"));
    }

    [Fact]
    public void MiniStoreBuysThePackOrEverythingOrOpensTheStore()
    {
        MiniStoreManager mini = MiniPrefab();
        Wired<StoreManager>("Store");
        Scene("Level2_MakeUp", () => Canvas());
        // The given button buys levels, full buys everything, and store opens the full store; each
        // tap closes the mini store.
        foreach (Func<MiniStoreManager, Button> tap in new Func<MiniStoreManager, Button>[] { m => m.given.GetComponent<Button>(), m => m.full, m => m.store })
        {
            mini = WindowTests.Mgr.Open<MiniStoreManager>("MiniStore", WindowAnimationType.ScaleFromCenter);
            EngineHost.Run(0.7f);
            Assert.True(EngineHost.Click(tap(mini)));
            EngineHost.Run(0.6f);
            Assert.True(mini == null);
        }
        // The third tap sends no purchase, so only two requests are recorded.
        Assert.Equal(new[] { Id(GameConfigs.IAP_ITEM_LEVELS_KEY), Id(GameConfigs.IAP_ITEM_ALL_KEY) }, Billing.purchaseRequests);
        Assert.NotNull(EngineHost.Find<StoreManager>());
        NoException();
    }
}
