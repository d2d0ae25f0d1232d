/*
 * Plays the make-up level in Level2_MakeUp, both end to end and in parts. Level loads the
 * textures, registers the eye and mouth pop-ups and builds the scene, filling the ui, role and
 * spot fields that every helper shares. Open saves the level's unlock and waits out the opening
 * animation. Use drags a tool onto a target from At, Pick clicks tab and item toggles, and Close
 * presses a window's ok button. Every test calls Level and then Open before using any tool.
 * Results are read back from GirlRoleManager's renderers and slots and from the indices saved in
 * GameManager.
 */
using System;
using System.Linq;
using System.Reflection;
using Bones2D;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MakeUpTests : GameTest
{
    static GameManager Gm => GameManager.Instance;
    MakeUpUI ui;
    GirlRoleManager role;
    SpriteRenderer spot;
    // Where tool N's own target sits (the hair, tools 1 and 6, is the girl's, near the middle).
    static readonly Vector3[] At = { default, default, new Vector3(300, 0, 0), new Vector3(0, 300, 0), new Vector3(0, -300, 0), new Vector3(-300, 0, 0), default };

    // A toggle carrying an EyeTool/MouthTool (enum: its tab) or an EyeItem/MouthItem/BlusherItem (int: its index).
    static void Opt<T>(Transform p, string name, object v) where T : Component
    {
        // The runtime type of the boxed value picks the field: an int sets "index", and anything
        // else, such as an enum, sets "type". The component must have a public field of that name,
        // or GetField returns null and SetValue throws.
        typeof(T).GetField(v is int ? "index" : "type").SetValue(Tog(name, p).gameObject.AddComponent<T>(), v);
    }

    static T Tool<T>(string name, Transform plate, params Collider2D[] cols) where T : CollisionTriggerTool
    {
        // toolName equals the object name, which is the name Use later passes to getTool. cols
        // holds the colliders the tool is dropped onto.
        GameObject go = Go(name, plate);
        go.AddComponent<UGUIDrag>();
        T t = go.AddComponent<T>();
        t.toolName = name;
        t.cols = cols;
        t.tool_default_Image = Img("icon", go.transform);
        return t;
    }

    void Level()
    {
        // Every path ends in a digit, and p[^1] - '0' turns it into a number that Png uses as the
        // texture width. For example, eyelight_3 is 3 wide and mouthfigureup_5 is 5 wide. The
        // width checks in the tests read these digits back to tell which texture was applied.
        foreach (string p in ("eyeshadow/eyeshadow_1 eyeshadow/eyeshadow_2 eyelashOpen/eyelashOpen_2 eyelight/eyelight_3 smalleyelight/smalleyelight_3 " +
            "smalleyelash/smalleyelash_2 mouthstyle/mouthstyleup_2 mouthstyle/mouthstyledown_2 mouthfigure/mouthfigureup_5 mouthfigure/mouthfiguredown_5 " +
            "smallmouthfigure/smallmouthfigureup_5 smallmouthfigure/smallmouthfiguredown_5 smallmouthstyle/smallmouthstyleup_2 " +
            "smallmouthstyle/smallmouthstyledown_2 blusher/blusher_2").Split(' '))
        {
            Png("Level2/" + p + ".png", p[^1] - '0', 1);
        }
        // The atlas prefab is registered under the resource path "Prefab/SpriteMananger". It holds
        // the later hair stages and the closed eyelash sprite.
        SpriteHolderScript atlas = EngineHost.MakePrefab(new GameObject("atlas")).AddComponent<SpriteHolderScript>();
        atlas.Sprites = "hairA_2 hairA_3 hairA_4 eyelashClose_2".Split(' ').Select(Pic).ToArray();
        EngineHost.RegisterResource("Prefab/SpriteMananger", atlas.gameObject);
        Window<EyeWindow>("EyeWindow", w =>
        {
            // The content fields are read only after Wire(w, ...) has run. Each tab toggle carries
            // its tool type, and each item toggle sits in the content area of its tab.
            Wire(w, w.transform);
            Opt<EyeTool>(w.transform, "lash", EyeToolType.Eyelash);
            Opt<EyeTool>(w.transform, "light", EyeToolType.Eyelight);
            Opt<EyeTool>(w.transform, "shadow", EyeToolType.Eyeshadow);
            Opt<EyeItem>(w.eyelashContent.transform, "lash2", 2);
            Opt<EyeItem>(w.eyelightContent.transform, "light3", 3);
            Opt<EyeItem>(w.eyeshadowContent.transform, "shadow2", 2);
        });
        Window<MouthWindow>("MouthWindow", w =>
        {
            Wire(w, w.transform);
            Opt<MouthTool>(w.transform, "color", MouthToolType.Color);
            Opt<MouthTool>(w.transform, "figure", MouthToolType.Figure);
            Opt<MouthTool>(w.transform, "style", MouthToolType.Style);
            Opt<MouthItem>(w.colorContent.transform, "color3", 3);
            Opt<MouthItem>(w.figureContent.transform, "figure5", 5);
            Opt<MouthItem>(w.styleContent.transform, "style2", 2);
        });
        Scene("Level2_MakeUp", () =>
        {
            Transform c = Canvas();
            Add<Camera>("camera");
            ui = Add<MakeUpUI>("ui", c);
            // Six tools count toward completion: tool1 to tool5, plus tool6, which stays hidden
            // until tool1 is finished.
            ui.m_toolsTotalCount = 6;
            GameObject girl = Go("girl", c);
            girl.AddComponent<Armature>();
            girl.AddComponent<Animator>();
            role = ui.role = girl.AddComponent<GirlRoleManager>();
            Wire(role, girl.transform);
            // The messy hair starts as hairA_1. Its 100 x 100 box is the target of both tool1 and
            // tool6, since At[1] and At[6] are both the origin.
            role.messayhair.Add(Pic("hairA_1"));
            BoxCollider2D hair = role.messayHair.gameObject.AddComponent<BoxCollider2D>();
            hair.size = new Vector2(100, 100);
            // The girl starts inactive; the first test checks that she becomes active only after
            // the opening.
            girl.SetActive(false);
            Transform plate = (ui.toolsPlate = Add<ToolsPlate>("plate", c)).transform;
            // tool6 is a colour DigitalTool that is also treated as a RubTool needing 20 rubs.
            // Use("tool6", 20) therefore finishes it, while 8 moves leave it partly done.
            ui.tool6 = Tool<DigitalTool>("tool6", plate, hair);
            ((DigitalTool)ui.tool6).role = role;
            ((DigitalTool)ui.tool6).type = DigitalTool.DigitalType.Color;
            ((RubTool)ui.tool6).rubCount = 20;
            ui.tool6.gameObject.SetActive(false);
            Wire(ui, c);
            ui.taskBoard.gameObject.AddComponent<Button>();
            Tool<DigitalTool>("tool1", plate, hair);
            // The spot's box sits at At[2] and gets a SpriteRenderer, whose alpha shows tool2's
            // progress. tool2 needs 5 rubs.
            BoxCollider2D box = Box("spot", At[2], c);
            spot = box.gameObject.AddComponent<SpriteRenderer>();
            Tool<PuffTool>("tool2", plate, box).rubCount = 5;
            Transform[] path = { c, c, c, c };
            Tool<EyePaintTool>("tool3", plate, Box("eyes", At[3], c)).trans = path;
            Tool<MouthPaintTool>("tool4", plate, Box("lips", At[4], c)).trans = path;
            Tool<BlusherTool>("tool5", plate, Box("cheeks", At[5], c)).trans = path;
            GameObject panel = Go("Blusher", ui.secondTool.transform);
            panel.SetActive(false);
            Opt<BlusherItem>(panel.transform, "blush2", 2);
            // The lock is put on the ui object itself, as a video-type lock with id level2 and the
            // ui as its controller. Open saves the unlock for this icon.
            LockIcon icon = ui.gameObject.AddComponent<LockIcon>();
            icon.id = "level2";
            icon.type = LockType.isNeedVideo;
            icon.lockImage = Go("chain", c);
            icon.controller = ui;
        });
    }

    // The saved unlock the lock icon reads; the opening animation then brings the girl and the tools.
    void Open()
    {
        // The scene holds a single LockIcon. The 2.5 s run covers the opening, after which the
        // tests expect OpenAnim to have been destroyed and the girl to be active.
        UnlockManager.instance.SaveSideIconUnlock(EngineHost.Find<LockIcon>());
        EngineHost.Run(2.5f);
    }

    // Drags a tool onto its own target, or onto tool `on`'s.
    void Use(string tool, int moves, float wait = 0.5f, int on = 0)
    {
        // tool6 is read straight from ui.tool6, while every other tool is looked up by name
        // through getTool.
        BaseTool t = tool == "tool6" ? ui.tool6 : ui.getTool(tool);
        // Without `on`, the last digit of the tool name picks the target: "tool3" drags to At[3] =
        // (0, 300, 0). With on = 3, tool4 lands on the eyes instead. The drag starts and ends at
        // the same point and makes `moves` moves; the rub checks count each move as one rub.
        Vector3 at = At[on > 0 ? on : tool[^1] - '0'];
        Assert.True(EngineHost.Drag(t.gameObject, at, at, moves));
        EngineHost.Run(wait);
    }

    void Pick(string picks)
    {
        // Passing true includes inactive toggles, so panels that are not shown yet are searched
        // too. The array is collected once, before any click.
        Toggle[] all = GameObject.Find("/Canvas").GetComponentsInChildren<Toggle>(true);
        foreach (string p in picks.Split(' '))
        {
            // Each pick first clicks its tab, which is the name with trailing digits removed
            // ("lash2" becomes "lash"), then the item itself. One step follows each click.
            foreach (string n in new[] { p.TrimEnd("0123456789".ToCharArray()), p })
            {
                Assert.True(EngineHost.Click(all.First(t => t.name == n)));
                EngineHost.Step();
            }
        }
        EngineHost.Run(0.2f);
    }

    static void Close(PopWindow w)
    {
        // Each pop-up has a public field named ok that holds its Button. Reflection reaches it
        // without knowing the window's type.
        Assert.True(EngineHost.Click((Button)w.GetType().GetField("ok").GetValue(w)));
        EngineHost.Run(0.7f);
    }

    /// <summary>
    /// The `new` modifier hides the base class's NoException. This version fails on any log that
    /// starts with "Exception" or contains "cannot load".
    /// </summary>
    static new void NoException() => Assert.DoesNotContain(EngineHost.Logs, l => l.StartsWith("Exception") || l.Contains("cannot load"));

    [Fact]
    public void TheUnlockedLevelIsMadeUpStepByStepAndEndsOnTheMap()
    {
        Level();
        EngineHost.Run(0.5f);
        Assert.Null(ui.OpenAnim.AnimationState.current);
        Assert.False(role.gameObject.activeSelf);
        Open();
        Assert.True(ui.OpenAnim == null && role.gameObject.activeSelf);
        // 151 moves finish the comb: the hair reaches hairA_4, tool1 hides and tool6 appears.
        Use("tool1", 151);
        Assert.Equal("hairA_4", role.messayHair.sprite.name);
        Assert.True(ui.tool6.gameObject.activeSelf && !ui.getTool("tool1").gameObject.activeSelf);
        Use("tool6", 20);
        // After tool6's 20 rubs the messy hair is fully transparent, the back hair is fully opaque
        // and the body shows display index 1.
        Assert.Equal((0f, 1f, 1), (role.messayHair.color.a, role.hairBack.color.a, role.body.displayIndex));
        Use("tool2", 5);
        Assert.True(spot.color.a <= 0);
        Use("tool3", 2, 2f);
        EyeWindow eye = EngineHost.Find<EyeWindow>();
        Pick("lash2 light3 shadow2");
        // Three pointer samples at (500, 900): down, down, then up. They leave one stamp, and the
        // paint canvas's texture becomes the left eyeshadow.
        foreach (bool down in new[] { true, true, false })
        {
            EngineHost.SetPointer(new Vector3(500, 900, 0), down);
            EngineHost.Step();
        }
        Close(eye);
        Texture shadow = role.eyeShadowLeft.texture;
        Assert.Single(eye.paintCanvas.stamps);
        Assert.Same(eye.paintCanvas.canvasMat.mainTexture, shadow);
        // Width 2 comes from eyelashOpen_2 and width 3 from eyelight_3, through the digits at the
        // ends of their names.
        Assert.Equal((2, 3, 1), (role.eyelash.texture.width, role.eyelight.sprite.texture.width, role.eyeshadowLeftSlot.displayIndex));
        Use("tool4", 2, 2f);
        Pick("color3 style2 figure5");
        Close(EngineHost.Find<MouthWindow>());
        // Both lips show mouth figure 5. The colour pick switches the upper lip to the shared hsv
        // material with a hue of 324.
        Assert.Equal((5, 5), (role.lipUp.texture.width, role.lipDown.texture.width));
        Assert.Same(role.hsv, role.lipUp.material);
        Assert.Equal(324f, role.hsv.GetFloat("_Hue"));
        Use("tool5", 2, 3f);
        Assert.True(EngineHost.Click(EngineHost.Find<BlusherItem>().GetComponent<Toggle>()));
        Assert.True(EngineHost.Click(ui.secondToolOk));
        EngineHost.Run(3f);
        Assert.Equal((1, 2), (role.blusherSlot.displayIndex, role.blusher.sprite.texture.width));
        Assert.NotNull(GameObject.Find("particles_finishlevel"));
        EngineHost.Run(4f);
        Assert.Equal(("Loading", "Map"), (EngineHost.ActiveScene, LoadingManager.SCENE_NAME));
        // Expected saved indices: lash 2, eye figure 3 (from light3), lip colour 3, lip figure 5,
        // lip style 0 (figure5 was picked after style2) and blusher 2.
        Assert.Equal((2, 3, 3, 5, 0, 2), (Gm.eyeLashIndex, Gm.eyeFigureIndex, Gm.lipColorIndex, Gm.lipFigureIndex, Gm.lipStyleIndex, Gm.blusherIndex));
        Assert.Same(shadow, Gm.eyeshadowTexture);
        EngineHost.SetPersistentDataPath(Application.persistentDataPath);
        GameData.Instance.loadDatas();
        // The data are reloaded from the persistent path, and finishing this level raises
        // MaxAvailableId to 2.
        Assert.Equal(2, GameData.Instance.MaxAvailableId);
        NoException();
    }

    [Fact]
    public void RubCountsAcrossDragsDriveTheHairSpritesUntilTheCombGivesWayToTheColour()
    {
        Level();
        Open();
        string[] seen = new string[5];
        int i = 0;
        // Moves per drag are 30, 1, 59, 1, 59, giving running totals of 30, 31, 90, 91 and 150.
        // The sprite reads hairA_1 at 30, hairA_2 from 31 and hairA_3 from 91. At 150 tool1 is
        // still unfinished, and move 151 finishes it and shows tool6.
        foreach (int moves in new[] { 30, 1, 59, 1, 59 })
        {
            Use("tool1", moves);
            seen[i++] = role.messayHair.sprite.name;
        }
        Assert.Equal(new[] { "hairA_1", "hairA_2", "hairA_2", "hairA_3", "hairA_3" }, seen);
        Assert.False(ui.isToolFinished("tool1") || ui.tool6.gameObject.activeSelf);
        Use("tool1", 1);
        Assert.True(ui.isToolFinished("tool1") && ui.tool6.gameObject.activeSelf);
        Use("tool6", 8);
        // Eight of tool6's 20 rubs leave the messy hair at alpha 1 - 8/20 = 0.6 and the back hair
        // at 8/20 = 0.4, with the tool not yet finished.
        Assert.Equal(0.6f, role.messayHair.color.a, 3);
        Assert.Equal(0.4f, role.hairBack.color.a, 3);
        Assert.False(ui.isToolFinished("tool6"));
        NoException();
    }

    [Fact]
    public void ClearingTheEyeWindowDropsItsPicksAndClosingItByTheManagerStillAppliesIt()
    {
        // BackWindow is registered so that the delete button's confirmation can open.
        Window<BackWindow>("BackWindow", w => Wire(w, w.transform));
        Level();
        Open();
        Use("tool3", 2, 2f);
        Pick("lash2");
        // Delete followed by yes clears lash2. light3 is then picked again.
        Assert.True(EngineHost.Click(EngineHost.Find<EyeWindow>().delete));
        EngineHost.Run(0.6f);
        Assert.True(EngineHost.Click(EngineHost.Find<BackWindow>().yes));
        EngineHost.Run(0.7f);
        Pick("light3");
        Assert.False(ui.isToolFinished("tool3"));
        // Closing through PopWindowMgr instead of the ok button still finishes tool3 and applies
        // the picks: lash index 0 with no texture, and figure 3.
        PopWindowMgr.Instance.Close("EyeWindow");
        EngineHost.Run(0.7f);
        Assert.True(ui.isToolFinished("tool3"));
        Assert.Equal((0, 3), (Gm.eyeLashIndex, Gm.eyeFigureIndex));
        Assert.Null(role.eyelash.texture);
        Assert.Equal(3, role.eyelight.sprite.texture.width);
        NoException();
    }

    [Theory]
    [InlineData("color3 figure5 style2", 2, false)]
    [InlineData("color3", 9, true)]
    public void AMouthStyleKeepsItsOwnColoursWhileAColourAloneTintsTheGirlsLips(string picks, int width, bool tinted)
    {
        Level();
        Open();
        Use("tool4", 2, 2f);
        Pick(picks);
        Close(EngineHost.Find<MouthWindow>());
        // A colour together with figure and style gives a 2-wide upper lip that keeps its own
        // material. A colour alone gives a 9-wide texture with the hsv material.
        Assert.Equal(width, role.lipUp.texture.width);
        Assert.Equal(tinted, role.lipUp.material == role.hsv);
        Assert.True(ui.isToolFinished("tool4"));
        NoException();
    }

    [Fact]
    public void TheLipstickOnTheEyesOpensNothingAndClearingTheMouthWindowDropsEveryPick()
    {
        Window<BackWindow>("BackWindow", w => Wire(w, w.transform));
        Level();
        Open();
        // With on = 3 the lipstick is dragged onto the eyes, and no mouth window opens.
        Use("tool4", 2, 2f, 3);
        Assert.Null(EngineHost.Find<MouthWindow>());
        Use("tool4", 2, 2f);
        MouthWindow mouth = EngineHost.Find<MouthWindow>();
        // A style drops the figure, so each is cleared in a round of its own.
        foreach (string picks in new[] { "color3 figure5", "style2" })
        {
            Pick(picks);
            Assert.NotNull(mouth.lipUp.sprite);
            Assert.True(EngineHost.Click(mouth.delete));
            EngineHost.Run(0.6f);
            Assert.True(EngineHost.Click(EngineHost.Find<BackWindow>().yes));
            EngineHost.Run(0.7f);
            // Each clear sets all three lip indices back to 0 and leaves the window's lip preview
            // with no sprite and no material.
            Assert.Equal((0, 0, 0), (Gm.lipColorIndex, Gm.lipFigureIndex, Gm.lipStyleIndex));
            Assert.True(mouth.lipUp.sprite == null && mouth.lipUp.material == null);
        }
        NoException();
    }
}
