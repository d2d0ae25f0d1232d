/*
 * Takes a screenshot when the window starts, shows it scaled to fit the picture's rect, and offers
 * to save it to the photo album or share it. The canvas plane distance is set to 0 for the capture
 * frame. The PNG bytes are kept in the static m_bytes and written to screenshot.png, whose path
 * the share buttons use. Save and share results arrive as PluginManager events, subscribed while
 * the window is enabled, and are reported as native alert dialogs.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class PhotoWindow : PopWindow
{
    public RawImage pic;
    public Button down;
    public Button close;
    public GameObject mask;
    public Canvas canvas;

    private string m_tempPath;
    private Rect m_rect;

    /// <summary>
    /// Static PNG bytes of the latest capture: Capture fills it, SaveToLocal and OnClickDown read
    /// it, OnDestroy drops it.
    /// </summary>
    private static byte[] m_bytes = null;
    private void OnEnable()
    {
        PluginManager.Instance.OnImageSaveFailed += OnImageSaveFailed;
        PluginManager.Instance.OnShareDidFailed += OnShareDidFailed;
        PluginManager.Instance.OnShareDidSuccessed += OnShareDidSuccessed;
        PluginManager.Instance.OnImageSaveSuccessed += OnImageSaveSuccessed;
    }
    private void OnDisable()
    {
        PluginManager.Instance.OnImageSaveFailed -= OnImageSaveFailed;
        PluginManager.Instance.OnShareDidFailed -= OnShareDidFailed;
        PluginManager.Instance.OnImageSaveSuccessed -= OnImageSaveSuccessed;
        PluginManager.Instance.OnShareDidSuccessed -= OnShareDidSuccessed;
    }
    private void OnShareDidSuccessed()
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Successefully shared.");
    }

    private void OnShareDidFailed()
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Fail to share. Please check your setting.");
    }

    private void OnImageSaveFailed()
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Fail to save. This app does not have the access to your photos or videos.");
    }
    
    private void OnImageSaveSuccessed()
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Photo saved in album.");
    }

    public override void Start()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/Common/camera_snap1", 1, 0);
        down.onClick.AddListener(() =>
        {
            // The button is switched off first so a second tap cannot start another save request.
            down.enabled = false;
            OnClickDown();
            Close();
        });
        close.onClick.AddListener(() =>
        {
            mask.SetActive(false);
            Close();
        });

        StartCoroutine(TakePhoto());
    }

    IEnumerator TakePhoto()
    {
        // The plane distance is 0 for the captured frame and goes back to 100 once the capture is
        // done.
        canvas.planeDistance = 0f;
        // ReadPixels needs the finished frame, so the capture waits for the end of the frame.
        yield return new WaitForEndOfFrame();
        Texture2D texture = Capture();
        m_tempPath = SaveToLocal();
        yield return new WaitForEndOfFrame();
        canvas.planeDistance = 100f;
        pic.texture = texture;
        // Keeps the screenshot's aspect ratio: a 1920x1080 capture (1.78) in a 400x300 rect (1.33)
        // takes the else branch and widens x to 300 x 1.78 = 533.
        float textureSc = (float)texture.width / (float)texture.height;
        float currSc = pic.rectTransform.sizeDelta.x / pic.rectTransform.sizeDelta.y;
        if(currSc > textureSc)
        {
            Vector2 v = pic.rectTransform.sizeDelta;
            v.y = v.x / textureSc;
            pic.rectTransform.sizeDelta = v;
        }
        else
        {
            Vector2 v = pic.rectTransform.sizeDelta;
            v.x = v.y * textureSc;
            pic.rectTransform.sizeDelta = v;
        }
    }
    Texture2D Capture()
    {
        int width = Screen.width;
        int height = Screen.height;

        // The texture is RGB24, with no alpha; the PNG bytes are encoded before Compress, so the
        // saved file does not pass through that compression.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
        m_bytes = tex.EncodeToPNG();
        tex.Compress(false);
        tex.Apply();        
        return tex;
    }
    public void OnClickDown()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
        // The callback is set before the permission request so it is in place for the answer. A
        // refusal shows the failure dialog only on Android. The answer may come after the window is
        // destroyed and m_bytes cleared, so it saves the bytes taken now.
        byte[] bytes = m_bytes;
        PluginManager.Instance.OnPermissionAction = ((bool value, string code) =>
        {
            if (value)
            {
                PluginManager.Instance.sharePlugin.SaveImage("Nerdy Girl5", bytes, bytes.Length);

            }
            else
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    OnImageSaveFailed();
                }
            }
        });
        PluginManager.Instance.RequestPermission();

        Close();
    }

    public void OnClickFB()
    {
        // Share handlers return while this component is disabled and need the path from
        // SaveToLocal.
        if (enabled == false)
            return;
        if (!string.IsNullOrEmpty(m_tempPath))
        {
            PluginManager.Instance.sharePlugin.ShareToFacebook(string.Empty, m_tempPath);
        }
    }

    public void OnClickTwitter()
    {
        if (enabled == false)
            return;
        if (!string.IsNullOrEmpty(m_tempPath))
        {
            PluginManager.Instance.sharePlugin.ShareToTwitter("Nerdy Girl 5 - Perfect Bride War is soooo cool~~~ ", m_tempPath);
        }
    }

    public void OnClickEmail()
    {
        if (enabled == false)
            return;
        if (!string.IsNullOrEmpty(m_tempPath))
        {
            PluginManager.Instance.sharePlugin.ShareToEmail("Nerdy Girl 5 - Perfect Bride War", "Nerdy Girl 5 - Perfect Bride War is soooo cool~~~ ", m_tempPath);
        }
    }

    /// <summary>
    /// Returns null when there are no bytes, which leaves the share buttons doing nothing; in the
    /// editor the file goes to the project folder, which is dataPath with its final "Assets"
    /// removed.
    /// </summary>
    private string SaveToLocal()
    {
        if (m_bytes != null && m_bytes.Length > 0)
        {
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                string path = Application.dataPath.Substring(0, Application.dataPath.Length - 6) + "/screenshot.png";
                File.WriteAllBytes(path, m_bytes);
                return path;
            }
            else
            {
                string path = Application.persistentDataPath + "/screenshot.png";
                File.WriteAllBytes(path, m_bytes);
                return path;
            }
        }
        return null;
    }

    void OnDestroy()
    {
        Destroy(pic.texture);
        m_bytes = null;
    }

    /// <summary>
    /// Closing destroys the displayed texture and clears ScreenShotPlugin; OnDestroy also destroys
    /// pic.texture and drops the static bytes.
    /// </summary>
    protected override void OnClosed()
    {
        Destroy(pic.texture);
        ScreenShotPlugin.Clear();
    }
}
