/*
 * Plays level 1, the necklace, from its opening to the map. Level loads the textures, registers
 * the decoration and potion pop-ups, and builds the scene with six tools that are all dropped onto
 * the single target at Spot. Pick, Decorate, Pour and Potion drive the pickers, the gem decoration
 * and the potion mixing. The tests run Three, then Decorate, then Potion; the potion tool is
 * refused until the gem is decorated. Results are read through sprite widths, which Level makes
 * different for every texture, and through the finish count, GameData and the scene switch.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NecklaceTests : GameTest
{
    /// <summary>
    /// This is the one point every tool is dropped on, and the target box sits there.
    /// </summary>
    static readonly Vector3 Spot = new Vector3(0, 300, 0);
    NecklaceUI ui;
    /// <summary>
    /// picks[panel, i] is item i + 1 of the Necklace, SmallDiamond or BigDiamond panel.
    /// </summary>
    readonly Toggle[,] picks = new Toggle[3, 3];

    static T Tool<T>(string name, Transform parent, Collider2D target) where T : CollisionTriggerTool
    {
        GameObject go = Go(name, parent);
        go.AddComponent<UGUIDrag>();
        T t = go.AddComponent<T>();
        t.toolName = name;
        t.cols = new[] { target };
        // childCount already includes the new tool, so the first tool sits at 150 - 450 = -300 and
        // each later one sits 150 further right.
        go.transform.localPosition = new Vector3(150 * parent.childCount - 450, -400, 0);
        return t;
    }

    static Toggle Item<T>(string name, Transform parent, int index) where T : MonoBehaviour
    {
        Toggle t = Tog(name, parent);
        T item = t.gameObject.AddComponent<T>();
        // Reflection sets the index, so T must declare a public field named index.
        typeof(T).GetField("index").SetValue(item, index);
        return t;
    }

    /// <summary>
    /// A texture's width identifies it, because every texture Level loads has a different width.
    /// </summary>
    static int W(SpriteRenderer r) => r.sprite.texture.width;

    /// <summary>
    /// Fails on any log that starts with "Exception" or contains "cannot load".
    /// </summary>
    static void NoFault() => Assert.DoesNotContain(EngineHost.Logs, l => l.StartsWith("Exception") || l.Contains("cannot load"));

    // The level scene and its two pop-ups; each image is 10 x its folder's place + its index wide.
    void Level()
    {
        string[] f = "necklace/necklace_ smallDiamond/smallgem_ bigDiamond/gem_ bigNeclace/BigNecklace_ diamond/diamond_ light/diamondLight_ mask/diamondBG_ diamondlight/diamondLight_ figure/figure_ diamondDecorate/decorate_ color/colour_ colormask/diamondmask_".Split(' ');
        for (int k = 0; k < 12; k++)
        {
            for (int i = 1; i <= 3; i++)
            {
                // Folder k, image i is 10 * k + i wide. For example, necklace_2 is 2 wide,
                // smallgem_2 is 12 and gem_2 is 22. The colormask images (k = 11) are loaded as
                // .jpg.
                Png("Level1/" + f[k] + i + (k == 11 ? ".jpg" : ".png"), 10 * k + i, 1);
            }
        }
        Window<NecklaceDecorationUI>("NecklaceDecorationUI", w =>
        {
            Wire(w, w.transform);
            // The decorated gem the window copies onto the necklace.
            Array.ForEach(new[] { w.diamond, w.lightSp, w.diamondLight, w.figure, w.decorate }, r => r.transform.SetParent(w.objectClone.transform));
            Btn("colour", w.colorObj.transform);
            Paint paint = w.paintObj.AddComponent<Paint>();
            paint.paintCanvas = w.paint;
            paint.tempPaintCanvas = w.tempPaint;
            // The gem, figure and decoration toggles all have index 3, so clicking every toggle
            // picks the _3 images.
            Item<DiamondItem>("gem", w.transform, 3);
            foreach (FigureItem.FigureType k in new[] { FigureItem.FigureType.Figure, FigureItem.FigureType.Decration })
            {
                Toggle t = Item<FigureItem>(k.ToString(), w.transform, 3);
                t.GetComponent<FigureItem>().toggle = t;
                t.GetComponent<FigureItem>().type = k;
            }
            // The colour, paint and finger objects start hidden. Decorate expects the finger to
            // show after 3 s.
            w.colorObj.SetActive(false);
            w.paintObj.SetActive(false);
            w.finger.gameObject.SetActive(false);
        });
        Window<PotionManager>("MagicPotion", w =>
        {
            Wire(w, w.transform);
            // Every PotionDrag targets the pot's 100 x 100 box.
            BoxCollider2D pot = w.pot.gameObject.AddComponent<BoxCollider2D>();
            pot.size = new Vector2(100, 100);
            SkeletonGraphic ske = w.pot.gameObject.AddComponent<SkeletonGraphic>();
            w.potionSprite = new List<Sprite>();
            w.selectImage = new List<Image>();
            // There are four ingredients but only three select images, so at least one ingredient
            // matches no select image and is a wrong pick.
            for (int i = 0; i < 4; i++)
            {
                w.potionSprite.Add(Pic("p" + i));
                if (i < 3)
                {
                    w.selectImage.Add(Img("s" + i, w.transform));
                }
                PotionDrag d = Tool<PotionDrag>("p" + i, w.potionGroup, pot);
                (d.index, d.ske, d.anim_nam) = (i, ske, "pour");
            }
        });
        Scene("Level1_Necklace", () =>
        {
            Transform c = Canvas();
            Add<Camera>("cam").orthographicSize = 960;
            ui = c.gameObject.AddComponent<NecklaceUI>();
            BoxCollider2D target = Box("target", Spot, c);
            ui.toolsPlate = Add<ToolsPlate>("plate", c);
            ui.toolsPlate.transform.localPosition = new Vector3(0, -700, 0);
            ui.secondTool = Add<SecondTools>("second", c);
            string[] panels = { "Necklace", "SmallDiamond", "BigDiamond" };
            for (int p = 0; p < 3; p++)
            {
                Transform panel = Go(panels[p], ui.secondTool.transform).transform;
                for (int i = 0; i < 3; i++)
                {
                    // Item indices start at 1, so picks[p, 2] is item 3.
                    picks[p, i] = Item<NecklaceItem>("item" + i, panel, i + 1);
                }
                panel.gameObject.SetActive(false);
            }
            ui.ok = Btn("ok", ui.secondTool.transform);
            ui.ok.gameObject.SetActive(false);
            ui.taskBoard = (RectTransform)Btn("task", c).transform;
            ui.gameLayer = Add<Native2DLayerScaler>("gameLayer");
            GameObject module = Go("necklacemodule", ui.gameLayer.transform);
            ui.necklaceTrans = module.transform;
            (ui.necklace, ui.smallDiamond, ui.bigDiamond) = (Sprite("n", module.transform), Sprite("s", module.transform), Sprite("b", module.transform));
            module.AddComponent<NecklaceLayer>().diamondlight = Sprite("light", module.transform).gameObject;
            Transform plate = ui.toolsPlate.transform;
            // tool1, tool3 and tool4 are necklace pickers for the three parts, tool2 is the gem,
            // and tool5 is the potion. tool6, the finishing charm, starts inactive and is reached
            // through ui.tool6.
            Tool<NecklaceDrag>("tool1", plate, target).type = NecklaceType.necklace;
            Tool<DiamondDrag>("tool2", plate, target);
            Tool<NecklaceDrag>("tool3", plate, target).type = NecklaceType.smallDiamond;
            Tool<NecklaceDrag>("tool4", plate, target).type = NecklaceType.bigDiamond;
            Tool<PotionTool>("tool5", plate, target).necklaceMoudle = module;
            PotionTool charm = Tool<PotionTool>("tool6", plate, target);
            (charm.type, charm.ske) = (PotionTool.PotionType.Done, Add<SkeletonGraphic>("ske", charm.transform));
            charm.gameObject.SetActive(false);
            ui.tool6 = charm;
            ui.m_toolsTotalCount = 6;
            Wire(ui, c);
            ui.endAnim.gameObject.SetActive(false);
            ui.level6_dialog.SetActive(false);
        });
    }

    bool Use(BaseTool t)
    {
        // The drag goes from the tool to Spot, and the result reports whether the tool accepted
        // it.
        bool used = EngineHost.Drag(t.gameObject, t.transform.position, Spot);
        EngineHost.Run(0.5f);
        return used;
    }

    // Drags a necklace/gem tool onto the girl, picks item i of its panel and confirms; OK shows only after a pick.
    void Pick(string tool, int panel, int i)
    {
        Assert.True(Use(ui.getTool(tool)));
        Assert.False(EngineHost.Click(ui.ok));
        Assert.True(EngineHost.Click(picks[panel, i - 1]));
        EngineHost.Run(0.2f);
        Assert.True(EngineHost.Click(ui.ok));
        EngineHost.Run(1.5f);
    }

    Transform Decorate()
    {
        // While the decoration window is open, canvas1's sorting order is 1; after closing, it is
        // back to 7.
        Assert.True(Use(ui.getTool("tool2")));
        NecklaceDecorationUI w = EngineHost.Find<NecklaceDecorationUI>();
        Assert.Equal(1, ui.canvas1.sortingOrder);
        EngineHost.Run(3f);
        Assert.True(w.finger.gameObject.activeSelf);
        foreach (Toggle t in w.GetComponentsInChildren<Toggle>())
        {
            Assert.True(EngineHost.Click(t));
        }
        Button colour = w.colorObj.GetComponentInChildren<Button>();
        // A listener that calls SetColor(3) is added to the colour button before the button is
        // clicked.
        colour.onClick.AddListener(() => w.SetColor(3));
        Assert.True(EngineHost.Click(colour));
        // Two pointer-down samples and a release at y = 900 leave exactly one stamp.
        foreach (var (x, down) in new[] { (500, true), (540, true), (540, false) })
        {
            EngineHost.SetPointer(new Vector3(x, 900, 0), down);
            EngineHost.Step();
        }
        EngineHost.Run(0.2f);
        // 30 + necklaceIndex is the BigNecklace image (k = 3) for the chosen necklace. 103 is
        // colour_3 (k = 10), 63 is diamondBG_3 (k = 6) and 113 is diamondmask_3 (k = 11).
        Assert.Equal((30 + ui.necklaceIndex, 103, 63, 113), (W(w.necklace), w.paint.sourceTexture.width, w.mask.GetTexture("_MaskTex").width, w.paint.maskTexture.width));
        Assert.Single(w.paint.stamps);
        Assert.False(w.finger.gameObject.activeSelf);
        Assert.True(EngineHost.Click(w.Ok));
        EngineHost.Run(1f);
        Assert.True(w == null);
        Assert.Equal(7, ui.canvas1.sortingOrder);
        Transform clone = ui.necklaceTrans.GetChild(ui.necklaceTrans.childCount - 1);
        // The copy is the necklace module's last child. Its widths 43, 53, 73, 83 and 93 are the
        // _3 images of diamond, light, diamondlight, figure and diamondDecorate.
        Assert.Equal(new[] { 43, 53, 73, 83, 93 }, Array.ConvertAll(clone.GetComponentsInChildren<SpriteRenderer>(), W));
        return clone;
    }

    void Three()
    {
        // The first 2.3 s let the opening finish, and each picker then takes item 2.
        EngineHost.Run(2.3f);
        Pick("tool1", 0, 2);
        Pick("tool3", 1, 2);
        Pick("tool4", 2, 2);
    }

    // Holds ingredient i over the pot for a while before letting go.
    bool Pour(PotionManager p, int i, float hold)
    {
        // Ingredient i is child i of the potion group, and the drag stays over the pot for `hold`
        // seconds before release.
        Transform d = p.potionGroup.GetChild(i);
        bool held = EngineHost.BeginDrag(d.gameObject, d.position);
        EngineHost.MoveDrag(p.pot.position);
        EngineHost.Run(hold);
        EngineHost.EndDrag();
        return held;
    }

    PotionManager Potion()
    {
        Assert.True(Use(ui.getTool("tool5")));
        EngineHost.Run(1f);
        return EngineHost.Find<PotionManager>();
    }

    [Fact]
    public void PlaysTheNecklaceFromTheOpeningToTheMapThroughLoading()
    {
        Level();
        Assert.True(ui.text.gameObject.activeSelf);
        Assert.False(ui.backMap.gameObject.activeSelf);
        Three();
        // The potion tool is refused while the gem is not yet decorated.
        Assert.False(Use(ui.getTool("tool5")));
        Transform gem = Decorate();
        Assert.True(ui.backMap.gameObject.activeSelf && ui.OpenAnim == null);
        // Item 2 of each picker gives widths 2, 12 and 22.
        Assert.Equal((2, 12, 22), (W(ui.necklace), W(ui.smallDiamond), W(ui.bigDiamond)));
        Assert.Equal(4, ui.GetFinishTooCount);
        PotionManager p = Potion();
        for (int i = 0; i < 3; i++)
        {
            // Each required ingredient is found by matching its sprite to select image i, in
            // order. The last one is held 5 s and the others 3 s.
            Assert.True(Pour(p, p.potionSprite.IndexOf(p.selectImage[i].sprite), i < 2 ? 3f : 5f));
        }
        Assert.True(p == null);
        Assert.False(ui.getTool("tool5").gameObject.activeSelf);
        Assert.Equal(5, ui.GetFinishTooCount);
        // MaxAvailableId is still 0 after the potion and after the charm's first 10 s.
        Assert.Equal(0, GameData.Instance.MaxAvailableId);
        Assert.True(Use(ui.tool6));
        EngineHost.Run(1.5f);
        // The charm opens the level6 dialog and adds DiamondShine(Clone) as the gem's last child.
        Assert.True(ui.level6_dialog.activeSelf);
        Assert.Equal("DiamondShine(Clone)", gem.GetChild(gem.childCount - 1).name);
        EngineHost.Run(10f);
        Assert.Equal(0, GameData.Instance.MaxAvailableId);
        EngineHost.Run(3.5f);
        // 3.5 s later the scene is Loading, with Map next, and levelClick[1] is set. Only after
        // reloading does MaxAvailableId read 1.
        Assert.Equal("Loading", EngineHost.ActiveScene);
        Assert.Equal("Map", LoadingManager.SCENE_NAME);
        Assert.True(GameManager.Instance.levelClick[1]);
        EngineHost.SetPersistentDataPath(Application.persistentDataPath);
        GameData.Instance.loadDatas();
        Assert.Equal(1, GameData.Instance.MaxAvailableId);
        NoFault();
    }

    [Fact]
    public void AWrongIngredientGoesBackWhileARightOnePoursLocksAndTurnsTheWater()
    {
        Level();
        Three();
        Decorate();
        PotionManager p = Potion();
        int right = p.potionSprite.IndexOf(p.selectImage[1].sprite);
        int wrong = p.potionSprite.FindIndex(s => !p.selectImage.Exists(i => i.sprite == s));
        Color red = p.water_front.color;
        // The wrong ingredient goes first, then the right one, and both return to where they
        // started. The wrong one stays draggable, with the water colour unchanged and a count of
        // 0. The right one is locked, changes the water colour and raises the count to 1.
        foreach (int i in new[] { wrong, right })
        {
            Transform d = p.potionGroup.GetChild(i);
            Vector3 home = d.localPosition;
            Assert.True(Pour(p, i, 3f));
            Assert.Equal(home, d.localPosition);
            Assert.Equal(i == wrong, d.GetComponent<UGUIDrag>().enabled);
            Assert.Equal(i == wrong, p.water_front.color.Equals(red));
            Assert.Equal(i == wrong ? 0 : 1, p.potionCount);
        }
        // The used select image turns grey, and a second pour of the same ingredient is refused.
        Assert.Equal(Color.gray, p.selectImage[1].color);
        Assert.False(Pour(p, right, 0));
        NoFault();
    }

    [Theory]
    [InlineData("tool1", 0)]
    [InlineData("tool3", 1)]
    [InlineData("tool4", 2)]
    public void EachPickerDressesOnlyItsOwnPartAndOkFinishesOnlyItsTool(string tool, int part)
    {
        Level();
        EngineHost.Run(2.3f);
        Pick(tool, part, 3);
        SpriteRenderer[] parts = { ui.necklace, ui.smallDiamond, ui.bigDiamond };
        for (int i = 0; i < 3; i++)
        {
            // Only the chosen part has a sprite, 10 * part + 3 wide: 3, 13 or 23. The other parts
            // have no sprite.
            Assert.Equal(i == part ? 10 * i + 3 : 0, parts[i].sprite ? W(parts[i]) : 0);
        }
        // necklaceIndex becomes 3 only when the necklace itself was picked; otherwise it stays at
        // 1.
        Assert.Equal(part == 0 ? 3 : 1, ui.necklaceIndex);
        Assert.True(ui.isToolFinished(tool));
        Assert.Equal(1, ui.GetFinishTooCount);
        NoFault();
    }
}
