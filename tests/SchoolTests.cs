/*
 * Plays level 4, "Level4_School", from its video lock through its five drag tools, with every PNG
 * the level loads registered first. Tool places each tool with its drop target and stores it in t
 * by its position on the plate. Level builds the scene, unlocks it and waits for the opening.
 * OpenPaint then drives the paint window, and the color, figure and sticker chosen there later
 * appear on the door and in the selfie. Each Drop waits half a second so the scene can react
 * before the next step.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SchoolTests : GameTest
{
    SchoolUI ui;
    LockIcon icon;
    /// <summary>
    /// Tools by their position on the plate: 0 schedule, 1 paint, 2 gift, 3 book, 4 photo.
    /// </summary>
    CollisionTriggerTool[] t = new CollisionTriggerTool[5];
    Transform giftPanel;

    /// <summary>
    /// Attaches the action to a new button under parent and clicks it, so the call takes the same
    /// click path as a player's tap.
    /// </summary>
    static void Tap(Transform parent, UnityAction a)
    {
        Button b = Btn("pick", parent);
        b.onClick.AddListener(a);
        Assert.True(EngineHost.Click(b));
    }

    static bool Drop(CollisionTriggerTool tool)
    {
        // Drags from the tool to its first target collider; false means the drag was refused, as
        // happens while UGUIDrag is disabled.
        bool ok = EngineHost.Drag(tool.gameObject, tool.transform.position, tool.cols[0].transform.position);
        EngineHost.Run(0.5f);
        return ok;
    }

    T Tool<T>(ToolsPlate plate, int i) where T : CollisionTriggerTool
    {
        // Tool i is named "tool" plus i + 1, and toolName copies that name, which
        // isToolFinished("tool2") matches against.
        T tool = Add<T>("tool" + (i + 1), plate.transform);
        tool.toolName = tool.name;
        // Tools sit 150 apart at y -600, and each target lies straight above its tool at y 300.
        tool.transform.localPosition = new Vector2(150 * i, -600);
        tool.gameObject.AddComponent<UGUIDrag>();
        tool.cols = new Collider2D[] { Box("target", new Vector2(150 * i, 300)) };
        tool.sendHoverOnce = true;
        t[i] = tool;
        return tool;
    }

    // Level 4 behind its lock; the test's own saved unlock starts it, then runs to the popped tools.
    void Level()
    {
        Window<PaintWindow>("PaintWindow", w =>
        {
            w.stickerParent = Go("stickers", w.transform);
            StickerItem item = Add<StickerItem>("sticker", w.stickerParent.transform);
            item.stickerImage = item.gameObject.AddComponent<Image>();
            w.stickerItem = item.gameObject;
            Wire(w, w.transform);
        });
        Window<BackWindow>("BackWindow", w => Wire(w, w.transform));
        Scene("Level4_School", () =>
        {
            Transform c = Canvas();
            ui = Add<SchoolUI>("ui", c);
            ToolsPlate plate = ui.toolsPlate = Add<ToolsPlate>("plate", c);
            ui.secondTool = Add<SecondTools>("second", c);
            giftPanel = Go("Gift", ui.secondTool.transform).transform;
            giftPanel.gameObject.SetActive(false);
            ui.taskBoard = (RectTransform)Btn("task", c).transform;
            ui.m_toolsTotalCount = 5;
            icon = ui.levelLock = Add<LockIcon>("lock", c);
            icon.id = "level4";
            icon.type = LockType.isNeedVideo;
            icon.lockImage = Go("chain", icon.transform);
            icon.controller = ui;
            Wire(ui, ui.transform);
            Go("slot", ui.stickerGroup);
            ui.bookObj.SetActive(false);
            ui.classScedule.enabled = false;
            Tool<ScheduleDragTool>(plate, 0);
            Tool<ColorPaintTool>(plate, 1);
            Tool<CollisionTriggerTool>(plate, 2).onHover.AddListener(ui.ShowScenondTool);
            Tool<CollisionTriggerTool>(plate, 3).onHover.AddListener(ui.FinishTool4);
            Tool<PhotoTool>(plate, 4).skelte = ui.boyAnim;
            // The photo tool cannot be dragged at first; it can be dragged by the time the other
            // four tasks are done.
            t[4].GetComponent<UGUIDrag>().enabled = false;
        });
        // After two seconds the level is still behind its lock and the boy has no animation.
        EngineHost.Run(2f);
        Assert.True(icon.lockImage.activeSelf);
        Assert.Null(ui.boyAnim.AnimationState.current);
        // Saving the unlock for this icon starts the level; the wait ends when the button back to
        // the map appears.
        UnlockManager.instance.SaveSideIconUnlock(icon);
        Assert.True(EngineHost.RunUntil(() => ui.backMap.gameObject.activeSelf, 20f));
        Assert.False(icon.lockImage.activeSelf);
        Assert.Equal("lv4_girl_o_2", ui.anim.currentState);
    }

    PaintWindow OpenPaint()
    {
        // The figure and sticker picked below load these PNGs.
        Png("Level4/figure/figure_2.png");
        Png("Level4/sticker/sticker_1.png");
        Assert.True(Drop(t[1]));
        PaintWindow p = EngineHost.Find<PaintWindow>();
        // Color 3 is the door color (175, 74, 163) asserted later.
        Tap(p.color.transform, () => p.Paint(3));
        Tap(p.transform, () => p.SetType(PaintType.Figure));
        Tap(p.figure.transform, () => p.Paint(2));
        Tap(p.transform, () => p.SetType(PaintType.Sticker));
        Tap(p.sticker.transform, () => p.Paint(1));
        // Child 0 of stickerParent is the template item, so child 1 is the placed sticker; once it
        // has a sprite, its PNG has loaded.
        Assert.True(EngineHost.RunUntil(() => p.stickerParent.transform.GetChild(1).GetComponent<StickerItem>().stickerImage.sprite != null, 1f));
        return p;
    }

    [Fact]
    public void LevelFourRunsFromItsUnlockThroughFiveTasksBackToTheMap()
    {
        // SetGift(2) loads this image.
        Png("Level4/gift/gift_2.png");
        Window<ScheduleWindow>("Schedule", w =>
        {
            Wire(w, w.transform);
            ParticleSystem fx = Add<ParticleSystem>("fx", w.transform);
            // Five cards, each with two colliders at the same spot: a slot with a hidden
            // SpriteRenderer and a plain box. The slots sit 200 apart, from x -400 to 400.
            for (int i = 0; i < 5; i++)
            {
                Go("pos", w.pos);
                ScheduleItem card = Add<ScheduleItem>("card", w.tool);
                card.gameObject.AddComponent<UGUIDrag>();
                card.sy = fx;
                BoxCollider2D slot = Box("slot", new Vector2(200 * i - 400, 400), w.transform);
                slot.gameObject.AddComponent<SpriteRenderer>().enabled = false;
                card.cols = new Collider2D[] { slot, Box("slot", slot.transform.position, w.transform) };
            }
        });
        Window<SelfieWindow>("Selfie", w => Wire(w, w.transform));
        Level();
        // The photo tool refuses drags until the other tasks are done.
        Assert.False(Drop(t[4]));

        Assert.True(Drop(t[0]));
        ScheduleWindow s = EngineHost.Find<ScheduleWindow>();
        EngineHost.Run(1.5f);
        foreach (ScheduleItem card in s.tool.GetComponentsInChildren<ScheduleItem>())
        {
            Assert.True(Drop(card));
        }
        // The five dropped cards fill the schedule and enable classScedule in the scene.
        Assert.Equal("5/5", s.text.text);
        Assert.True(ui.classScedule.enabled);

        PaintWindow p = OpenPaint();
        Assert.True(EngineHost.Click(p.ok));
        EngineHost.Run(1.2f);
        Color chosen = new Color(175f / 255, 74f / 255, 163f / 255);
        Assert.Equal(chosen, ui.door.color);
        Assert.NotNull(ui.figure.sprite);
        // The painted sticker adds one child to the sticker slot; after the design is cleared the
        // count stays at 1.
        Assert.Equal(2, ui.stickerGroup.GetChild(0).GetChild(0).childCount);

        // Dropping tool 3 runs ShowScenondTool; the gift picked there has to load before OK closes
        // the gift panel.
        Assert.True(Drop(t[2]));
        Tap(giftPanel, () => ui.SetGift(2));
        Assert.True(EngineHost.RunUntil(() => ui.gift.texture != null, 1f));
        Assert.True(EngineHost.Click(ui.secondToolOk));
        Assert.False(ui.giftParent.activeSelf);
        EngineHost.Run(1.2f);

        // The hover of tool 4 runs FinishTool4, which shows the book.
        Assert.True(Drop(t[3]));
        Assert.True(ui.bookObj.activeSelf);

        Assert.True(Drop(t[4]));
        Assert.True(EngineHost.RunUntil(() => EngineHost.Find<SelfieWindow>() != null, 2f));
        SelfieWindow selfie = EngineHost.Find<SelfieWindow>();
        // The selfie copies the door color, the figure and the single sticker from the painting.
        EngineHost.Run(0.2f);
        Assert.Equal(chosen, selfie.door.color);
        Assert.NotNull(selfie.figure.sprite);
        Assert.Equal(1, selfie.sticker.childCount);
        Assert.True(EngineHost.Click(selfie.Ok));
        // Finishing level 4 raises MaxAvailableId to 4 and goes through Loading with Map as its
        // target.
        Assert.Equal(4, GameData.Instance.MaxAvailableId);
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Loading", 8f));
        Assert.Equal("Map", LoadingManager.SCENE_NAME);
        NoException();
    }

    [Fact]
    public void ClearingTheDecorationPaintsTheDefaultGreenWithoutFigureOrStickers()
    {
        Level();
        PaintWindow p = OpenPaint();
        // Delete is confirmed with yes in a BackWindow before OK applies the cleared design.
        Assert.True(EngineHost.Click(p.delete));
        Assert.True(EngineHost.Click(EngineHost.Find<BackWindow>().yes));
        EngineHost.Run(0.6f);
        Assert.True(EngineHost.Click(p.ok));
        EngineHost.Run(1.2f);
        // The cleared door gets the default green (8, 205, 116).
        Assert.Equal(new Color(8f / 255, 205f / 255, 116f / 255), ui.door.color);
        Assert.False(ui.figure.gameObject.activeSelf);
        Assert.Equal(1, ui.stickerGroup.GetChild(0).GetChild(0).childCount);
        // Clearing still counts as finishing the paint tool, tool2.
        Assert.True(ui.isToolFinished("tool2"));
        NoException();
    }
}
