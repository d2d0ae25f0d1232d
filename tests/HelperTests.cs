/*
 * Checks several small game helpers through the engine host: a wheel of six figure slots turned by
 * vertical swipes inside its box, tool panels that slide and raise their events afterwards, a
 * sprite lookup by name and a list bank, the split of an animation event string, the sound and
 * shake of two button scripts, and a plate that slides in, takes items and clears them on the way
 * out. Swipe drives the pointer for one press frame and one release frame, and Played looks
 * through the AudioManager's sources for a playing clip by name.
 */
using System.Linq;
using Bones2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : GameTest
{
    // World x runs -2.8125..2.8125 and y -5..5; screen (540, 960) is the world origin.
    static void Cam()
    {
        Add<Camera>("cam").orthographicSize = 5;
    }

    /// <summary>
    /// With Cam a pixel is 10 / 1920 world units, so dy 50 is about 0.26 units and x 100 lies at
    /// world x (100 - 540) * 10 / 1920, about -2.29, outside the unit box at the origin.
    /// </summary>
    static void Swipe(float x, float dy)
    {
        EngineHost.SetPointer(new Vector2(x, 960), true);
        EngineHost.Step();
        EngineHost.SetPointer(new Vector2(x, 960 + dy), false);
        EngineHost.Step();
    }

    static bool Played(string clip)
    {
        return Object.FindObjectOfType<AudioManager>().GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip && s.clip.name == clip);
    }

    [Fact]
    public void WheelTurnsPerSwipeFromInsideItsBoxWrapsAndReloadsIcons()
    {
        CicrleManager w = null;
        Scene("S", () =>
        {
            Cam();
            w = Add<CicrleManager>("wheel");
            w.box = Box("box", Vector3.zero);
            w.box.size = Vector2.one;
            for (int i = 0; i < 12; i++)
            {
                w.figureIcon.Add(Pic("icon" + i));
            }
            for (int i = 0; i < 6; i++)
            {
                Toggle t = Tog("slot" + i, w.transform);
                FigureItem f = t.gameObject.AddComponent<FigureItem>();
                f.toggle = t;
                // Slots start on indices 1 to 6; index n shows figureIcon[n - 1], as the checks on
                // figureIcon[6] and [11] bear out.
                f.index = i + 1;
                w.figureItem.Add(f);
            }
            GameObject deco = Go("deco");
            deco.SetActive(false);
            NecklaceDecorationUI.Instance = deco.AddComponent<NecklaceDecorationUI>();
        });
        FigureItem[] slot = w.figureItem.ToArray();
        // This swipe starts outside the box, so neither the rotation nor the slots change.
        Swipe(100, 50);
        EngineHost.Run(1f);
        // A 2-pixel move is not taken as a turn: indices, toggles and rotation stay as built.
        Swipe(540, 2);
        Assert.Equal(4, slot[3].index);
        Assert.False(slot[2].toggle.isOn);
        Assert.Equal(0f, w.transform.localEulerAngles.z);
        // A downward swipe plays gears; once settled the wheel stands 60 degrees, one slot of six,
        // from 0, reported as 300, with slot 0 enlarged to 1.15.
        Swipe(540, -50);
        Assert.True(Played("gears"));
        Swipe(540, 2);
        EngineHost.Run(1f);
        Assert.Equal(300f, w.transform.localEulerAngles.z, 3);
        Assert.Equal(new Vector3(1.15f, 1.15f, 1), slot[0].transform.localScale);
        Swipe(540, -50);
        Assert.True(slot[5].toggle.isOn);
        // Turning further reloads the first three slots with 7 to 9, and after three upward swipes
        // the last three hold 10 to 12, each showing the icon at its index minus one.
        Swipe(540, -50);
        Assert.Equal(new[] { 7, 8, 9 }, new[] { slot[0].index, slot[1].index, slot[2].index });
        Assert.Same(w.figureIcon[6], slot[0].GetImage.sprite);
        Swipe(540, 50);
        Swipe(540, 50);
        Swipe(540, 50);
        Assert.Equal(new[] { 10, 11, 12 }, new[] { slot[3].index, slot[4].index, slot[5].index });
        Assert.Same(w.figureIcon[11], slot[5].GetImage.sprite);
        NoException();
    }

    [Fact]
    public void SecondToolPanelsSlideAndRaiseTheirEventsAfterTheSlide()
    {
        SecondTools st = null;
        SecondToolSlide sl = null;
        Scene("S", () =>
        {
            st = Add<SecondTools>("tools");
            sl = Add<SecondToolSlide>("slide");
            sl.group = (RectTransform)Go("group").transform;
            sl.posY = 300;
            sl.orignY = -500;
        });
        EngineHost.RegisterResource("Tools/pen", EngineHost.MakePrefab(new GameObject("pen", typeof(RectTransform))));
        Transform pen = st.loadSecondTools("Tools/pen");
        GameObject comb = Go("comb", st.transform);
        RectTransform rt = (RectTransform)st.transform;
        int popped = 0, hidden = 0;
        st.OnPopTools += () => popped++;
        st.OnHideTools += () => hidden++;
        // OnPopTools fires only after the slide: not at 1.9 s, once by 2.1 s, with the panel at x
        // 390.
        st.popTools();
        EngineHost.Run(1.9f);
        Assert.Equal(0, popped);
        EngineHost.Run(0.2f);
        Assert.Equal(1, popped);
        Assert.Equal(390f, rt.anchoredPosition.x);
        // hideTools(0, false) moves the panel to x -1000 and deactivates both children; the later
        // hideTools(0) after ShowSecondTool("comb") destroys the loaded pen and leaves comb
        // active.
        st.hideTools(0, false);
        EngineHost.Run(1.1f);
        Assert.Equal(1, hidden);
        Assert.Equal(-1000f, rt.anchoredPosition.x);
        Assert.Equal(300f, sl.group.anchoredPosition.y);
        Assert.False(pen.gameObject.activeSelf || comb.activeSelf);
        st.ShowSecondTool("comb");
        st.hideTools(0);
        EngineHost.Run(1.1f);
        Assert.False(pen);
        Assert.True(comb.activeSelf);
        // Disabling the slide snaps its group back to orignY -500; after re-enabling it is still
        // there at 1.4 s and at posY 300 by 2.6 s.
        sl.gameObject.SetActive(false);
        Assert.Equal(-500f, sl.group.anchoredPosition.y);
        sl.gameObject.SetActive(true);
        EngineHost.Run(1.4f);
        Assert.Equal(-500f, sl.group.anchoredPosition.y);
        EngineHost.Run(1.2f);
        Assert.Equal(300f, sl.group.anchoredPosition.y);
        NoException();
    }

    [Fact]
    public void LookupsFindTheirEntries()
    {
        SpriteHolderScript holder = EngineHost.MakePrefab(new GameObject("SpriteMananger")).AddComponent<SpriteHolderScript>();
        holder.Sprites = new[] { Pic("hairA_2"), null, Pic("hairA_3") };
        EngineHost.RegisterResource("Prefab/SpriteMananger", holder.gameObject);
        // With the holder registered under Prefab/SpriteMananger, GetSprite finds a sprite by name
        // past a null entry, and an unknown name gives null.
        Assert.Same(holder.Sprites[2], SpriteManager.GetSprite("hairA_3"));
        Assert.Null(SpriteManager.GetSprite("hairA_4"));
        Add<ListBank>("bank");
        Assert.Equal("1", ListBank.Instance.getListContent(0));
        Assert.Equal(10, ListBank.Instance.getListLength());
    }

    /// <summary>
    /// The string is cut at each $ into event name, parameter and sound; an empty piece, an absent
    /// piece or an empty string gives null, while the int and float parameters pass through
    /// unchanged.
    /// </summary>
    [Theory]
    [InlineData("jump$left$boing", "jump", "left", "boing")]
    [InlineData("jump$$boing", "jump", null, "boing")]
    [InlineData("jump", "jump", null, null)]
    [InlineData("", null, null, null)]
    public void AnimEventSplitsNameParamAndSound(string s, string name, string param, string sound)
    {
        EventData got = null;
        Add<AnimEvent>("anim").onDragonBoneEvent += d => got = d;
        Object.FindObjectOfType<AnimEvent>().OnAnimEvent(new AnimationEvent { stringParameter = s, intParameter = 3, floatParameter = 0.5f });
        Assert.Equal(new[] { name, param, sound }, new[] { got.eventName, got.stringParam, got.sound });
        Assert.Equal(3, got.intParam);
        Assert.Equal(0.5f, got.floatParam);
    }

    [Fact]
    public void LevelButtonAndButtonScalePlaySoundAndShake()
    {
        Button a = Btn("level"), b = Btn("buy");
        a.onClick.AddListener(a.gameObject.AddComponent<LevelButton>().Click);
        b.onClick.AddListener(b.gameObject.AddComponent<ButtonScale>().Click);
        // Both clicks must land; each button plays its own clip, leaves scale one within 0.3 s and
        // is back at one 0.5 s later.
        Assert.True(EngineHost.Click(a) && EngineHost.Click(b));
        Assert.True(Played("levelbutton") && Played("button36"));
        Assert.True(EngineHost.RunUntil(() => a.transform.localScale != Vector3.one && b.transform.localScale != Vector3.one, 0.3f));
        EngineHost.Run(0.5f);
        Assert.Equal(Vector3.one, a.transform.localScale);
        Assert.Equal(Vector3.one, b.transform.localScale);
    }

    [Fact]
    public void PlateSlidesInTakesItsOneItemWithSpinAndSlidesOutClearingIt()
    {
        Plate p = null;
        Scene("S", () =>
        {
            Cam();
            SpriteRenderer r = Sprite("Plate");
            r.sprite = Pic("plate");
            // Scale 25 and a start at x -4, left of the screen edge at -2.8125.
            r.transform.localScale = new Vector3(25, 25, 1);
            r.transform.position = new Vector3(-4, 0, 0);
            p = r.gameObject.AddComponent<Plate>();
            p.col = r.gameObject.AddComponent<BoxCollider2D>();
            p.col.enabled = false;
            p.emptySprite = Sprite("empty").transform;
            p.spritesLayer = Go("Sprites Layer").transform;
            p.showSetSpriteEffect = true;
        });
        bool shown = false, set = false;
        float max = -9;
        p.OnShowEnd += () => shown = true;
        // ShowPlate enables the collider at once and slides the plate to x -1.8125, one unit
        // inside the left edge, overshooting to about -1.4125 before OnShowEnd.
        p.ShowPlate();
        Assert.True(p.col.enabled);
        Assert.True(EngineHost.RunUntil(() => { max = Mathf.Max(max, p.transform.position.x); return shown; }, 1));
        Assert.Equal(-1.8125f, p.transform.position.x, 3);
        Assert.Equal(-1.4125f, max, 2);
        Sprite item = Pic("bandage");
        p.setSpriteInPlate(item, () => set = true);
        // Before capacy is raised the second item is not added, so the layer keeps one child.
        p.setSpriteInPlate(Pic("more"), null);
        Transform got = p.spritesLayer.GetChild(0);
        // At 0.2 s the item is turned and above y 0.5; by 0.6 s it sits on the plate at (-1.8125,
        // 0) unrotated, with its sprite set and its callback run.
        EngineHost.Run(0.2f);
        Assert.NotEqual(0f, got.localEulerAngles.z);
        Assert.True(got.position.y > 0.5f);
        EngineHost.Run(0.4f);
        Assert.True(set);
        Assert.Equal(new Vector3(-1.8125f, 0, 0), got.position);
        Assert.Equal(0f, got.localEulerAngles.z);
        Assert.Same(item, got.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(1, p.spritesLayer.childCount);
        // HidePlate keeps the item for 0.9 s, then by 1.1 s the plate is at -3.8125, two units
        // left of where it was shown, and its layer is empty.
        p.HidePlate();
        EngineHost.Run(0.9f);
        Assert.True(got);
        EngineHost.Run(0.2f);
        Assert.Equal(-3.8125f, p.transform.position.x, 3);
        Assert.Equal(0, p.spritesLayer.childCount);
        int ends = 0;
        // With capacy 2 both items land and both callbacks run, giving 1 + 10 = 11.
        p.capacy = 2;
        p.ShowPlate();
        EngineHost.Run(0.9f);
        p.setSpriteInPlate(item, () => ends++);
        EngineHost.Run(0.2f);
        p.setSpriteInPlate(item, () => ends += 10);
        EngineHost.Run(0.6f);
        Assert.Equal(11, ends);
        Assert.Equal(0f, p.spritesLayer.GetChild(0).localEulerAngles.z);
        NoException();
    }
}
