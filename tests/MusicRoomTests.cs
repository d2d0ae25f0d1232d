/*
 * Plays level 6, the music room, through its five drag tools. Level loads the textures, registers
 * the sound and canvas-paint pop-ups, and builds the scene with the tools, a ground panel and a
 * locked level. It then saves the unlock and runs until the tools pop up. Drop drags a tool onto
 * one of its colliders and waits. Opt, Mode and Scribble drive the paint window's options, mode
 * tabs and pointer. Tasks are checked through isToolFinished, and the full run also checks
 * GameData, the end animations and the switch to the Loading scene.
 */
using System.Linq;
using Bones2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MusicRoomTests : GameTest
{
    MusicRoomUI ui;
    /// <summary>
    /// t[i] holds the tool named "tool" + (i + 1), as built by Tool. Level must run before any test
    /// reads it.
    /// </summary>
    CollisionTriggerTool[] t = new CollisionTriggerTool[5];
    Toggle floor;
    PreViewManager pv;

    static bool Drop(CollisionTriggerTool tool, int i = 0)
    {
        // The drag goes from the tool's own position to the position of collider i. The result
        // reports whether the drag was accepted: the tests expect false for t[1], the guitar,
        // until the sound task is done.
        bool ok = EngineHost.Drag(tool.gameObject, tool.transform.position, tool.cols[i].transform.position);
        EngineHost.Run(0.6f);
        return ok;
    }

    // A toggle carrying a CanvasPaintTool (enum: its mode) or a CanvasPaintItem (int: its index).
    static void Opt<T>(GameObject p, object v) where T : Component
    {
        // As in the make-up tests, an int value sets "index" and an enum value sets "type", on a
        // new toggle under p.
        typeof(T).GetField(v is int ? "index" : "type").SetValue(Tog("opt", p.transform).gameObject.AddComponent<T>(), v);
    }

    void Tool<T>(int i, Component plate, params Collider2D[] cols) where T : CollisionTriggerTool
    {
        GameObject go = Go("tool" + (i + 1), plate.transform);
        go.AddComponent<UGUIDrag>();
        T tool = go.AddComponent<T>();
        tool.toolName = go.name;
        // Tools sit 150 apart on a row 600 below the plate and start at scale zero. Level later
        // checks that t[1] has grown to scale one.
        go.transform.localPosition = new Vector2(150 * i, -600);
        go.transform.localScale = Vector3.zero;
        // With no colliders given, one target box is placed 600 above the tool at (150 * i, 0).
        // For example, i = 2 gives (300, 0).
        tool.cols = cols.Length > 0 ? cols : new Collider2D[] { Box("target", new Vector2(150 * i, 0)) };
        tool.sendHoverOnce = true;
        tool.tool_default_Image = Img("icon", go.transform);
        Wire(tool, tool.transform);
        t[i] = tool;
    }

    // Level 6 behind its lock; the test's own saved unlock starts it, then runs to the popped tools.
    void Level()
    {
        Png("Level6/ground/ground_1.png");
        // ground_2 is 2 x 2. The ground task later reads that width back from the ground sprite.
        Png("Level6/ground/ground_2.png", 2, 2);
        Png("Level6/canvasSticker/canvasSticker_1.png");
        Window<SoundWindow>("SoundWindow", w =>
        {
            w.swithBtn = Btn("switch", w.transform);
            w.oN = Pic("on");
            Wire(w, w.transform);
        });
        Window<CanvasPaintWindow>("CanvasPaint", w =>
        {
            w.paintGameObj = Go("paint", w.transform);
            w.painter = w.paintGameObj.AddComponent<RenderTexturePainter>();
            w.bg = Img("bg", w.paintGameObj.transform);
            w.stickerParent = Go("stickers", w.paintGameObj.transform);
            w.stickerItem = Go("sticker", w.stickerParent.transform);
            w.stickerItem.AddComponent<SpriteDrag>();
            w.stickerItem.AddComponent<StickerSpriteDrag>().stickerImage = w.stickerItem.AddComponent<SpriteRenderer>();
            Wire(w, w.transform);
            Opt<CanvasPaintTool>(w.gameObject, CanvasPaintType.BlusherColor);
            Opt<CanvasPaintTool>(w.gameObject, CanvasPaintType.Sticker);
            Opt<CanvasPaintItem>(w.color, 3);
            Opt<CanvasPaintItem>(w.blushColor, 2);
            Opt<CanvasPaintItem>(w.sticker, 1);
            // The blush and sticker panels start hidden. The tests click their toggles only after
            // choosing the matching mode tab.
            w.blushColor.SetActive(false);
            w.sticker.SetActive(false);
        });
        Scene("Level6_MusicRoom", () =>
        {
            Transform c = Canvas();
            ui = Add<MusicRoomUI>("ui", c);
            ToolsPlate plate = ui.toolsPlate = Add<ToolsPlate>("plate", c);
            ui.secondTool = Add<SecondTools>("second", c);
            GameObject g = Go("Ground", ui.secondTool.transform);
            floor = Tog("floor2", g.transform);
            // The floor toggle carries GroundItem index 2, which matches ground_2.
            floor.gameObject.AddComponent<GroundItem>().index = 2;
            g.SetActive(false);
            ui.taskBoard = (RectTransform)Btn("task", c).transform;
            ui.m_toolsTotalCount = 5;
            ui.girlEnd = Go("girlEnd", c).AddComponent<Animator>().gameObject.AddComponent<Armature>();
            ui.EndPreView = Go("EndPreView", c);
            pv = ui.EndPreView.AddComponent<PreViewManager>();
            pv.text = Add<Text>("line", pv.transform);
            LockIcon l = ui.levelLock = Add<LockIcon>("lock", c);
            l.id = "level6";
            l.type = LockType.isNeedVideo;
            l.lockImage = Go("chain", l.transform);
            l.controller = ui;
            Wire(ui, ui.transform);
            // The end-of-level objects, the second OK button, note1 and the pole all start hidden.
            foreach (GameObject o in new[] { ui.EndPreView, ui.girlEnd.gameObject, ui.boyEndAnim.gameObject, ui.secondToolOk.gameObject, ui.note1, ui.pole })
            {
                o.SetActive(false);
            }
            // The broom gets five mess boxes, 200 apart on y = 300, from x = -400 to x = 400. Drop
            // with index i aims at box i.
            Tool<BroomTool>(0, plate, Enumerable.Range(0, 5).Select(i => (Collider2D)Box("mess", new Vector2(200 * i - 400, 300))).ToArray());
            Tool<GuitarTool>(1, plate);
            Tool<CanvasDragTool>(2, plate);
            Tool<SoundTool>(3, plate);
            Tool<GroundTool>(4, plate);
        });
        // After 2 s the chain still shows and the boy's animation has not started. Once the unlock
        // is saved, the opening runs until backMap appears, for up to 20 s.
        EngineHost.Run(2f);
        Assert.True(ui.levelLock.lockImage.activeSelf);
        Assert.Null(ui.boyAnim.AnimationState.current);
        UnlockManager.instance.SaveSideIconUnlock(ui.levelLock);
        Assert.True(EngineHost.RunUntil(() => ui.backMap.gameObject.activeSelf, 20f));
        Assert.True(ui.anim != null && ui.pole.activeSelf);
        // The 2.7 s run lets the opening animation end and the tools pop up to full scale.
        EngineHost.Run(2.7f);
        Assert.True(ui.anim == null);
        Assert.Equal(Vector3.one, t[1].transform.localScale);
    }

    // The paint window's mode tab i (0 brush, 1 sticker).
    static void Mode(CanvasPaintWindow p, int i)
    {
        // The mode tabs are found in child order, so index 0 is the first one Opt added.
        Assert.True(EngineHost.Click(p.GetComponentsInChildren<CanvasPaintTool>()[i].GetComponent<Toggle>()));
        EngineHost.Step();
    }

    static void Scribble()
    {
        // The pointer goes down at (10, 10), moves to (60, 40) and is released there: one short
        // stroke.
        EngineHost.SetPointer(new Vector3(10, 10, 0), true);
        EngineHost.Step();
        EngineHost.SetPointer(new Vector3(60, 40, 0), true);
        EngineHost.Step();
        EngineHost.SetPointer(new Vector3(60, 40, 0), false);
        EngineHost.Step();
    }

    [Fact]
    public void LevelSixRunsFromItsUnlockThroughFiveTasksToThePreviewAndTheMap()
    {
        Window<GuitarWindow>("Guitar", w =>
        {
            Wire(w, w.transform);
            for (int i = 0; i < 4; i++)
            {
                GameObject p = Go("part", w.transform);
                p.AddComponent<UGUIDrag>();
                GuitarItemTool part = p.AddComponent<GuitarItemTool>();
                part.window = w;
                p.transform.localPosition = new Vector2(200 * i, -400);
                // Each of the four guitar parts has a slot 600 above its start and a hidden
                // "shown" object.
                part.cols = new Collider2D[] { Box("slot", new Vector2(200 * i, 200), w.transform) };
                part.guitarIem = Go("shown", w.transform);
                part.guitarIem.SetActive(false);
            }
        });
        Level();
        Assert.False(Drop(t[1]));

        // Each broom drop aims at the next mess box. After all five, every box is hidden and tool1
        // is finished.
        for (int i = 0; i < 5; i++)
        {
            Assert.True(Drop(t[0], i));
            EngineHost.Run(1.2f);
        }
        Assert.All(t[0].cols, m => Assert.False(m.gameObject.activeSelf));
        Assert.True(ui.isToolFinished("tool1"));

        Assert.True(Drop(t[4]));
        // OK is refused until a floor is picked. Picking floor2 loads the 2-wide ground sprite.
        Assert.False(EngineHost.Click(ui.secondToolOk));
        Assert.True(EngineHost.Click(floor));
        Assert.True(EngineHost.RunUntil(() => ui.groundItem.sprite?.texture.width == 2, 1f));
        Assert.True(EngineHost.Click(ui.secondToolOk));
        Assert.True(ui.isToolFinished("tool5"));
        EngineHost.Run(1.2f);

        Assert.True(Drop(t[2]));
        CanvasPaintWindow p = EngineHost.Find<CanvasPaintWindow>();
        // A colour is picked, then the brush tab, then a blush colour, which sets the pen colour
        // checked here. The scribble then records a stroke.
        Assert.True(EngineHost.Click(p.color.GetComponentInChildren<Toggle>()));
        Mode(p, 0);
        Assert.True(EngineHost.Click(p.blushColor.GetComponentInChildren<Toggle>()));
        Assert.Equal(new Color(0.27058825f, 0.3882353f, 0.8156863f), p.painter.penColor);
        Scribble();
        Assert.NotEmpty(p.painter.strokes);
        Mode(p, 1);
        Assert.True(EngineHost.Click(p.sticker.GetComponentInChildren<Toggle>()));
        // Picking a sticker adds a second sticker child, at index 1, and loads its sprite. OK
        // carries a colour and both stickers over to the room's canvas.
        Assert.True(EngineHost.RunUntil(() => p.stickerParent.transform.GetChild(1).GetComponent<StickerSpriteDrag>().stickerImage.sprite != null, 1f));
        Assert.True(EngineHost.Click(p.Ok));
        EngineHost.Run(1.5f);
        Assert.Equal(new Color(0.23921569f, 0.13725491f, 0.9843137f), ui.canvasPaint.color);
        Assert.Equal(2, ui.canvasPaint.transform.GetChild(0).GetComponentsInChildren<StickerSpriteDrag>().Length);
        Assert.False(Drop(t[1]));

        Assert.True(Drop(t[3]));
        SoundWindow s = EngineHost.Find<SoundWindow>();
        // With all three sliders at 1, the switch lights the image, and girlEnd and note1 appear.
        s.bottom.value = s.left.value = s.right.value = 1;
        Assert.True(EngineHost.Click(s.swithBtn));
        Assert.True(EngineHost.RunUntil(() => ui.light_image.enabled, 1f));
        Assert.True(ui.girlEnd.gameObject.activeSelf && ui.note1.activeSelf);
        EngineHost.Run(1f);

        // The guitar is accepted only now. Each of its parts is dropped onto its slot.
        Assert.True(Drop(t[1]));
        foreach (GuitarItemTool part in EngineHost.Find<GuitarWindow>().GetComponentsInChildren<GuitarItemTool>())
        {
            Assert.True(Drop(part));
        }
        // Finishing tool2 ends the game, and the reloaded data show MaxAvailableId 6.
        Assert.True(EngineHost.RunUntil(() => ui.isToolFinished("tool2"), 2f));
        Assert.True(GameManager.Instance.gameFinish);
        GameData.Instance.loadDatas();
        Assert.Equal(6, GameData.Instance.MaxAvailableId);
        Assert.Equal("lv6_girl_e", ui.girlEnd.GetComponent<Animator>().currentState);
        // The preview text must end with " girl?" within 40 s. The boy's end state then follows,
        // and the scene switches to Loading with Map as the next scene.
        Assert.True(EngineHost.RunUntil(() => pv.text.text.EndsWith(" girl?"), 40f));
        Assert.Equal("lv6_boy_e", ui.boyEndAnim.currentState);
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Loading", 3f));
        Assert.Equal("Map", LoadingManager.SCENE_NAME);
        NoException();
    }

    [Fact]
    public void SoundNeedsEverySliderAtItsEndAndCountsTheSwitchOnce()
    {
        Level();
        Assert.True(Drop(t[3]));
        SoundWindow s = EngineHost.Find<SoundWindow>();
        // A bottom slider at 0.99 is not at its end. The first switch click is taken and a second
        // one is refused, and nothing finishes until bottom reaches 1. tool4 then finishes, but
        // the light image stays off.
        s.bottom.value = 0.99f;
        s.left.value = s.right.value = 1;
        Assert.True(EngineHost.Click(s.swithBtn));
        Assert.False(EngineHost.Click(s.swithBtn));
        EngineHost.Run(1f);
        Assert.False(ui.isToolFinished("tool4") || s.on.activeSelf);
        s.bottom.value = 1;
        Assert.True(EngineHost.RunUntil(() => ui.isToolFinished("tool4"), 1f));
        Assert.False(ui.light_image.enabled);
        NoException();
    }

    [Fact]
    public void ABrushWithoutColourDrawsNothingAndOkWithoutColourPaintsWhite()
    {
        Level();
        Assert.True(Drop(t[2]));
        CanvasPaintWindow p = EngineHost.Find<CanvasPaintWindow>();
        // With no colour picked, the brush draws no stroke. OK still finishes tool3 and leaves the
        // canvas white.
        Mode(p, 0);
        Scribble();
        Assert.Empty(p.painter.strokes);
        Assert.True(EngineHost.Click(p.Ok));
        Assert.Equal(Color.white, ui.canvasPaint.color);
        Assert.True(ui.isToolFinished("tool3"));
        NoException();
    }
}
