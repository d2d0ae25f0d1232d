/*
 * Checks the home page: an intro of about 3 s during which no button responds, the play button
 * that spins and leads to the Loading scene with StoryPage as its target, the privacy link, the
 * Rate Us and Store pop-ups that hide the more-games button while open, the reset window that
 * clears GameManager and saved progress, and ads that are not shown after a no-ads purchase, with
 * music that an interstitial pauses unless ads were removed. Home wires the three pop-ups first,
 * builds the scene, and runs 3.2 s of intro unless told not to.
 */
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomePageTests : GameTest
{
    HomePage home;
    AudioClip music = new AudioClip();

    // The HomePage scene, its three pop-ups, and the intro played through (unless told not to).
    void Home(bool intro = true)
    {
        Wired<RateUS>("RateUs");
        Wired<StoreManager>("Store");
        BackWindow back = Wired<BackWindow>("BackWindow");
        back.bg = Sprite("bg", back.transform);
        back.resetGameBg = Pic("reset");
        back.exitGameBg = Pic("exit");
        Scene("HomePage", () =>
        {
            Transform c = Canvas();
            home = Add<HomePage>("home", c);
            home.logo = Btn("logo", c).gameObject.AddComponent<SkeletonGraphic>();
            home.play = Add<SkeletonGraphic>("play", c);
            Buttons(home, c);
            home.moreGame = Add<MoreGameButton>("more", c);
            Add<HomePageManager>("manager").bgMusic = music;
        });
        if (intro)
        {
            EngineHost.Run(3.2f);
        }
    }

    static AudioSource BgMusic => AudioManager.Instance.GetComponent<AudioSource>();

    [Fact]
    public void PlaySpinsAndLoadsTheStoryThroughLoadingTwoSecondsLater()
    {
        Home();
        // Clicking play disables the button and sets LoadingManager.SCENE_NAME to StoryPage; the
        // scene is still HomePage at 1.9 s and Loading by 2.1 s.
        Assert.True(EngineHost.Click(home.playBtn));
        Assert.False(home.playBtn.enabled);
        Assert.Equal("StoryPage", LoadingManager.SCENE_NAME);
        EngineHost.Run(0.5f);
        Assert.NotEqual(0f, home.playBtn.transform.localEulerAngles.z);
        EngineHost.Run(1.4f);
        Assert.Equal("HomePage", EngineHost.ActiveScene);
        EngineHost.Run(0.2f);
        Assert.Equal("Loading", EngineHost.ActiveScene);
        NoException();
    }

    [Fact]
    public void NoButtonAnswersDuringTheIntro()
    {
        Home(false);
        // At 2.9 s the intro is still running, so the clicks are ignored: 2.5 s later there is no
        // scene change, no opened URL and no pop-up.
        EngineHost.Run(2.9f);
        foreach (Button b in new[] { home.playBtn, home.privacyBtn, home.rateUs, home.store, home.reset })
        {
            EngineHost.Click(b);
        }
        EngineHost.Run(2.5f);
        Assert.Equal("HomePage", EngineHost.ActiveScene);
        Assert.Empty(EngineHost.OpenedUrls);
        Assert.Null(EngineHost.Find<PopWindow>());
        NoException();
    }

    [Fact]
    public void PrivacyOpensItsUrlAndRateUsAndStoreHideMoreGamesUntilTheyClose()
    {
        Home();
        EngineHost.Click(home.privacyBtn);
        Assert.Contains("privacy", Assert.Single(EngineHost.OpenedUrls));
        EngineHost.Click(home.rateUs);
        // A Step after each click lets the pop-up appear before the more-games button is checked;
        // 0.6 s passes after each close before the next click, and no PopWindow is left at the
        // end.
        EngineHost.Step();
        Assert.False(home.moreGame.gameObject.activeSelf);
        EngineHost.Click(EngineHost.Find<RateUS>().no);
        Assert.True(home.moreGame.gameObject.activeSelf);
        EngineHost.Run(0.6f);
        EngineHost.Click(home.store);
        EngineHost.Step();
        Assert.False(home.moreGame.gameObject.activeSelf);
        EngineHost.Click(EngineHost.Find<StoreManager>().Close);
        Assert.True(home.moreGame.gameObject.activeSelf);
        EngineHost.Run(0.6f);
        Assert.Null(EngineHost.Find<PopWindow>());
        NoException();
    }

    [Fact]
    public void ResetYesClearsTheLookAndTheSavedProgress()
    {
        GameManager gm = Singleton<GameManager>.Instance;
        gm.SetMaxLevel(6);
        gm.dressIndex = gm.lipColorIndex = gm.curArrowIndex = 3;
        gm.eyeshadowTexture = new Texture2D(4, 4);
        gm.light = true;
        Home();
        EngineHost.Click(home.reset);
        EngineHost.Step();
        BackWindow window = EngineHost.Find<BackWindow>();
        Assert.Same(window.resetGameBg, window.bg.sprite);
        EngineHost.Click(window.yes);
        // After yes only the first level stays clickable, the look returns to zero with
        // curArrowIndex 1, the flags are false and the eyeshadow texture is gone; GameData read
        // back after EngineHost.Reset reports MaxAvailableId 0.
        Assert.Equal(new[] { true, false, false, false, false, false }, gm.levelClick);
        Assert.Equal(new object[] { 0, 0, 1, 0, false, false, null }, new object[] { gm.dressIndex, gm.lipColorIndex,
            gm.curArrowIndex, gm.newLevelIndex, gm.gameFinish, gm.light, gm.eyeshadowTexture });
        EngineHost.Reset();
        GameData.Instance.loadDatas();
        Assert.Equal(0, GameData.Instance.MaxAvailableId);
        NoException();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AdsUnlessRemovedAndAnInterstitialPausesTheMusic(bool removed)
    {
        // The no-ads purchase is raised before Home, so with removed set the page shows no ads;
        // otherwise it shows 2722 then 2720.
        if (removed)
        {
            Assert.NotNull(IapManager.instance);
            PluginManager.Instance.RaisePurchaseSuccess(GameConfigs.GetIAPID("IAPID_NOADS"));
        }
        Home(false);
        Assert.Equal(removed ? new int[0] : new[] { 2722, 2720 }, PluginManager.Instance.shownAds);
        Assert.True(BgMusic.isPlaying);
        Assert.Same(music, BgMusic.clip);
        // A banner leaves the music playing; an interstitial pauses it unless ads were removed,
        // and removing the interstitial resumes it.
        PluginManager.Instance.RaiseAdShown(AdType.AdTypeBannerAds);
        Assert.True(BgMusic.isPlaying);
        PluginManager.Instance.RaiseAdShown(AdType.AdTypeInterstitialAds);
        Assert.Equal(removed, BgMusic.isPlaying);
        PluginManager.Instance.RaiseAdRemoved(AdType.AdTypeInterstitialAds);
        Assert.True(BgMusic.isPlaying);
        NoException();
    }
}
