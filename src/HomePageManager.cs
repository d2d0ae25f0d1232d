using UnityEngine;

/// <summary>
/// Home page setup for ads and background music. The music stops while an interstitial ad shows and
/// starts again when it is removed.
/// </summary>
public class HomePageManager : BasePageManager
{
    public UnityEngine.UI.Button playBtn;

    private void Awake()
    {
        // Ads and the two handlers are set up only while ads have not been removed by purchase;
        // music plays either way.
        if (!PluginManager.Instance.IsAdRemovedByIAP)
        {
            PluginManager.Instance.adsPlugin.ShowAd((int)AdsTpye.Banner);
            PluginManager.Instance.adsPlugin.ShowAd((int)AdsTpye.Interstitial);
            PluginManager.Instance.adsPlugin.SetPosition((int)AdsTpye.Interstitial, (int)batterPos.TopLeft);
            PluginManager.Instance.OnAdsRemoveHandler += PlayBGMHandler;
            PluginManager.Instance.OnAdsShowHandler += StopBGMHandler;
        }
        AudioManager.Instance.PlayBgMusic(bgMusic);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Removing handlers that were never added, when ads were off, leaves the events unchanged.
        PluginManager.Instance.OnAdsRemoveHandler -= PlayBGMHandler;
        PluginManager.Instance.OnAdsShowHandler -= StopBGMHandler;
    }

    private void StopBGMHandler(AdType type)
    {
        if (type == AdType.AdTypeInterstitialAds)
        {
            AudioManager.Instance.StopBgMusic();
        }
    }
    private void PlayBGMHandler(AdType type)
    {
        if (type == AdType.AdTypeInterstitialAds)
        {
            AudioManager.Instance.PlayBgMusic(bgMusic);
        }
    }

    private void Update()
    {
    }
}
