/*
 * Checks that the dress-up scene and the ending scenes put back the outfit and make-up stored on
 * GameManager, and that picking a part rewrites those stored indices. Rig builds a character
 * component and fills its public fields by reflection, Files lays out PNGs whose width equals the
 * index in their name, and W reads that width back, so an assertion on widths tells which file
 * each part loaded. DressUp and Endings load their scene with Files already in place and finish
 * with Done, which fails on logged exceptions or load errors. Tests set GameManager indices before
 * loading and read them back after the Set calls.
 */
using System;
using System.Linq;
using Bones2D;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class DressTests : GameTest
{
    static GameManager Gm => GameManager.Instance;

    // A character on an Armature with every part its script is wired to; a SpriteFrame sits in the slot named after it.
    static T Rig<T>(string name) where T : MonoBehaviour
    {
        GameObject go = Go(name);
        go.AddComponent<Armature>();
        T c = go.AddComponent<T>();
        // Ordering by !EndsWith("Slot") sorts false first, so fields ending in Slot are handled
        // before any other field, and their child objects exist when a SpriteFrame field looks up
        // the slot of the same name; a SpriteFrame with no such slot, and every other part, hangs
        // off the character root instead.
        foreach (var f in typeof(T).GetFields().OrderBy(f => !f.Name.EndsWith("Slot")))
        {
            Type t = f.FieldType;
            Slot s = go.GetComponentsInChildren<Slot>(true).FirstOrDefault(x => x.name == f.Name + "Slot" && t == typeof(SpriteFrame));
            // Materials get a new material with a null shader, textures a 9x9 Texture2D, and
            // components a new child object carrying that component type; fields of any other type
            // keep their defaults.
            if (t == typeof(Material)) f.SetValue(c, new Material((Shader)null));
            else if (t == typeof(Texture)) f.SetValue(c, new Texture2D(9, 9));
            else if (t.IsSubclassOf(typeof(Component))) f.SetValue(c, Go(f.Name, s ? s.transform : go.transform).AddComponent(t));
        }
        return c;
    }

    // Streaming-asset PNGs whose width tells which file landed: the index, +10 for a lower lip.
    static void Files()
    {
        foreach (string p in ("Level3/top/top_1 Level3/top/top_2 Level3/top/top_5 Level3/down/down_1 Level3/down/down_2 Level3/down/down_3 Level3/dress/dress_3 " +
            "Level3/dress/dress_4 Level3/dress/dress_6 Level3/bag/bag_2 Level3/bag/bag_4 Level3/shoes/shoes_3 Level3/shoes/shoes_5 Level2/blusher/blusher_2 " +
            "Level2/smalleyelight/smalleyelight_3 Level2/smalleyelash/smalleyelash_4 Level2/smallmouthfigure/smallmouthfigureup_5 " +
            "Level2/smallmouthfigure/smallmouthfiguredown_5 Level2/smallmouthstyle/smallmouthstyleup_3 Level2/smallmouthstyle/smallmouthstyledown_3").Split(' '))
        {
            // p[^1] - '0' reads only the last digit, so an index above 9 would not fit; edown
            // matches the two lower-lip paths (figuredown, styledown) but not Level3/down, so
            // smallmouthfiguredown_5 gets width 15 and down_2 width 2, each with height 1.
            Png(p + ".png", p[^1] - '0' + (p.Contains("edown") ? 10 : 0), 1);
        }
    }

    /// <summary>
    /// A part that is neither a SpriteRenderer nor a SpriteFrame is cast to SpriteMesh, so another
    /// type throws InvalidCastException, and a SpriteRenderer with no sprite throws
    /// NullReferenceException; empty parts are therefore checked with Assert.Null on sprite or
    /// texture instead.
    /// </summary>
    static int W(object part) => part is SpriteRenderer r ? r.sprite.texture.width : part is SpriteFrame f ? f.texture.width : ((SpriteMesh)part).texture.width;

    /// <summary>
    /// activeSelf ignores the parents, so a slot counts as on even under an inactive object; the
    /// tests use activeInHierarchy where the whole chain matters.
    /// </summary>
    static bool On(Component c) => c.gameObject.activeSelf;

    static void Done()
    {
        // Gives the scene 0.2 s of game time, then fails if any log line starts with Exception or
        // mentions cannot load.
        EngineHost.Run(0.2f);
        Assert.DoesNotContain(EngineHost.Logs, l => l.StartsWith("Exception") || l.Contains("cannot load"));
    }

    static RoleDressManager DressUp()
    {
        Files();
        RoleDressManager r = null;
        Scene("Level3_DressUp", () => r = Rig<RoleDressManager>("girl"));
        Done();
        return r;
    }

    [Fact]
    public void DressUpReappliesTheStoredDressLastAndAPickedTopTakesItsPlace()
    {
        // Each stored index matches a PNG from Files, so dress, bag and shoes should read back
        // widths 4, 2 and 3.
        Gm.dressIndex = 4;
        Gm.bagIndex = 2;
        Gm.shoesIndex = 3;
        RoleDressManager r = DressUp();
        Assert.Equal((4, 2, 3), (W(r.dress), W(r.bag), W(r.shoes)));
        Assert.Same(r.spriteDefault, r.dress.material);
        Assert.True(r.dress.gameObject.activeInHierarchy && r.bag.gameObject.activeInHierarchy);
        Assert.False(On(r.topSlot) || On(r.downSlot) || On(r.clothesSlot) || On(r.shoesSlot));
        // Picking top 5 replaces the dress: dressIndex drops to 0, the top reads width 5 and the
        // bottom falls back to down_1, so dressDownIndex becomes 1.
        r.SetTop(5);
        Done();
        Assert.False(On(r.dressSlot));
        Assert.True(r.top.gameObject.activeInHierarchy && r.down.gameObject.activeInHierarchy);
        Assert.Equal((0, 5, 1), (Gm.dressIndex, Gm.dressUpIndex, Gm.dressDownIndex));
        Assert.Equal((5, 1), (W(r.top), W(r.down)));
    }

    [Fact]
    public void ABottomPullsInTopOneADressClearsBothAndIndexZeroChangesNothing()
    {
        RoleDressManager r = DressUp();
        Assert.Null(r.top.texture);
        // Picking bottom 2 with no top also brings in top 1, so both widths and both indices read
        // 1 and 2.
        r.SetDown(2);
        Done();
        Assert.Equal((1, 2), (Gm.dressUpIndex, Gm.dressDownIndex));
        Assert.Equal((1, 2), (W(r.top), W(r.down)));
        // A dress zeroes both the top and bottom indices and turns their slots off.
        r.SetDress(3);
        Done();
        Assert.Equal((0, 0, 3), (Gm.dressUpIndex, Gm.dressDownIndex, Gm.dressIndex));
        Assert.False(On(r.topSlot) || On(r.downSlot));
        Assert.True(On(r.dressSlot));
        // Index 0 is ignored for every part: the dress keeps 3 with its slot on, while bag and
        // shoes, never picked, stay empty.
        r.SetTop(0);
        r.SetDown(0);
        r.SetDress(0);
        r.SetBag(0);
        r.SetShoes(0);
        Done();
        Assert.Equal((0, 0, 3, 0, 0), (Gm.dressUpIndex, Gm.dressDownIndex, Gm.dressIndex, Gm.bagIndex, Gm.shoesIndex));
        Assert.True(On(r.dressSlot) && !On(r.topSlot));
        Assert.Equal(3, W(r.dress));
        Assert.Null(r.bag.texture);
        Assert.Null(r.shoes.sprite);
    }

    // The ending characters: two outfits, three make-up rigs (the opening one set up by its animation event) and the boy.
    static (MonoBehaviour[], dynamic[], RoleAnimationManager) Endings()
    {
        Files();
        MonoBehaviour[] outfits = null;
        // The make-up classes share member names but no common type here, so dynamic lets one loop
        // read blusher, lipUp and the rest from each.
        dynamic[] looks = null;
        RoleAnimationManager boy = null;
        Scene("Ending", () =>
        {
            outfits = new MonoBehaviour[] { Rig<EndRoleDressManager>("end"), Rig<Level6EndDress>("end6") };
            looks = new dynamic[] { Rig<EndingMakeUpManager>("look"), Rig<MakeUpMangaer>("look2"), Rig<OpenAnimManager>("open") };
            boy = Add<SkeletonAnimation>("boy").gameObject.AddComponent<RoleAnimationManager>();
        });
        // SetMakeUp is called after the scene is built and before Done, so the opening rig is made
        // up by the time the checks run.
        looks[2].SetMakeUp();
        Done();
        return (outfits, looks, boy);
    }

    [Fact]
    public void EndingsReapplyTheStoredOutfitAndMakeUpAndTheBoyReacts()
    {
        // Expected widths: top 2, bottom 3, bag 4, shoes 5 on each outfit; blusher 2, eye figure
        // 3, lash 4, lip figure 5 on each look, with the lower lip at 5 + 10 = 15 from the edown
        // rule in Files.
        Gm.dressUpIndex = 2;
        Gm.dressDownIndex = 3;
        Gm.bagIndex = 4;
        Gm.shoesIndex = 5;
        Gm.blusherIndex = 2;
        Gm.eyeFigureIndex = 3;
        Gm.eyeLashIndex = 4;
        Gm.lipFigureIndex = 5;
        // Colour 7 should put the hsv material on the lower lip with hue 186, saturation 1.56 and
        // value 1.
        Gm.lipColorIndex = 7;
        Texture shadow = Gm.eyeshadowTexture = new Texture2D(7, 7);
        var (outfits, looks, boy) = Endings();
        foreach (dynamic o in outfits)
        {
            Assert.Equal((2, 3, 4, 5), (W(o.top), W(o.down), W(o.bag), W(o.shoes)));
            Assert.Null(o.dress.sprite);
            Assert.False(On(o.clothesSlot));
        }
        foreach (dynamic m in looks)
        {
            Assert.Equal((2, 3, 4, 5, 15), (W(m.blusher), W(m.eyelight), W(m.eyelash), W(m.lipUp), W(m.lipDown)));
            Assert.Same(shadow, m.eyeShadowLeft.texture);
            Assert.Same(shadow, m.eyeShadowRight.texture);
            // The right eye shares the left eye's texture and is mirrored by a negative x scale.
            Assert.True(m.eyeShadowRight.transform.localScale.x < 0);
            Assert.Same(m.hsv, m.lipDown.material);
            Assert.Equal((186f, 1.56f, 1f), (m.hsv.GetFloat("_Hue"), m.hsv.GetFloat("_Saturation"), m.hsv.GetFloat("_Value")));
        }
        var state = boy.GetComponent<SkeletonAnimation>().state;
        Assert.Equal("stand_by", state.current.animationName);
        // Sad switches at once to sad and is back on a looping stand_by within 1.1 s; Happy is
        // still on happy 1.5 s in and back on stand_by by 2.1 s.
        boy.StartCoroutine(boy.Sad());
        Assert.Equal("sad", state.current.animationName);
        EngineHost.Run(1.1f);
        Assert.True(state.current.loop && state.current.animationName == "stand_by");
        boy.StartCoroutine(boy.Happy());
        EngineHost.Run(1.5f);
        Assert.Equal("happy", state.current.animationName);
        EngineHost.Run(0.6f);
        Assert.Equal("stand_by", state.current.animationName);
    }

    [Fact]
    public void EndingsShowAStoredDressInsteadOfTopAndBottom()
    {
        Gm.dressIndex = 6;
        foreach (dynamic o in Endings().Item1)
        {
            Assert.Equal(6, W(o.dress));
            Assert.Null(o.top.sprite);
            Assert.False(On(o.topSlot) || On(o.downSlot));
        }
        // Loading the endings leaves the stored choice as it was: top and bottom stay 0 and the
        // dress stays 6.
        Assert.Equal((0, 0, 6), (Gm.dressUpIndex, Gm.dressDownIndex, Gm.dressIndex));
    }

    /// <summary>
    /// Style 3 beats figure 5 and colour 7, giving width 3 untinted; figure 5 alone gives 5
    /// untinted; colour 7 alone leaves width 9, matching the 9x9 textures Rig puts in Texture
    /// fields rather than any PNG from Files, and tints the upper lip with hue 186.
    /// </summary>
    [Theory]
    [InlineData(3, 5, 7, 3, false)]
    [InlineData(0, 5, 0, 5, false)]
    [InlineData(0, 0, 7, 9, true)]
    public void LipStyleWinsOverFigureOverColourAndOnlyAColourTints(int style, int figure, int colour, int upWidth, bool tinted)
    {
        Gm.lipStyleIndex = style;
        Gm.lipFigureIndex = figure;
        Gm.lipColorIndex = colour;
        foreach (dynamic m in Endings().Item2)
        {
            Assert.Equal(upWidth, W(m.lipUp));
            Assert.Same(tinted ? m.hsv : m.spriteDefault, m.lipUp.material);
            Assert.Equal(tinted ? 186f : 0f, m.hsv.GetFloat("_Hue"));
        }
    }
}
