/*
 * Shows a lock over a tool icon and unlocks the icon through an ad or the mini store. The lock
 * state is re-read from UnlockManager every frame. That state drives the lock image and, once the
 * icon is unlocked, starts the controller animation and selects linked items. A click records the
 * icon in the static CurrentClickItem, which the ad reward uses to know which icon to unlock.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
[RequireComponent(typeof(UIController))]
public class LockIcon : MonoBehaviour
{
    public LockType type;
    public string id;//unique identifly of thus icon

    public GameObject lockImage;

    /// <summary>
    /// Shared by all icons; it holds the most recently clicked or auto-opened icon.
    /// </summary>
    public static LockIcon CurrentClickItem;
    public FigureItem item;
    public UnityEngine.UI.CenterViewItem viewItem;

    public UIController controller;
    [HideInInspector]
    public bool isLock;

    Button button;

    public Button map;

    bool firstStartAnim;
    bool firstSelect;

    CenterView centerView;






    void Start()
    {
        firstStartAnim = true;
        firstSelect = true;

        isLock = !UnlockManager.instance.GetSideIconUnlockStatus(this);
        if (type == LockType.isNeedAd)
        {
            if (isLock)
            {
                // A locked ad-type icon opens the mini store as soon as it starts, without any
                // click.
                CurrentClickItem = this;

                Singleton<PopWindowMgr>.Instance.Open<MiniStoreManager>("MiniStore", WindowAnimationType.ScaleFromCenter, null, null, null, false);
            }
        }

        button = GetComponentInChildren<Button>();
        if (button != null)
        {


            button.onClick.AddListener(() =>
            {

                CurrentClickItem = this;
                // The click is handled whether or not the icon is locked: isNeedAd icons open the
                // store, and any other type plays a rewarded interstitial.
                if (type == LockType.isNeedAd)
                {
                    Singleton<PopWindowMgr>.Instance.Open<MiniStoreManager>("MiniStore", WindowAnimationType.ScaleFromCenter, null, null, null, false);
                }
                else
                {
                    ShowInterstitial();
                    
                }
        


            });
        }

        if (map != null)
        {
            map.onClick.AddListener(() =>
            {
                AudioManager.Instance.PlaySoundEffect("Sound/UI/button");
                BackWindow back = Singleton<PopWindowMgr>.Instance.Open<BackWindow>("BackWindow", WindowAnimationType.ScaleFromCenter, null, null, null, false);
                back.SetBgAndClick(BackType.Map, controller.GetLevelName);
						
            });
        }
    }

    void Update()
    {
        // Polled every frame, so an unlock made elsewhere, for example in the store window, shows
        // without a callback.
        isLock = !UnlockManager.instance.GetSideIconUnlockStatus(this);//try to get the lock state

        lockImage.SetActive(isLock);

        SetToolState();
    }




    void SetToolState()
    {
        if (controller != null)
        {
            //set the first state
            if (firstStartAnim && !isLock)
            {
                controller.StartAnim();
                firstStartAnim = false;
            }


        }
        if (item != null)
        {
            if (firstSelect && !isLock && item.SelectState)
            {
                item.Selected(true);
                firstSelect = false;
            }
        }

        if (viewItem != null)
        {
            // Unlike the two checks above, this one has no one-shot flag, so Select runs every
            // frame while the icon is unlocked and the view item is selected.
            if (!isLock && viewItem.isSelected)
            {
                viewItem.Select();
            }
        }
    }

    void ShowInterstitial()
    {

            // In the Windows editor the ad is skipped and the unlock is granted directly.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                ShowSecondToolParticle();
                UnlockManager.instance.SaveSideIconUnlock(CurrentClickItem);
                return;
            }

            PluginManager.Instance.ShowInterstitialRewardAd((obj) =>
            {
                if (obj)
                {
                    // Unlocks the icon held in CurrentClickItem when the reward arrives, which is
                    // the last icon clicked at that moment.
                    UnlockManager.instance.SaveSideIconUnlock(CurrentClickItem);

                    ShowSecondToolParticle();
                }

            });

    }

    protected void ShowSecondToolParticle()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny");
        GameObject particle = GameObject.Instantiate(Resources.Load<GameObject>("Particle/toolshine"));

        // Placed as a sibling of this icon, at its world position and at 0.4 scale.
        particle.transform.SetParent(transform.parent, false);
        particle.transform.position = transform.position;
        particle.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }
}
