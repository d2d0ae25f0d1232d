/*
 * Grabs the screen into a texture and keeps its PNG encoding in one static buffer that the save,
 * album and share calls read. Capture must run first, because each of those calls does nothing, or
 * returns null, while the buffer is empty. Clear empties the buffer.
 */
using System.IO;
using UnityEngine;
/// <summary>
/// 截屏
/// </summary>
public class ScreenShotPlugin
{
    private static byte[] m_bytes;

    public static byte[] imgBytes {
        get {
            return m_bytes;
        }
    }

    /// <summary>
    /// 截取屏幕
    /// </summary>
    /// <returns></returns>
    public static Texture2D Capture()
    {
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        //读取屏幕像素信息并存储为纹理数据
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);

        // The PNG bytes are taken before Compress, so the saved image comes from the uncompressed
        // pixels.
        m_bytes = tex.EncodeToPNG();

        tex.Compress(false);
        tex.Apply();
        return tex;
    }
    /// <summary>
    /// 保存至本地
    /// </summary>
    /// <returns></returns>
    static string SaveToLocal() {
        if (m_bytes != null && m_bytes.Length > 0) {
            if ((Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)) {
                // In the editor the file goes beside the Assets folder: the trailing "Assets" is
                // cut from dataPath before the file name is added.
                string pathToSave3 = Application.dataPath.Substring(0, Application.dataPath.Length - "Assets".Length) + "/screenshot.png";
                System.IO.File.WriteAllBytes(pathToSave3, m_bytes);
                return pathToSave3;
            }
            string pathToSave2 = Application.persistentDataPath + "/screenshot.png";
            System.IO.File.WriteAllBytes(pathToSave2,m_bytes);
            return pathToSave2;
        }
        return null;
    }
    /// <summary>
    /// 写入系统相册
    /// </summary>
    public static void ScreenshotWriteToAlbum() {
        if (m_bytes != null && m_bytes.Length > 0 && Application.platform == RuntimePlatform.Android) {
            // The PNG bytes and their length go to the Java class's static saveImage. This runs
            // only on Android and only with a non-empty buffer.
            using (AndroidJavaClass jc = new AndroidJavaClass("plugins.ScreenShot")) {
                jc.CallStatic("saveImage", m_bytes, m_bytes.Length);
            }
        }
    }
    /// <summary>
    /// 分享
    /// </summary>
    public static void SendEmail() {
        if(m_bytes!=null && m_bytes.Length > 0 && Application.platform == RuntimePlatform.Android) {
            using (AndroidJavaClass jc = new AndroidJavaClass("plugins.ScreenShot")) {
                jc.CallStatic("share");
            }
        }
    }
    public static void SetGameObject(string gameObjectName) {

    }
    public static void Clear() {
        m_bytes = null;
    }
}
