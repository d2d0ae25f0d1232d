/*
 * Opens pop-up windows through the window manager and checks what each kind does. The exit window
 * opens from the back key; the manager keeps one window per name and can close all others; the
 * back window acts by its kind. An alert closes itself on a timer, the task window shows a level's
 * tool icons and done marks, and the rating prompt opens a second prompt. Each test registers the
 * prefabs it needs before building a scene with a canvas. It then waits out the 0.55 s to 0.6 s
 * open and close animations before clicking or checking that a window is gone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WindowTests : GameTest
{
    const WindowAnimationType Grow = WindowAnimationType.ScaleFromCenter;

    /// <summary>
    /// Looked up on each use, because the base constructor destroys this singleton before every
    /// test.
    /// </summary>
    internal static PopWindowMgr Mgr => Singleton<PopWindowMgr>.Instance;

    internal static void BackPrefab()
    {
        // The back window prefab with its buttons wired. The four background sprites get names
        // that the tests read back from bg.sprite.
        BackWindow w = Wired<BackWindow>("BackWindow");
        w.bg = Sprite("bg", w.transform);
        w.backMapBg = Pic("map");
        w.backHomeBg = Pic("home");
        w.exitGameBg = Pic("exit");
        w.clearBg = Pic("clear");
    }

    [Fact]
    public void BackKeyOpensTheExitWindowWhoseNoClosesAndYesQuits()
    {
        BackPrefab();
        GameObject more = null;
        Scene("Map", () =>
        {
            Canvas();
            Add<GameKey>("key");
            more = Add<MoreGameButton>("more").gameObject;
        });
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        BackWindow win = EngineHost.Find<BackWindow>();
        Assert.Equal("exit", win.bg.sprite.name);
        // The more-games button hides while the exit window is open and returns when "no" closes
        // it.
        Assert.False(more.activeSelf);
        EngineHost.Run(0.6f);
        Assert.True(EngineHost.Click(win.no));
        EngineHost.Run(0.6f);
        // Unity's overloaded == treats a destroyed object as null, which Assert.Null would not
        // see.
        Assert.True(win == null);
        Assert.True(more.activeSelf);
        Assert.False(EngineHost.QuitRequested);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.True(EngineHost.Click(EngineHost.Find<BackWindow>().yes));
        Assert.True(EngineHost.QuitRequested);
        NoException();
    }

    [Fact]
    public void OneWindowPerNameGrowsInAndCloseOthersClosesTheRest()
    {
        var log = new List<string>();
        Window<PopWindow>("A");
        Window<PopWindow>("B");
        Scene("Map", () => Canvas());
        // Opening "A" a second time returns the same instance. The window goes under the canvas,
        // the pre callback runs during the grow, post runs by 0.55 s, and the scale is partway at
        // 0.3 s.
        PopWindow a = Mgr.Open<PopWindow>("A", Grow, () => log.Add("pre"), () => log.Add("post"), () => log.Add("close"));
        Assert.Same(a, Mgr.Open<PopWindow>("A"));
        Assert.Equal("Canvas", a.transform.parent.name);
        EngineHost.Run(0.3f);
        Assert.InRange(a.m_WindowContent.localScale.x, 0.3f, 0.9f);
        Assert.Equal(new[] { "pre" }, log);
        EngineHost.Run(0.25f);
        Assert.Equal(new[] { "pre", "post" }, log);
        // The final true closes the other windows: A's close callback runs at once, and A is
        // destroyed after its close animation while B remains.
        PopWindow b = Mgr.Open<PopWindow>("B", Grow, null, null, null, true);
        Assert.Equal("close", log[2]);
        EngineHost.Run(0.6f);
        Assert.True(a == null);
        Assert.False(b == null);
        Mgr.Close("B");
        EngineHost.Run(0.6f);
        Assert.True(b == null);
        // Once A has been destroyed, opening it again builds a new instance.
        Assert.NotSame(a, Mgr.Open<PopWindow>("A"));
        NoException();
    }

    [Theory]
    [InlineData(BackType.Home, "home", "HomePage")]
    [InlineData(BackType.Map, "map", "Map")]
    [InlineData(BackType.ClearPaint, "clear", null)]
    public void BackWindowYesDoesWhatItsKindSays(BackType kind, string bg, string target)
    {
        BackPrefab();
        PaintWindow paint = null;
        Scene("Level4_School", () =>
        {
            Canvas();
            GameObject go = Go("paint");
            go.SetActive(false);
            paint = go.AddComponent<PaintWindow>();
            paint.image = Img("door", go.transform);
            paint.figureImage = Img("figure", go.transform);
            paint.stickerParent = Go("stickers", go.transform);
            Go("template", paint.stickerParent.transform);
            Go("sticker", paint.stickerParent.transform);
        });
        // Emptying the target and setting the delay to 4 lets the test see that "yes" sets both,
        // to the target scene and to 1 s. The delay is put back at the end.
        LoadingManager.SCENE_NAME = "";
        LoadingManager.delay = 4f;
        BackWindow win = Mgr.Open<BackWindow>("BackWindow", Grow);
        // ClearPaint stays in Level4_School, hides the figure image, and leaves one of the two
        // sticker children.
        win.SetBgAndClick(kind, "Level4_School");
        win.SetPaintWindow(paint);
        EngineHost.Run(0.6f);
        Assert.Equal(bg, win.bg.sprite.name);
        Assert.True(EngineHost.Click(win.yes));
        EngineHost.Step();
        Assert.Equal(target == null ? "Level4_School" : "Loading", EngineHost.ActiveScene);
        if (target != null)
        {
            Assert.Equal(target, LoadingManager.SCENE_NAME);
            Assert.Equal(1f, LoadingManager.delay);
        }
        else
        {
            Assert.False(paint.figureImage.enabled);
            Assert.Equal(1, paint.stickerParent.transform.childCount);
        }
        LoadingManager.delay = 4f;
        NoException();
    }

    [Fact]
    public void AlertClosesItselfAfterItsTime()
    {
        Window<AlertWindow>("AlertPanel", w => w.msgText = Add<Text>("msg", w.transform));
        Scene("Level4_School", () => Canvas());
        AlertWindow alert = Mgr.Open<AlertWindow>("AlertPanel", Grow);
        alert.SetText("Saved");
        // At 1.1 s the content is fully grown, by 1.3 s it is shrinking, and by 1.8 s the alert
        // has destroyed itself.
        EngineHost.Run(1.1f);
        Assert.Equal(1f, alert.m_WindowContent.localScale.x, 3);
        EngineHost.Run(0.2f);
        Assert.True(alert.m_WindowContent.localScale.x < 1f);
        EngineHost.Run(0.5f);
        Assert.True(alert == null);
        NoException();
    }

    [Fact]
    public void TheTaskBoardOpensTheWindowWithTheLevelsToolIconsAndItsDoneMarks()
    {
        string[] names = { "necklaceicon", "diamondicon_1", "diamondicon_2", "diamondicon_3", "buttleicon_2" };
        SpriteHolderScript atlas = EngineHost.MakePrefab(new GameObject("atlas")).AddComponent<SpriteHolderScript>();
        atlas.Sprites = new Sprite[6];
        for (int i = 0; i < 5; i++)
        {
            // Filled in reverse: names[0] goes to index 5 and names[4] to index 1, leaving index 0
            // empty. The task window is still expected to show the icons in names order.
            atlas.Sprites[5 - i] = Pic(names[i]);
        }
        EngineHost.RegisterResource("Prefab/SpriteMananger", atlas.gameObject);
        Window<TaskWindow>("TaskWindow", w => Wire(w, w.transform));
        NecklaceUI ui = null;
        Scene("Level1_Necklace", () =>
        {
            ui = Canvas().gameObject.AddComponent<NecklaceUI>();
            Wire(ui, ui.transform);
            ui.taskBoard.gameObject.AddComponent<Button>();
            // Five plain tools named tool1 to tool5 under the tools plate that Wire created.
            for (int i = 1; i <= 5; i++)
            {
                BaseTool t = Add<BaseTool>("tool", ui.toolsPlate.transform);
                t.toolName = "tool" + i;
                t.gameObject.AddComponent<UGUIDrag>();
            }
        });
        EngineHost.Run(3f);
        Assert.True(EngineHost.Click(ui.ok));
        Assert.True(EngineHost.Click(ui.taskBoard.GetComponent<Button>()));
        TaskWindow task = EngineHost.Find<TaskWindow>();
        // The ?. gives a null name for a missing sprite, so an absent icon fails as a null entry
        // rather than an exception. Only the first done mark is expected to be active.
        Assert.Equal(names, Array.ConvertAll(new[] { task.tool1, task.tool2, task.tool3, task.tool4, task.tool5 }, t => t.sprite?.name));
        Assert.Equal(new[] { true, false, false, false, false }, Array.ConvertAll(new[] { task.done1, task.done2, task.done3, task.done4, task.done5 }, d => d.activeSelf));
        EngineHost.Run(0.6f);
        Assert.True(EngineHost.Click(task.close));
        EngineHost.Run(0.6f);
        Assert.True(task == null);
        NoException();
    }

    [Fact]
    public void RateUsWhyOpensTheSecondPromptWhoseRateAsksTheStore()
    {
        Wired<RateUS>("RateUs");
        Wired<RateUS>("RateUs2");
        Scene("Map", () => Canvas());
        RateUS first = Mgr.Open<RateUS>("RateUs", Grow);
        EngineHost.Run(0.6f);
        // "Why" closes the first prompt and opens RateUs2, whose rate button records exactly one
        // store request.
        Assert.True(EngineHost.Click(first.why));
        EngineHost.Run(0.6f);
        Assert.True(first == null);
        RateUS second = EngineHost.Find<RateUS>();
        Assert.Equal("RateUs2", second.name);
        Assert.True(EngineHost.Click(second.rateUs));
        Assert.Equal(1, PluginManager.Instance.rateUsRequests);
        NoException();
    }
}
