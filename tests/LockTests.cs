/*
 * Exercises the lock icons that gate a level or an item. Each test builds a small scene or object
 * tree with a LockIcon wired to a controller or an item. It then drives taps, rewarded-ad requests
 * and purchase events through EngineHost and PluginManager, and checks the chain image and what
 * the lock lets through. Lock builds an icon with a chain child and a tap button, and Tap finds
 * that button again. An unlock arrives either as a purchase success raised by product id or as a
 * saved unlock, and the tests check the lock only after at least one step has run.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LockTests : GameTest
{

    /// <summary>
    /// xUnit creates a new instance of the class for each test, so the Android static
    /// "platformCode" is set again before every test.
    /// </summary>
    public LockTests() => EngineHost.SetAndroidStatic("platformCode", 32);

    /// <summary>
    /// The icon's own object carries the id and type. The child "chain" is the lock image the tests
    /// watch, and the child "tap" is the button Tap later finds. GetComponentInChildren returns the
    /// first Button it meets, so tap must stay the only button under the icon.
    /// </summary>
    static LockIcon Lock(string id, LockType type, Transform parent)
    {
        LockIcon icon = Add<LockIcon>("lock", parent);
        icon.id = id;
        icon.type = type;
        icon.lockImage = Go("chain", icon.transform);
        Btn("tap", icon.transform);
        return icon;
    }

    static Button Tap(LockIcon icon) => icon.GetComponentInChildren<Button>();

    [Fact]
    public void ALockedLevelOffersTheMiniStoreAndStartsOnlyOnceThePackIsBought()
    {
        // The mini store prefab is prepared before the scene loads, because the level is expected
        // to pop up that store by itself.
        StoreTests.MiniPrefab();
        MakeUpUI ui = null;
        LockIcon icon = null;
        Scene("Level2_MakeUp", () =>
        {
            Transform c = Canvas();
            ui = Add<MakeUpUI>("ui", c);
            Buttons(ui, c);
            ui.taskBoard = (RectTransform)Btn("task", c).transform;
            ui.moreGame = Go("more", c);
            ui.dialogBg = Go("dialog", c).transform;
            ui.text = Add<Text>("text", c);
            ui.OpenAnim = Add<SkeletonAnimation>("open", c);
            icon = Lock("level2", LockType.isNeedAd, c);
            icon.controller = ui;
        });
        // After 0.7 s the locked level has opened the mini store. Its free button sends exactly
        // one rewarded-ad request.
        EngineHost.Run(0.7f);
        Assert.True(icon.lockImage.activeSelf);
        Assert.True(EngineHost.Click(EngineHost.Find<MiniStoreManager>().getFree));
        Assert.Equal(1, PluginManager.Instance.rewardAdRequests);
        EngineHost.Run(0.6f);
        // The store closes after the ad request, but the chain stays, so the ad request alone does
        // not unlock the level.
        Assert.Null(EngineHost.Find<MiniStoreManager>());
        Assert.True(icon.lockImage.activeSelf);
        Assert.True(EngineHost.Click(Tap(icon)));
        EngineHost.Run(0.7f);
        // Tapping the lock reopens the store. Its given button changes nothing: the chain stays
        // and no opening animation plays.
        Assert.True(EngineHost.Click(EngineHost.Find<MiniStoreManager>().given.GetComponent<Button>()));
        EngineHost.Step();
        Assert.True(icon.lockImage.activeSelf);
        Assert.Null(ui.OpenAnim.AnimationState.current);
        // Only a purchase success for the levels pack id clears the chain and starts the lv2_o
        // opening animation.
        PluginManager.Instance.RaisePurchaseSuccess(StoreTests.Id(GameConfigs.IAP_ITEM_LEVELS_KEY));
        EngineHost.Step();
        Assert.False(icon.lockImage.activeSelf);
        Assert.Equal("lv2_o", ui.OpenAnim.AnimationState.current.animationName);
        NoException();
    }

    [Fact]
    public void ALockedItemIgnoresPicksUntilASavedUnlockSelectsIt()
    {
        Png("Level1/figure/figure_3.png");
        FigureItem item = null;
        LockIcon icon = null;
        NecklaceDecorationUI deco = null;
        Scene("Level1_Necklace", () =>
        {
            Transform c = Canvas();
            GameObject window = Go("decoration", c);
            window.SetActive(false);
            deco = window.AddComponent<NecklaceDecorationUI>();
            deco.figure = Sprite("figure", window.transform);
            Toggle toggle = Tog("item", c);
            toggle.isOn = true;
            item = toggle.gameObject.AddComponent<FigureItem>();
            item.toggle = toggle;
            item.index = 3;
            item.lock_icon = icon = Lock("figure3", LockType.isNeedVideo, toggle.transform);
            icon.item = item;
        });
        // The decoration window is open: its Start sets the instance.
        NecklaceDecorationUI.Instance = deco;
        // Tapping a video-type item's lock requests one rewarded ad. The two toggle clicks that
        // follow are ignored while the lock holds, so the item's scale stays at 1.
        Assert.True(EngineHost.Click(Tap(icon)));
        Assert.Equal(1, PluginManager.Instance.rewardAdRequests);
        Assert.True(EngineHost.Click(item.toggle));
        Assert.True(EngineHost.Click(item.toggle));
        EngineHost.Step();
        Assert.True(icon.lockImage.activeSelf);
        Assert.Equal(1f, item.transform.localScale.x);
        // The unlock is saved for LockIcon.CurrentClickItem, which the earlier tap set. After the
        // path reset and one step, the item is selected: the chain is hidden, the scale is 1.15
        // and the decoration figure is loaded from figure_3.png.
        UnlockManager.instance.SaveSideIconUnlock(LockIcon.CurrentClickItem);
        EngineHost.SetPersistentDataPath(Application.persistentDataPath);
        EngineHost.Step();
        Assert.False(icon.lockImage.activeSelf);
        Assert.Equal(1.15f, item.transform.localScale.x, 3);
        Assert.True(EngineHost.RunUntil(() => deco.figure.sprite != null, 1f));
        // A click on the now unlocked toggle deselects it, which puts the scale back to 1.
        Assert.True(EngineHost.Click(item.toggle));
        Assert.Equal(1f, item.transform.localScale.x);
        NoException();
    }

    [Fact]
    public void EachPackUnlocksItsOwnKindOfLock()
    {
        // The parent is inactive, so Unity runs no Awake or Start on the icons. Only the purchase
        // events change their status.
        GameObject go = Go("locks");
        go.SetActive(false);
        LockIcon level = Lock("level5", LockType.isNeedAd, go.transform), item = Lock("shoes2", LockType.isNeedVideo, go.transform);
        level.controller = go.AddComponent<UIController>();
        Assert.NotNull(IapManager.instance);
        // The decoration pack unlocks the video-type item but not the ad-type level. Only the
        // levels pack unlocks the level.
        PluginManager.Instance.RaisePurchaseSuccess(StoreTests.Id(GameConfigs.IAP_ITEM_DECORATION_KEY));
        Assert.True(UnlockManager.instance.GetSideIconUnlockStatus(item));
        Assert.False(UnlockManager.instance.GetSideIconUnlockStatus(level));
        PluginManager.Instance.RaisePurchaseSuccess(StoreTests.Id(GameConfigs.IAP_ITEM_LEVELS_KEY));
        Assert.True(UnlockManager.instance.GetSideIconUnlockStatus(level));
    }
}
