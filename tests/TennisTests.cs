/*
 * Builds the level 5 tennis scene by hand and plays its five tool tasks through simulated drags.
 * Level() wires the scene and fills the fields the tests read: the tool array, the targets, the
 * shoes, the plate and the five plasters. It then unlocks the level and waits for the tools to pop
 * in. Rub is the one way the tests drag anything. The tests check the full run back to the map,
 * the ice bag waiting for the shoes, the plasters needing to glow, and the net fading per rub
 * across drags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TennisTests : GameTest
{
    TennnisUI ui;
    /// <summary>
    /// The five tools in plate order. Each Tool call stores its tool at index i.
    /// </summary>
    BaseTool[] t = new BaseTool[5];
    SpriteRenderer net, bruise;
    BoxCollider2D dirty, flatBall;
    ShoesDragTool shoes;
    Plate plate;
    BandageItemDrag[] bands = new BandageItemDrag[5];

    /// <summary>
    /// A 100×100 box collider at a world position, carrying a renderer whose colour and sprite the
    /// tests read back.
    /// </summary>
    static SpriteRenderer Target(string name, float x, float y, Transform c) => Box(name, new Vector2(x, y), c).gameObject.AddComponent<SpriteRenderer>();

    T Tool<T>(Transform plate, int i, params Component[] cols) where T : CollisionTriggerTool
    {
        T tool = Add<T>("tool" + (i + 1), plate);
        tool.toolName = tool.name;
        // Tools are spaced 150 apart, from -300 (i = 0) to 300 (i = 4). They start at scale zero
        // so Level can assert the opening scaled each one to one.
        tool.transform.localPosition = new Vector2(150 * i - 300, 0);
        tool.transform.localScale = Vector3.zero;
        tool.gameObject.AddComponent<UGUIDrag>();
        // Each given component is replaced by the Collider2D on its own object. A component
        // without one yields a null entry.
        tool.cols = System.Array.ConvertAll(cols, x => x.GetComponent<Collider2D>());
        t[i] = tool;
        return tool;
    }

    // A drag from the tool onto the target, held there for n moves, then released.
    static bool Rub(Component tool, Component at, int n = 1)
    {
        // Returns whether the drag could begin, which is false for a tool that cannot yet be
        // dragged. The drag moves n times onto the target's centre, and the 0.7 s run lets the
        // result settle.
        bool ok = EngineHost.BeginDrag(tool.gameObject, tool.transform.position);
        for (int i = 0; i < n; i++)
        {
            EngineHost.MoveDrag(at.transform.position);
        }
        EngineHost.EndDrag();
        EngineHost.Run(0.7f);
        return ok;
    }

    // Level 5 behind its lock; the test's own saved unlock starts the opening, which pops the tools.
    void Level()
    {
        // The volleyball pop-up has a crack collider at (0, 300) and three ball sprites, whose
        // last one is checked after pumping. Wire fills the remaining fields, then the pump button
        // is hidden until the needle has been used on the crack.
        Window<VolleyBallWindow>("Volleyball", w =>
        {
            w.crack = Box("crack", new Vector2(0, 300), w.transform).gameObject;
            w.ballSp = new List<Sprite> { Pic("b1"), Pic("b2"), Pic("b3") };
            Wire(w, w.transform);
            w.pumpBtn.gameObject.SetActive(false);
            NeedleTool n = Add<NeedleTool>("needle", w.transform);
            n.gameObject.AddComponent<UGUIDrag>();
            n.win = w;
            n.pump = w.pumpBtn.gameObject;
            n.cols = new Collider2D[] { w.crack.GetComponent<Collider2D>() };
            Wire(n, n.transform);
        });
        LockIcon icon = null;
        Scene("Level5_Tennis", () =>
        {
            Add<Camera>("cam").orthographicSize = 960;
            Transform c = Canvas();
            ui = Add<TennnisUI>("ui", c);
            Transform tp = (ui.toolsPlate = Add<ToolsPlate>("plate", c)).transform;
            tp.localPosition = new Vector3(0, -700, 0);
            ui.taskBoard = (RectTransform)Btn("task", c).transform;
            // Five tasks in total; each test's expectations on isToolFinished rest on this count.
            ui.m_toolsTotalCount = 5;
            Wire(ui, ui.transform);
            // The ball and the hide object start hidden. The test expects the opening to show hide
            // and the volleyball task to show the ball.
            ui.ball.SetActive(false);
            ui.hide.SetActive(false);
            icon = Add<LockIcon>("lock", c);
            icon.id = "level5";
            icon.type = LockType.isNeedVideo;
            icon.lockImage = Go("chain", icon.transform);
            icon.controller = ui;
            net = Target("net", -300, 500, c);
            CuticonDragTool cut = Tool<CuticonDragTool>(tp, 0, net);
            cut.rubCount = 4;
            cut.net = net;
            cut.netSp = Pic("cut");
            cut.anim = Add<Animator>("anim", c);
            dirty = Box("dirty", new Vector2(0, 500), c);
            shoes = Tool<ShoesDragTool>(tp, 1, dirty);
            shoes.dirtyShoes = dirty.gameObject;
            (shoes.shoes = Sprite("shoes", c)).enabled = false;
            SpriteRenderer r = Sprite("Plate", c);
            plate = r.gameObject.AddComponent<Plate>();
            plate.transform.position = new Vector2(-540, -300);
            plate.col = r.gameObject.AddComponent<BoxCollider2D>();
            plate.col.size = new Vector2(100, 100);
            plate.emptySprite = Sprite("empty", r.transform).transform;
            plate.spritesLayer = Go("layer", r.transform).transform;
            // The bandage tool is created without targets. Its colliders are set after the loop,
            // once the five plasters exist.
            BandageTool bt = Tool<BandageTool>(tp, 2);
            for (int i = 0; i < 5; i++)
            {
                // The plasters sit in a row at the tools' x positions with their renderers off. A
                // bandage rub is expected to show each one, which is then dragged onto the plate.
                SpriteRenderer p = Target("plaster", 150 * i - 300, 0, c);
                p.enabled = false;
                p.gameObject.AddComponent<SpriteDrag>();
                BandageItemDrag b = bands[i] = p.gameObject.AddComponent<BandageItemDrag>();
                b.tool = bt;
                b.plate = plate;
                b.sp = Pic("p");
                b.cols = new Collider2D[] { plate.col };
                (b.glow = Go("glow", p.transform)).SetActive(false);
                b.wound = Go("wound", c);
            }
            bt.cols = System.Array.ConvertAll(bands, b => b.GetComponent<Collider2D>());
            flatBall = Box("flat", new Vector2(300, 200), c);
            Tool<VolleyBallDrag>(tp, 3, flatBall);
            bruise = Target("bruise", 300, 500, c);
            // The ice bag needs three rubs. Its drag starts disabled, and the test expects it to
            // enable once the shoes are clean.
            Tool<IceBagDragTool>(tp, 4, bruise).rubCount = 3;
            t[4].GetComponent<UGUIDrag>().enabled = false;
        });
        // Two seconds behind the lock: the chain shows, no opening animation has started and the
        // back-to-map button is hidden.
        EngineHost.Run(2f);
        Assert.True(icon.lockImage.activeSelf);
        Assert.Null(ui.OpenAnim.AnimationState.current);
        Assert.False(ui.backMap.gameObject.activeSelf);
        UnlockManager.instance.SaveSideIconUnlock(icon);
        Assert.True(EngineHost.RunUntil(() => ui.backMap.gameObject.activeSelf, 5f));
        Assert.False(icon.lockImage.activeSelf);
        Assert.True(ui.hide.activeSelf);
        EngineHost.Run(3f);
        // Three seconds after the opening, every tool has grown from zero to full scale.
        Assert.All(t, x => Assert.Equal(Vector3.one, x.transform.localScale));
    }

    [Fact]
    public void LevelFivePlaysFromItsUnlockThroughFiveTasksBackToTheMap()
    {
        Level();
        // Four moves in one drag reach the net's count of 4, so it fades fully and takes the cut
        // sprite.
        Rub(t[0], net, 4);
        Assert.Equal(0f, net.color.a);
        Assert.Equal("cut", net.sprite.name);

        Rub(t[1], dirty);
        Assert.False(dirty.gameObject.activeSelf);
        Assert.True(shoes.shoes.enabled);

        foreach (BandageItemDrag b in bands)
        {
            Rub(t[2], b);
            Assert.True(b.GetComponent<SpriteRenderer>().enabled);
        }
        // Once all five plasters show, a hint finger appears. Three seconds later the plasters
        // glow and can be dragged onto the plate one by one.
        FingerTool finger = EngineHost.Find<FingerTool>();
        Assert.True(finger.gameObject.activeSelf);
        EngineHost.Run(3f);
        foreach (BandageItemDrag b in bands)
        {
            Assert.True(b.glow.activeSelf);
            Rub(b, plate);
            Assert.False(b.gameObject.activeSelf);
        }
        Assert.False(finger.gameObject.activeSelf);
        Assert.True(ui.isToolFinished("tool3"));

        Rub(t[3], flatBall);
        VolleyBallWindow w = EngineHost.Find<VolleyBallWindow>();
        // Pumping is refused until the needle has been dragged onto the crack.
        Assert.False(EngineHost.Click(w.pumpBtn));
        Rub(w.GetComponentInChildren<NeedleTool>(), w.crack.transform);
        EngineHost.Run(2f);
        // Each pump is accepted once. A click right after it is refused, and 2.1 s later the next
        // pump is accepted. After three pumps the ball shows the third sprite.
        for (int i = 0; i < 3; i++)
        {
            Assert.True(EngineHost.Click(w.pumpBtn));
            Assert.False(EngineHost.Click(w.pumpBtn));
            EngineHost.Run(2.1f);
        }
        Assert.Equal("b3", w.ball.sprite.name);
        EngineHost.Run(1.5f);
        Assert.Null(EngineHost.Find<VolleyBallWindow>());
        Assert.True(ui.ball.activeSelf);

        Assert.True(Rub(t[4], bruise, 3));
        Assert.Equal(0f, bruise.color.a);
        // Finishing the last task raises MaxAvailableId to 5. Reloading the saved data keeps 5, so
        // the value was written to this test's persistent folder.
        Assert.Equal(5, GameData.Instance.MaxAvailableId);
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Loading", 8f));
        Assert.Equal("Map", LoadingManager.SCENE_NAME);
        GameData.Instance.loadDatas();
        Assert.Equal(5, GameData.Instance.MaxAvailableId);
        NoException();
    }

    [Fact]
    public void TheIceBagStaysLockedUntilTheShoesAreClean()
    {
        Level();
        // The drag is refused and the bruise stays opaque until the shoes are cleaned. After that,
        // three rubs finish tool5.
        Assert.False(Rub(t[4], bruise, 3));
        Assert.Equal(1f, bruise.color.a);
        Rub(t[1], dirty);
        Assert.True(Rub(t[4], bruise, 3));
        Assert.True(ui.isToolFinished("tool5"));
        NoException();
    }

    [Fact]
    public void APlasterCannotBeTakenBeforeItGlowsAndOneIsNotEnough()
    {
        Level();
        Rub(t[2], bands[0]);
        // A plaster dropped on the plate before it glows does not show the plate, and the wound
        // stays. After the glow the same drop removes both, but one plaster of five leaves tool3
        // unfinished.
        Rub(bands[0], plate);
        Assert.False(plate.isShowing);
        Assert.True(bands[0].wound.activeSelf);
        EngineHost.Run(2f);
        Assert.True(bands[0].glow.activeSelf);
        Rub(bands[0], plate);
        Assert.False(bands[0].gameObject.activeSelf);
        Assert.False(bands[0].wound.activeSelf);
        Assert.False(ui.isToolFinished("tool3"));
        NoException();
    }

    [Fact]
    public void TheNetFadesPerRubAcrossDragsAndIsCutAtItsCount()
    {
        Level();
        Rub(t[0], net, 3);
        // With a count of 4 each rub takes 0.25 off the alpha, so three rubs leave 0.25. The next
        // drag's first rub reaches the count even though that drag makes three moves, because rubs
        // add up across drags.
        Assert.Equal(0.25f, net.color.a);
        Assert.False(ui.isToolFinished("tool1"));
        Rub(t[0], net, 3);
        Assert.Equal(0f, net.color.a);
        Assert.Equal("cut", net.sprite.name);
        Assert.True(ui.isToolFinished("tool1"));
        NoException();
    }
}
