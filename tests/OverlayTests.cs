/*
 * Drives the loading overlay through a "Home" to "Level" switch and checks its timing, its event
 * order and the caches that the page of "Level" fills. Overlay builds the scene and records each
 * raised event into said in call order, so each test compares the whole list with the sequence it
 * expects. cacheSprite and cacheTexture2D are static and shared, so they are cleared before each
 * build.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static BasePageManager;

public class OverlayTests : GameTest
{
    List<string> said = new List<string>();

    // The overlay in "Home"; the page of "Level" preloads the given assets.
    SceneLoading2 Overlay(bool auto, params Asset[] assets)
    {
        SceneLoading2 sl = null;
        cacheSprite.Clear();
        cacheTexture2D.Clear();
        EngineHost.RegisterResource("Tex/a", new Texture2D(200, 100));
        Png("Img/b.png", 8, 6);
        // The factory runs each time "Level" loads, so every load gets a fresh page holding this
        // call's asset list.
        EngineHost.RegisterScene("Level", () => Add<LevelManager>("page").preLoadTextures = assets);
        Scene("Home", () =>
        {
            sl = Add<SceneLoading2>("loading");
            sl.group = sl.gameObject.AddComponent<CanvasGroup>();
            sl.loadingContent = Go("content", sl.transform).transform;
            sl.delay = 0.5f;
            sl.nextScene = "Level";
            sl.isAutoLoad = auto;
        });
        sl.OnLoadStart += () => said.Add("start");
        sl.OnLoading += () => said.Add("loading");
        sl.OnLoadEnd += () => said.Add("end");
        sl.OnRemoved += () => said.Add("removed");
        return sl;
    }

    static Asset A(string path, AssetPath folder, AssetType type)
    {
        return new Asset { path = path, folder = folder, type = type };
    }

    [Fact]
    public void OverlayShowsAfterItsDelayLoadsNextSceneAndFadesOut()
    {
        SceneLoading2 sl = Overlay(true, A("Img/b.png", AssetPath.StreamingAssets, AssetType.Sprite));
        sl.StartCoroutine(sl.ShowLoading());
        // With a delay of 0.5, the content is still hidden at 0.4 s; the next 0.2 s passes the
        // delay and shows the content at full alpha.
        EngineHost.Run(0.4f);
        Assert.False(sl.loadingContent.gameObject.activeSelf);
        EngineHost.Run(0.2f);
        Assert.Equal(1f, sl.group.alpha);
        Assert.True(sl.loadingContent.gameObject.activeSelf);
        // A destroyed Unity object compares false, so !sl becomes true once the overlay has
        // removed itself.
        Assert.True(EngineHost.RunUntil(() => !sl, 6));
        Assert.Equal("Level", EngineHost.ActiveScene);
        Assert.Equal(new[] { "start", "loading", "end", "removed" }, said);
        Assert.Equal(8, cacheSprite["Img/b.png"].texture.width);
        Assert.DoesNotContain(EngineHost.Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void PageRemovesOverlayOnceItsLastAssetIsInAndClearsCachesOnDestroy()
    {
        // Tex/a is loaded as a sprite and Img/b.png only as a texture; Sound/x is never
        // registered, and its absence must still not raise an exception.
        SceneLoading2 sl = Overlay(false, A("Tex/a", AssetPath.Resources, AssetType.Sprite),
            A("Img/b.png", AssetPath.StreamingAssets, AssetType.Texture2D), A("Sound/x", AssetPath.Resources, AssetType.Audio));
        sl.StartCoroutine(sl.LoadScene());
        Assert.True(EngineHost.RunUntil(() => said.Contains("end"), 2));
        Assert.True(EngineHost.RunUntil(() => !sl, 2));
        // The 200 by 100 texture becomes a 2 by 1 sprite, which is 100 pixels per unit.
        Assert.Equal(new Vector3(2, 1, 0), cacheSprite["Tex/a"].bounds.size);
        Texture2D t = cacheTexture2D["Img/b.png"];
        Assert.Equal(6, t.height);
        Assert.False(cacheSprite.ContainsKey("Img/b.png"));
        // Leaving the page's scene empties both caches and destroys the cached texture, so t then
        // compares false.
        SceneManager.LoadScene("Map");
        EngineHost.Step();
        Assert.Empty(cacheTexture2D);
        Assert.Empty(cacheSprite);
        Assert.False(t);
        Assert.DoesNotContain(EngineHost.Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void HiddenOverlayStartsLoadRightAfterDelayAndPurchaseFlowEndsIt()
    {
        SceneLoading2 sl = Overlay(false);
        sl.IsShowLoading = false;
        sl.StartCoroutine(sl.ShowLoading());
        // After the 0.5 s delay only "start" was raised and alpha stayed 0, so loading began
        // without showing the overlay.
        EngineHost.Run(0.6f);
        Assert.Equal(new[] { "start" }, said);
        Assert.Equal(0f, sl.group.alpha);
        // Marking a purchase as in progress is enough for the overlay to remove itself within one
        // step.
        PluginManager.Instance.isIap = true;
        EngineHost.Step();
        Assert.False(sl);
    }
}
