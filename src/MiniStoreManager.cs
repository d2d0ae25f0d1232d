/*
 * A small store popup that offers to buy a level pack, buy everything, open the full store, or
 * watch a rewarded ad. The ad path subscribes the reward and removal handlers only when
 * PluginManager reports that an ad could be shown. A reward, or the removal of a rewarded ad,
 * unsubscribes both handlers. A reward also unlocks the item held in LockIcon.CurrentClickItem.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class MiniStoreManager : PopWindow
{
    public Image given;
    public Button getFree;
    public Button store;
    public Button close;
    public Button full;
    [HideInInspector]
    public string m_IapPackKey;
    public override void Start()
    {
        base.Start();
        // Set in Start, so any value given earlier is replaced and the given button always buys
        // IAPID_LEVELS.
        m_IapPackKey = "IAPID_LEVELS";
        given.GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
            IapManager.instance.BuyItems(m_IapPackKey);
            Close();
        });
        full.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
            Debug.Log("bug all");
            IapManager.instance.BuyAll();
            Close();
        });

        close.onClick.AddListener(() =>
        {
            Close();
        });

        store.onClick.AddListener(() =>
        {
            // This popup closes before the full store opens.
            Close();
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
            Singleton<PopWindowMgr>.Instance.Open<StoreManager>("Store", WindowAnimationType.ScaleFromCenter, null, null, null, false);
        });
        getFree.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1, 0);
            bool bSucceed = PluginManager.Instance.ShowRewardAdOrShowCrossIfRewardNotReady(null);
            // The popup closes right after the ad is shown, but the handlers stay on
            // PluginManager's events until a reward or the rewarded ad's removal arrives.
            if (bSucceed)
            {
                PluginManager.Instance.OnAdsRewardHandler += OnAdsRewardHandler;
                PluginManager.Instance.OnAdsRemoveHandler += OnAdsRemovedHandler;
            }
            Close();
        });
    }

    void OnAdsRewardHandler(string itemName, int amount, bool isSkipped)
    {
        RemoveAllVideoListeners();
        
        UnlockManager.instance.SaveSideIconUnlock(LockIcon.CurrentClickItem);
        Close();
    }
    void OnAdsRemovedHandler(AdType adType)
    {
        // Only the removal of a rewarded ad unsubscribes; other ad types leave the handlers in
        // place.
        if (adType == AdType.AdTypeRewardedAds)
        {
            RemoveAllVideoListeners();
        }
    }
    void RemoveAllVideoListeners()
    {
        PluginManager.Instance.OnAdsRewardHandler -= OnAdsRewardHandler;
        PluginManager.Instance.OnAdsRemoveHandler -= OnAdsRemovedHandler;
    }
    /// <summary>
    /// On open, the given image and then the store button scale to full size, 0.3 s each, one after
    /// the other.
    /// </summary>
    protected override void OnOpened()
    {
        Sequence tween = DOTween.Sequence();
        tween.Append(given.rectTransform.DOScale(Vector2.one, 0.3f))
            .Append(store.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.3f));        
    }

    protected virtual void OnNetUnavailable()
    {
    }

    protected virtual void OnNetUnavailableFree()
    {
    }
}
