/*
 * Checks the launch scene: the logo pulses, the studio screen event is sent, and HomePage loads
 * only after about five seconds.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashPulsesAndHomePageLoadsFiveSecondsAfterTheNetworkCheck()
    {
        Transform anim = null;
        Scene("Launch", () =>
        {
            anim = Go("logo").transform;
            Add<LauchManager>("launch").anim = anim;
        });
        EngineHost.Run(0.5f);
        Assert.True(anim.localScale.x > 1.01f);
        Assert.Contains(EventHelper.ScreenName_Studio, PluginManager.Instance.screenEvents);
        // At 4.7 s the scene is still Launch; by 5.7 s HomePage is active.
        EngineHost.Run(4.2f);
        Assert.Equal("Launch", EngineHost.ActiveScene);
        EngineHost.Run(1f);
        Assert.Equal("HomePage", EngineHost.ActiveScene);
    }
}
