using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads images from StreamingAssets. It creates itself on first use and survives scene loads.
/// Loads are asynchronous: the callback runs on a later frame, and not at all if the file is
/// missing (the error is logged).
/// </summary>
public class ResManager : MonoBehaviour
{
    static ResManager instance;
    public static ResManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[ResManager]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<ResManager>();
            }
            return instance;
        }
    }

    public void LoadSpriteFromStreamingAsset(string path, Action<Sprite> onLoaded)
    {
        LoadSpriteFromStreamingAsset(path, onLoaded, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// The sprite covers the whole texture at 100 pixels per unit.
    /// </summary>
    public void LoadSpriteFromStreamingAsset(string path, Action<Sprite> onLoaded, Vector2 pivot)
    {
        LoadTexture2DFromStreamingAsset(path, (Texture2D tex) =>
        {
            onLoaded(Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), pivot, 100));
        }, false, true);
    }

    /// <summary>
    /// isAsyncInIOS only matters on iOS; the load is asynchronous on every platform here.
    /// isNonReadable gives a texture whose pixels stay on the GPU, which is all the callers need.
    /// </summary>
    public void LoadTexture2DFromStreamingAsset(string path, Action<Texture2D> onLoaded, bool isAsyncInIOS = true, bool isNonReadable = false)
    {
        StartCoroutine(LoadTexture(path, onLoaded, isNonReadable));
    }

    IEnumerator LoadTexture(string path, Action<Texture2D> onLoaded, bool isNonReadable)
    {
        WWW www = new WWW(FileUtil.streamingAssetPath + path);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("ResManager: cannot load " + path + ": " + www.error);
            www.Dispose();
            yield break;
        }
        Texture2D tex = isNonReadable ? www.textureNonReadable : www.texture;
        www.Dispose();
        onLoaded(tex);
    }
}
