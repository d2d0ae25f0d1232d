/*
 * Drives the story page and the map scene through the test engine host and checks what a player
 * would see. The story test pages through three screens with a skip button that is refused until
 * just before each page's time. The map tests build the scene with Map(), which stores the manager
 * in the map field; BgOf and Tap read that field, so Map() must run first. Tap records where the
 * marker comes to rest, and Walked checks the order of those spots. The other assertions cover
 * ads, analytics, the loading target and how often the rating pop-up opens.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryMapTests : GameTest
{
    /// <summary>
    /// Checks every AudioSource on the audio manager's object. The result is true only if one of
    /// them has a non-null clip with exactly this name and is playing at the moment of the call.
    /// </summary>
    static bool Played(string clip) => System.Array.Exists(AudioManager.Instance.GetComponents<AudioSource>(),
        s => s.clip != null && s.clip.name == clip && s.isPlaying);

    [Theory]
    [InlineData(0, "Level1_Necklace")]
    [InlineData(1, "Map")]
    public void ThreeSkipsLeadThroughThePagesToLoading(int reached, string target)
    {
        // Per the inline data, a max available id of 0 should send the story to Level1_Necklace
        // after loading, and 1 should send it to Map.
        GameData.Instance.setMaxAvailableId(reached);
        StoryManager story = null;
        Button skip = null;
        Scene("StoryPage", () =>
        {
            story = Add<StoryManager>("story");
            story.story1_sky = Add<SkeletonAnimation>("sky");
            story.story2_anim = Add<SkeletonAnimation>("anim2");
            story.story3_anim = Add<SkeletonAnimation>("anim3");
            story.story1_girl = Go("girl1");
            story.story2_castle = Go("castle2");
            story.story2_bg = Go("bg2");
            story.story3_girl = Go("girl3");
            story.story3_bg = Go("bg3");
            story.text = Add<Text>("text");
            skip = Btn("skip");
            skip.onClick.AddListener(story.ClickSkip);
            story.skip = skip.gameObject;
        });
        // Entry k of pages, of times and of the phrase array all describe story page k.
        GameObject[] pages = { story.story1_girl, story.story2_castle, story.story3_girl };
        float[] times = { 6, 8, 4 };
        for (int page = 0; page < 3; page++)
        {
            // Exactly one page object is active: on page 1 the pattern is {false, true, false}.
            Assert.Equal(new[] { page == 0, page == 1, page == 2 }, System.Array.ConvertAll(pages, p => p.activeSelf));
            Assert.True(Played("story" + (page + 1)));
            // The phrases must match character for character, including the curly apostrophe.
            Assert.StartsWith(new[] { "I’m Rebecca", "So I sneaked", "The witch" }[page], story.text.text);
            // Each page's clock starts when it appears. For page 0 (6 s), a click at 5.8 s must be
            // refused and a click at 6.1 s accepted. The accepted click opens the next page.
            EngineHost.Run(times[page] - 0.2f);
            Assert.False(EngineHost.Click(skip));
            EngineHost.Run(0.3f);
            Assert.True(EngineHost.Click(skip));
        }
        // After the third accepted skip the button hides, and the Loading scene follows within 1.1
        // s.
        Assert.False(skip.gameObject.activeSelf);
        EngineHost.Run(1.1f);
        Assert.Equal("Loading", EngineHost.ActiveScene);
        Assert.Equal(target, LoadingManager.SCENE_NAME);
        NoException();
    }

    /// <summary>
    /// Replaced on every Map() call, so a second visit's assertions see the newly built manager.
    /// </summary>
    MapManager map;

    // The Map scene with its six level buttons (child 1 is the new-level mark) and the rating pop-up.
    void Map()
    {
        // Registers the rating pop-up prefab so the map can open it.
        Wired<RateUS>("RateUs");
        Scene("Map", () =>
        {
            Transform c = Canvas();
            map = Add<MapManager>("map", c);
            map.bgMusic = new AudioClip();
            map.homeBtn = Btn("home", c);
            map.moreGame = Add<MoreGameButton>("more", c);
            // Each of the six levels gets a background sprite bg0..bg5 and a button. The button
            // has two children, "name" at index 0 and "new" at index 1, and "new" starts hidden.
            for (int i = 0; i < 6; i++)
            {
                map.levelBtnBg.Add(Pic("bg" + i));
                Button b = Btn("level" + i, c);
                Go("name", b.transform);
                Go("new", b.transform).SetActive(false);
                map.levelBtns.Add(b);
            }
            map.arrow = Img("arrow", c).rectTransform;
            map.before = Pic("before");
            map.after = Pic("after");
            map.lightObj = Go("light", c);
            map.levelGroup = Go("levels", c);
            map.buildingGroup = Go("buildings", c);
            map.bg = Go("bg", c);
            map.castle = Go("castle", c).transform as RectTransform;
        });
    }

    /// <summary>
    /// Level numbers are 1-based: BgOf(3) reads the sprite of levelBtns[2].
    /// </summary>
    Sprite BgOf(int level) => map.levelBtns[level - 1].GetComponent<Image>().sprite;

    // Taps a level and records every spot the marker rests on until the Loading scene starts.
    List<Vector2> Tap(int level, int other = 0)
    {
        var spots = new List<Vector2>();
        Assert.True(EngineHost.Click(map.levelBtns[level - 1]));
        // A second tap during the first walk must be refused. With other = 0 the short-circuit
        // skips the click entirely.
        Assert.False(other > 0 && EngineHost.Click(map.levelBtns[other - 1]));
        Assert.True(EngineHost.RunUntil(() =>
        {
            // Each distinct position is recorded once, in the order first seen, so spots can also
            // hold positions between the nodes.
            if (!spots.Contains(map.arrow.anchoredPosition)) spots.Add(map.arrow.anchoredPosition);
            return EngineHost.ActiveScene == "Loading";
        }, 10));
        return spots;
    }

    // The marker rested on these spots in this order, the last one where it stays.
    static void Walked(List<Vector2> spots, params float[] xy)
    {
        // Each (x, y) pair must appear after the previous one. IndexOf gives -1 for a missing
        // spot, which fails k > last even for the first pair, since last starts at -1. The final
        // pair must be the last spot recorded.
        int last = -1;
        for (int i = 0; i < xy.Length; i += 2)
        {
            int k = spots.IndexOf(new Vector2(xy[i], xy[i + 1]));
            Assert.True(k > last, "node " + i / 2);
            last = k;
        }
        Assert.Equal(spots.Count - 1, last);
    }

    [Fact]
    public void AnOpenLevelWalksTheMarkerZoomsAndLoadsTheLevel()
    {
        // With max level 2 the test expects level 3 to carry the new mark and level 4 to refuse a
        // click. Before any tap, levels 2, 3 and 4 show backgrounds 1, 3 and 0; after level 3 is
        // tapped it shows background 2.
        Singleton<GameManager>.Instance.SetMaxLevel(2);
        Map();
        Assert.Empty(PluginManager.Instance.shownAds);
        Assert.Equal(new[] { map.levelBtnBg[1], map.levelBtnBg[3], map.levelBtnBg[0] }, new[] { BgOf(2), BgOf(3), BgOf(4) });
        Assert.True(map.levelBtns[2].transform.GetChild(1).gameObject.activeSelf);
        Assert.Same(map.after, map.arrow.GetComponent<Image>().sprite);
        Assert.False(EngineHost.Click(map.levelBtns[3]));
        List<Vector2> spots = Tap(3, 2);
        Assert.Same(map.levelBtnBg[2], BgOf(3));
        // Walking from the default start to level 3 passes four nodes, ending at (-143, 39). The
        // test then expects a 1.5× zoom of the level group, the loading target, the user property
        // and the screen event for level 3.
        Walked(spots, -5f, -191f, 110f, -115f, -30.5f, -19f, -143f, 39f);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), map.levelGroup.transform.localScale);
        Assert.Equal("Level3_DressUp", LoadingManager.SCENE_NAME);
        Assert.Equal("level3_dressup", PluginManager.Instance.userProperties["level"]);
        Assert.Contains(EventHelper.LevelScreenNames[2], PluginManager.Instance.screenEvents);
        Map();
        // On a return visit the marker starts on the last node it walked to.
        Assert.Equal(new Vector2(-143f, 39f), map.arrow.anchoredPosition);
        Assert.Equal(new[] { 2722, 2720 }, PluginManager.Instance.shownAds);
        Assert.True(EngineHost.Click(map.homeBtn));
        EngineHost.Step();
        // After Home is clicked and an interstitial is reported as shown, the audio manager's
        // first source is expected to be playing.
        PluginManager.Instance.RaiseAdShown(AdType.AdTypeInterstitialAds);
        Assert.True(AudioManager.Instance.GetComponent<AudioSource>().isPlaying);
        NoException();
    }

    [Theory]
    [InlineData(3, 1, new[] { -143f, 39f, -30.5f, -19f, 110f, -115f, -5f, -191f })]
    [InlineData(4, 2, new[] { -52f, 118.3f, -143f, 39f, -30.5f, -19f })]
    [InlineData(2, 2, new[] { -30.5f, -19f })]
    public void TheMarkerWalksNodeByNodeFromWhereItStands(int from, int to, float[] path)
    {
        Singleton<GameManager>.Instance.SetMaxLevel(5);
        // curArrowIndex sets the node where the marker starts. From 3 to 1 it walks four nodes
        // back, from 4 to 2 three nodes, and from 2 to 2 it stays on one spot.
        Singleton<GameManager>.Instance.curArrowIndex = from;
        Map();
        float start = Time.time;
        Walked(Tap(to), path);
        // path holds two floats per node, so Length / 4 allows 0.5 s per node: 8 floats means 4
        // nodes and 2 s of walking. The remaining 2 s to 2.2 s pass before Loading starts; when
        // from equals to there is no walk at all.
        float walk = from == to ? 0 : path.Length / 4f;
        Assert.InRange(Time.time - start, walk + 2f, walk + 2.2f);
        NoException();
    }

    [Fact]
    public void RatingOpensOnEveryThirdVisitAndHomeLeavesThroughLoading()
    {
        var opened = new List<int>();
        // Six visits in one test. The rating prompt must open exactly twice, three visits apart.
        for (int visit = 0; visit < 6; visit++)
        {
            Map();
            RateUS rate = EngineHost.Find<RateUS>();
            if (rate != null)
            {
                opened.Add(visit);
                // The more-games button stays hidden while the rating pop-up is open. It shows
                // again once "no" is clicked a frame later.
                Assert.False(map.moreGame.gameObject.activeSelf);
                EngineHost.Step();
                EngineHost.Click(rate.no);
                Assert.True(map.moreGame.gameObject.activeSelf);
            }
            Assert.True(EngineHost.Click(map.homeBtn));
            EngineHost.Step();
            // Leaving by Home always passes through Loading with HomePage as its target.
            Assert.Equal("Loading", EngineHost.ActiveScene);
            Assert.Equal("HomePage", LoadingManager.SCENE_NAME);
        }
        Assert.Equal(3, opened[1] - opened[0]);
        Assert.Equal(2, opened.Count);
        NoException();
    }
}
