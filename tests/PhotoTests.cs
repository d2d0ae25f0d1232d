using System.IO;
using UnityEngine;
using Xunit;

public class PhotoTests : GameTest
{
    static PluginManager Sdk => PluginManager.Instance;

    static Texture2D Read(byte[] png)
    {
        Texture2D tex = new Texture2D(1, 1);
        Assert.True(tex.LoadImage(png));
        return tex;
    }

    [Theory]
    [InlineData(true, 800, 600)]
    [InlineData(false, 300, 900)]
    public void ThePhotoWindowCapturesTheScreenAndSavesItOnlyWithPermission(bool granted, float w, float h)
    {
        Window<PhotoWindow>(GameConfigs.Photo_Window, p =>
        {
            Wire(p, p.transform);
            p.pic.rectTransform.sizeDelta = new Vector2(w, h);
        });
        Canvas();
        PhotoWindow win = WindowTests.Mgr.Open<PhotoWindow>(GameConfigs.Photo_Window, WindowAnimationType.ScaleFromCenter);
        Assert.True(EngineHost.RunUntil(() => win.pic.texture != null, 1f));
        Assert.Equal(1920, win.pic.texture.height);
        Assert.Equal(1080f / 1920, win.pic.rectTransform.sizeDelta.x / win.pic.rectTransform.sizeDelta.y, 3);
        Assert.Equal(100f, win.canvas.planeDistance);
        win.OnClickFB();
        win.OnClickTwitter();
        win.OnClickEmail();
        Assert.Empty(Sdk.shares);

        Assert.True(EngineHost.Click(win.down));
        Assert.Equal(1, Sdk.permissionRequests);
        Sdk.OnPermissionAction(granted, "");
        if (granted)
        {
            Assert.Equal("Nerdy Girl5", Sdk.savedImages[0].Key);
            Assert.Equal(1080, Read(Sdk.savedImages[0].Value).width);
            Assert.Empty(Sdk.alerts);
        }
        else
        {
            Assert.Empty(Sdk.savedImages);
            Assert.StartsWith("Fail to save", Sdk.alerts[0]);
        }
        EngineHost.Run(0.6f);
        Assert.Null(EngineHost.Find<PhotoWindow>());
        NoException();
    }

    [Fact]
    public void ScreenShotPluginSavesTheCaptureAndSendsItThroughTheAndroidBridge()
    {
        Texture2D tex = ScreenShotPlugin.Capture();
        string path = ScreenShotPlugin.SaveToLocal();
        Assert.Equal(Path.GetFullPath(Path.Combine(Application.persistentDataPath, "screenshot.png")), Path.GetFullPath(path));
        Texture2D saved = Read(File.ReadAllBytes(path));
        Assert.Equal(tex.width, saved.width);
        Assert.Equal(1920, saved.height);
        ScreenShotPlugin.ScreenshotWriteToAlbum();
        ScreenShotPlugin.SendEmail();
        ScreenShotPlugin.Clear();
        ScreenShotPlugin.ScreenshotWriteToAlbum();
        ScreenShotPlugin.SendEmail();
        Assert.Null(ScreenShotPlugin.SaveToLocal());
        Assert.Equal(new[] { "plugins.ScreenShot.saveImage", "plugins.ScreenShot.share" }, EngineHost.AndroidCalls);
    }
}
