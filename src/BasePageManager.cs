/*
 * Preloads a configured list of textures and sprites into static caches when a page starts, then
 * dismisses the scene loading overlay. A derived page manager calls StartPreLoad, which starts one
 * coroutine per asset. Each loader bumps a shared counter when it finishes, and the loader that
 * brings the counter to the total triggers PreLoadComplete. The caches are static, so all pages
 * share them, and OnDestroy destroys and empties both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class BasePageManager : MonoBehaviour
{
	public AudioClip bgMusic;
	public enum AssetType
	{ 
		Sprite,
		Texture2D,
		Audio,
		Text,
	}
	public enum AssetPath
	{
		StreamingAssets,
		Resources,	
	}

	[System.Serializable]
	public class Asset
	{
		public string path;
		public AssetPath folder;
        public SpriteMeshType meshType = SpriteMeshType.Tight;
		public AssetType type;
		public string description;
	}

	public Asset[] preLoadTextures;
    /// <summary>
    /// Keyed by the path exactly as written in the Asset entry, without the folder prefix.
    /// </summary>
    public static Dictionary<string,Sprite> cacheSprite = new Dictionary<string, Sprite>();
    public static Dictionary<string, Texture2D> cacheTexture2D = new Dictionary<string, Texture2D>();
	public static Dictionary<string, object> sharedData = new Dictionary<string, object>();

	/// <summary>
	/// Number of loaders finished so far; the loader whose increment makes it equal m_loadTotal is
	/// the one that calls PreLoadComplete.
	/// </summary>
	private int m_loadIndex;
	private int m_loadTotal;

	private SceneLoading2 m_sceneLoading2;

    protected virtual void Start()
    {
        // Looked up once here; if the scene has no SceneLoading2, PreLoadComplete skips removing
        // the overlay.
        m_sceneLoading2 = GameObject.FindObjectOfType<SceneLoading2>();
    }




    /// <summary>
    /// 外部继承此类的pagemanager应调用该方法执行预加载
    /// </summary>
    public void StartPreLoad()
	{
        if (bgMusic)
        {
            AudioManager.Instance.PlayBgMusic(bgMusic);
        }
		if (preLoadTextures != null && preLoadTextures.Length > 0)
		{
			// Example: three entries start three coroutines, and the third to finish sees 3 == 3
			// and completes the preload.
			m_loadTotal = preLoadTextures.Length;
			foreach (Asset asset in preLoadTextures)
			{
				StartCoroutine(LoadAsset(asset));
			}

		}
		else
		{
			//直接调用preLoadComplete
			PreLoadComplete();
		}
	}

	private IEnumerator LoadAsset(Asset asset)
	{
		// Audio and Text entries load nothing in either branch but still count toward the total,
		// so they never hold up completion.
		if (asset.folder == AssetPath.Resources)
		{
			switch (asset.type)
			{
				case AssetType.Texture2D:
				case AssetType.Sprite:
				{
					ResourceRequest req = Resources.LoadAsync<Texture2D>(asset.path);
					yield return req;
					Texture2D t = (Texture2D)req.asset;
					cacheTexture2D[asset.path] = t;
					if (asset.type == AssetType.Sprite)
					{
						// Resources sprites always get a full-rect mesh, a centred pivot and 100
						// pixels per unit; the entry's meshType is honoured only for
						// StreamingAssets.
						cacheSprite[asset.path] = Sprite.Create(t,new Rect(0,0,t.width,t.height),Vector2.one*0.5f,100f,0,SpriteMeshType.FullRect);
					}						
					break;
				}
			}
			m_loadIndex++;
		}
		else
		{
			WWW www = new WWW(FileUtil.streamingAssetPath + asset.path);
			yield return www;
			switch (asset.type)
			{
				case AssetType.Texture2D:
				case AssetType.Sprite:
				{
					// Taken as non-readable, so its pixels cannot be read back on the CPU.
					Texture2D t = www.textureNonReadable;

					cacheTexture2D[asset.path] = t;
					if (asset.type == AssetType.Sprite)
                    {
						cacheSprite[asset.path] = Sprite.Create(t,new Rect(0,0,t.width,t.height),Vector2.one*0.5f,100f,0,asset.meshType);
					}
					break;
				}
			}
			// Disposed only after the texture has been taken from the request.
			www.Dispose();
			m_loadIndex++;
		}
		
		if (m_loadIndex == m_loadTotal)
		{
			yield return new WaitForSeconds(0.1f);//详情界面的资源竟然会莫名其妙没有加载出来的情况，于是加个延时暂时挡一下
			PreLoadComplete();
		}
	}


	/// <summary>
	/// 预加载完毕，教育界面隐藏进度条
	/// </summary>
	protected virtual void PreLoadComplete()
	{
		if (m_sceneLoading2)
		{
			m_sceneLoading2.StartCoroutine(m_sceneLoading2.RemoveLoading());
			// Cleared so that a later call does not start the removal a second time.
			m_sceneLoading2 = null;
		}
	}


	protected virtual void OnDestroy()
	{	
		// Because the caches are static, this destroys entries loaded by other pages too;
		// sharedData is left untouched.
		foreach (Sprite t in cacheSprite.Values)
		{
			DestroyImmediate(t);
		}
		foreach (Texture2D t in cacheTexture2D.Values)
		{
			DestroyImmediate(t);
		}
		cacheSprite.Clear();
		cacheTexture2D.Clear();
	}
}
