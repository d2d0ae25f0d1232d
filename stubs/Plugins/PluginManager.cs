// Stand-in for the ads/billing/analytics plugin SDK: records what the game asks for. Billing
// answers unpaid (a purchase never succeeds by itself, restore finds nothing) and rewarded ads
// are never rewarded; only the host's Raise... calls send the billing and ads events. A saved
// image or a share is answered with its success event. The ads-removed state is kept across runs.
// Own plain code written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AdType { AdTypeBannerAds, AdTypeInterstitialAds, AdTypeRewardedAds }

public enum AdsTpye { Interstitial = 2720, Banner = 2722 }

public enum batterPos { TopLeft = 167 }

public enum SkuType { Managed }

public class PluginManager
{
    public static PluginManager Instance { get; } = new PluginManager();

    public AdsPlugin adsPlugin = new AdsPlugin();
    public AnalyticsPlugin analyticsPlugin = new AnalyticsPlugin();
    public SharePlugin sharePlugin = new SharePlugin();
    public InternalSDK internalSDk = new InternalSDK();

    // The SDK's own state, kept under a PlayerPrefs key of its own so a new run reads it back.
    public bool IsAdRemovedByIAP
    {
        get { return PlayerPrefs.GetInt("PluginManager.IsAdRemovedByIAP") == 1; }
        set { PlayerPrefs.SetInt("PluginManager.IsAdRemovedByIAP", value ? 1 : 0); }
    }
    public bool isIap;
    public Action<bool, string> OnPermissionAction;

    public event Action<AdType> OnAdsRemoveHandler;
    public event Action<AdType> OnAdsShowHandler;
    public event Action<string, int, bool> OnAdsRewardHandler;
    public event Action<string> OnPurchaseSuccessEvent;
    public event Action<string> OnRestoreSuccessEvent;
    public event Action<string[]> OnRestoreQuerySuccessEvent;
    public event Action OnStartIapEvent;
    public event Action OnEndIapEvent;
    public event Action OnImageSaveFailed;
    public event Action OnImageSaveSuccessed;
    public event Action OnShareDidFailed;
    public event Action OnShareDidSuccessed;

    // Records for the host.
    public List<int> shownAds = new List<int>();
    public Dictionary<string, string> userProperties = new Dictionary<string, string>();
    public List<string> purchaseRequests = new List<string>();
    public List<string> screenEvents = new List<string>();
    public List<KeyValuePair<string, byte[]>> savedImages = new List<KeyValuePair<string, byte[]>>();
    public List<string[]> shares = new List<string[]>();
    public List<string> alerts = new List<string>();
    public int permissionRequests, rewardAdRequests, restoreRequests, rateUsRequests;

    public void RequestPermission()
    {
        permissionRequests++;
    }

    public void PurchaseById(string id, SkuType type)
    {
        purchaseRequests.Add(id);
    }

    public void RestoreAllPurchases()
    {
        restoreRequests++;
    }

    public void RateUs()
    {
        rateUsRequests++;
    }

    public void ShowInterstitialRewardAd(Action<bool> callback)
    {
        rewardAdRequests++;
        callback(false);
    }

    public bool ShowRewardAdOrShowCrossIfRewardNotReady(object cross)
    {
        rewardAdRequests++;
        return false;
    }

    public void AddNetworkCheckCallBack(Action<bool> callback)
    {
        // Answers at once that the network is reachable, whatever the device's state, so the
        // game's offline path never runs here.
        callback(true);
    }

    // Host/test only: the SDK's events.
    public void RaisePurchaseSuccess(string id)
    {
        if (OnPurchaseSuccessEvent != null) OnPurchaseSuccessEvent(id);
    }

    public void RaiseAdShown(AdType type)
    {
        if (OnAdsShowHandler != null) OnAdsShowHandler(type);
    }

    public void RaiseAdRemoved(AdType type)
    {
        if (OnAdsRemoveHandler != null) OnAdsRemoveHandler(type);
    }

    // Host/test only: forgets records and handlers; ads are shown again.
    public void Reset()
    {
        IsAdRemovedByIAP = false;
        isIap = false;
        OnPermissionAction = null;
        OnAdsRemoveHandler = null;
        OnAdsShowHandler = null;
        OnAdsRewardHandler = null;
        OnPurchaseSuccessEvent = null;
        OnRestoreSuccessEvent = null;
        OnRestoreQuerySuccessEvent = null;
        OnStartIapEvent = null;
        OnEndIapEvent = null;
        OnImageSaveFailed = null;
        OnImageSaveSuccessed = null;
        OnShareDidFailed = null;
        OnShareDidSuccessed = null;
        shownAds.Clear();
        userProperties.Clear();
        purchaseRequests.Clear();
        screenEvents.Clear();
        savedImages.Clear();
        shares.Clear();
        alerts.Clear();
        permissionRequests = rewardAdRequests = restoreRequests = rateUsRequests = 0;
    }

    public class AdsPlugin
    {
        public void ShowAd(int type)
        {
            Instance.shownAds.Add(type);
        }

        /// <summary>
        /// Empty: the position is neither applied nor recorded, so a test cannot read it back.
        /// </summary>
        public void SetPosition(int type, int pos)
        {
        }
    }

    public class AnalyticsPlugin
    {
        public void SetUserProperty(string name, string value)
        {
            Instance.userProperties[name] = value;
        }
    }

    public class SharePlugin
    {
        public void SaveImage(string name, byte[] bytes, int length)
        {
            Instance.savedImages.Add(new KeyValuePair<string, byte[]>(name, bytes));
            if (Instance.OnImageSaveSuccessed != null) Instance.OnImageSaveSuccessed();
        }

        public void ShareToFacebook(string text, string path)
        {
            Share("Facebook", text, path);
        }

        public void ShareToTwitter(string text, string path)
        {
            Share("Twitter", text, path);
        }

        public void ShareToEmail(string subject, string text, string path)
        {
            Share("Email", subject + "\n" + text, path);
        }

        static void Share(string where, string text, string path)
        {
            Instance.shares.Add(new[] { where, text, path });
            if (Instance.OnShareDidSuccessed != null) Instance.OnShareDidSuccessed();
        }
    }

    public class InternalSDK
    {
        public void popAlertDialog(string message)
        {
            Instance.alerts.Add(message);
        }
    }
}
