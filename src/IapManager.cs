/*
 * Connects store purchases to PlayerPrefs. PluginManager purchase and restore events reach
 * handlers that store 1 under each product id, then notify onPurchaseItemsSuccess listeners.
 * Buying the all-items or no-ads product also turns ads off through PluginManager. The component
 * is a single instance that persists across scenes and is created on first access of instance.
 */
using UnityEngine;
using UnityEngine.Events;

public class IapManager : MonoBehaviour
{
	static IapManager _inst = null;
	public static IapManager instance
	{
		get 
		{
			// No instance yet, so one is built on a new GameObject. AddComponent runs Awake at
			// once, which sets _inst, so later reads return this same component.
			if (_inst == null)
			{
				GameObject go = new GameObject ("[IapManager]");
				return go.AddComponent<IapManager> ();
			}
			return _inst;
		}
		set
		{
			_inst = value;
		}
	}

    public UnityAction onPurchaseItemsSuccess;
    public IapManager() {

    }

    void Awake()
	{
		// A second copy destroys its own object and never subscribes. Without this check each
		// purchase event would be handled once per copy.
		if (_inst != null)
		{
			Destroy (gameObject);
		}
		else
		{
			_inst = this;
			DontDestroyOnLoad (gameObject);
			// Event handlers are attached only once, by the surviving instance.
			InitIapCallback();
		}
	}

	//Init callbacks
	void InitIapCallback()
	{

        PluginManager.Instance.OnPurchaseSuccessEvent += OnPurchaseSuccess;
        PluginManager.Instance.OnRestoreQuerySuccessEvent += OnRestoreQuerySuccess;
        PluginManager.Instance.OnRestoreSuccessEvent += OnRestoreSuccess;
        PluginManager.Instance.OnStartIapEvent += OnProductRequestBegin;
        PluginManager.Instance.OnEndIapEvent += OnProductRequestEnd;

        PluginManager.Instance.OnAdsRemoveHandler += OnCloseVedio;
        PluginManager.Instance.OnAdsRewardHandler += OnRewardShowed;
    }

    bool IsBuy(string iapId)
	{
		bool isBuy = false;
		// A missing key reads as 0, and any nonzero stored value counts as bought.
		if (PlayerPrefs.GetInt (iapId, 0)==0) {
			isBuy = false;
		} else {
			isBuy = true;
		}
		return isBuy;
	}

    public void BuyAll() {
        // The config key is mapped to a store product id through GameConfigs before the purchase
        // request.
        string id = GameConfigs.GetIAPID("IAPID_ALL");
        PluginManager.Instance.PurchaseById(id,SkuType.Managed);
    }

    public void BuyItems(string key) {
        string id = GameConfigs.GetIAPID(key);
        string key2 = GameConfigs.GetIAPID("IAPID_ALL");
        PluginManager.Instance.PurchaseById(id,SkuType.Managed);
    }

    void OnPurchaseSuccess(string iapId)
    {
        Debug.Log("Buy Successful" + iapId);
        SetBuy(iapId);
    }

    private void SetBuy(string iapId) {
        // The flag is stored under the store product id, which is the same key IsBuy reads.
        PlayerPrefs.SetInt(iapId, 1);
        Debug.Log("IAP :" + iapId + "Value" + PlayerPrefs.GetInt(iapId, 0));
        
        if (onPurchaseItemsSuccess != null)
        {
            onPurchaseItemsSuccess();
        }
        // Comparison is by store id, so a restored all-items or no-ads product also removes ads.
        if (iapId == GameConfigs.GetIAPID("IAPID_ALL") || iapId == GameConfigs.GetIAPID("IAPID_NOADS")) {
            PluginManager.Instance.IsAdRemovedByIAP = true; 
        }
    }

    public void Restore()
    {
        PluginManager.Instance.RestoreAllPurchases();
    }

    void OnPurchaseFailed(string iapId)
    {
    }

	void OnPurchaseCancelled(string iapId)
	{
	}

	void OnRestoreFailed(string iapId)
	{
	}

	void OnRestoreQuerySuccess(string[] iapIds)
	{
		// Each restored id goes through SetBuy, so listeners fire once per product. A null or
		// empty list changes nothing.
		if (iapIds != null && iapIds.Length > 0)
		{
			for (int i = 0; i < iapIds.Length; i++)
			{
				string productId = iapIds[i];
                SetBuy(productId);

            }

        }
        else
        {
        }
	}

	void OnRestoreSuccess(string iapId)
	{
		
	}

	void OnRestoreCancelled(string iapId)
	{
	}

	void OnNoRestore()
	{
	}

    void OnProductRequestBegin() {
    }

    void OnProductRequestEnd() {
    }

    void OnProductsNotReady() {
    }



    /// <summary>
    /// Subscribed to PluginManager's ad-removed event in InitIapCallback.
    /// </summary>
    public void OnCloseVedio(AdType adType) {
        Unlock();

    }

    public void OnRewardShowed(string adName, int amount, bool isSkipped) {
    }

    void Unlock() {
       
    }
}
