/*
 * Checks the photo window's display of the screenshot, its sharing and its saving to the album,
 * and the Android calls of the screenshot plugin, against the entries that PluginManager.Instance
 * records. Each share is stored with the channel name at index 0 and the file path at index 2.
 * Saving first asks for permission and acts only when OnPermissionAction answers.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PhotoTests : GameTest
{
    static PluginManager Sdk => PluginManager.Instance;

    /// <summary>
    /// LoadImage replaces the 1 by 1 placeholder with the size of the decoded image.
    /// </summary>
    static Texture2D Read(byte[] png)
    {
        Texture2D tex = new Texture2D(1, 1);
        Assert.True(tex.LoadImage(png));
        return tex;
    }

    /// <summary>
    /// The rows cover permission granted, granted after the window has closed, and denied; the two
    /// picture sizes show that the starting size has no effect on the result.
    /// </summary>
    [Theory]
    [InlineData(true, false, 800, 600)]
    [InlineData(true, true, 300, 900)]
    [InlineData(false, false, 800, 600)]
    public void ThePhotoWindowSharesItsScreenshotAndSavesItOnlyWithPermission(bool granted, bool late, float w, float h)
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
        // Whatever w and h were, the picture is resized to the 1080 by 1920 aspect ratio of the
        // capture.
        Assert.Equal(1080f / 1920, win.pic.rectTransform.sizeDelta.x / win.pic.rectTransform.sizeDelta.y, 3);
        Assert.Equal(100f, win.canvas.planeDistance);
        win.OnClickFB();
        win.OnClickTwitter();
        win.OnClickEmail();
        Assert.Equal(new[] { "Facebook", "Twitter", "Email" }, Sdk.shares.ConvertAll(s => s[0]));
        // All three shares point to the same file, and its PNG is the capture, 1080 pixels wide.
        string file = Sdk.shares[0][2];
        Assert.All(Sdk.shares, s => Assert.Equal(file, s[2]));
        byte[] png = File.ReadAllBytes(file);
        Assert.Equal(1080, Read(png).width);
        Assert.Equal(new[] { "Successefully shared.", "Successefully shared.", "Successefully shared." }, Sdk.alerts);
        Sdk.alerts.Clear();

        Assert.True(EngineHost.Click(win.down));
        Assert.Equal(1, Sdk.permissionRequests);
        // The window closes before permission arrives; the image is still saved when granted, but
        // no alert is shown.
        if (late)
        {
            EngineHost.Run(0.6f);
            Assert.Null(EngineHost.Find<PhotoWindow>());
        }
        Sdk.OnPermissionAction(granted, "");
        if (granted)
        {
            Assert.Equal(png, Sdk.savedImages[0].Value);
            Assert.Equal(late ? new string[0] : new[] { "Photo saved in album." }, Sdk.alerts);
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
    public void ScreenShotPluginKeepsTheCaptureForTheAndroidBridgeUntilCleared()
    {
        // Capture keeps the encoded bytes in imgBytes, and the album and email calls send them
        // over the Android bridge.
        Texture2D tex = ScreenShotPlugin.Capture();
        Texture2D shot = Read(ScreenShotPlugin.imgBytes);
        Assert.Equal(tex.width, shot.width);
        Assert.Equal(1920, shot.height);
        ScreenShotPlugin.ScreenshotWriteToAlbum();
        ScreenShotPlugin.SendEmail();
        // After Clear, imgBytes is null and the second pair of calls reaches Android with nothing,
        // so only two calls are recorded.
        ScreenShotPlugin.Clear();
        Assert.Null(ScreenShotPlugin.imgBytes);
        ScreenShotPlugin.ScreenshotWriteToAlbum();
        ScreenShotPlugin.SendEmail();
        Assert.Equal(new[] { "plugins.ScreenShot.saveImage", "plugins.ScreenShot.share" }, EngineHost.AndroidCalls);
    }
}
