/*
 * Shows a store popup with five purchase buttons that start at zero scale and grow in one after
 * another when the window opens. On start, it greys out buttons for items already recorded as
 * bought in PlayerPrefs, using keys from GameConfigs.GetIAPID. Each button plays a click sound,
 * asks IapManager to buy or restore, and closes the window. While the full pack is not owned and
 * the three single items are not all owned, the full-pack button keeps shaking.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StoreManager : PopWindow {
    public Button Close;
    public Button fullPack;
    public Button levels;
    public Button restore;
    public Button decorations;
    public Button noAds;

    // Use this for initialization
    public override void Start () {
        SetButtonState();
        // Zero scale hides the buttons until OnOpened scales them back to one.
        fullPack.gameObject.GetComponent<RectTransform>().localScale = Vector3.zero;
        levels.gameObject.GetComponent<RectTransform>().localScale = Vector3.zero;
        decorations.gameObject.GetComponent<RectTransform>().localScale = Vector3.zero;
        restore.gameObject.GetComponent<RectTransform>().localScale = Vector3.zero;
        noAds.gameObject.GetComponent<RectTransform>().localScale = Vector3.zero;
        Close.onClick.AddListener(()=> {
            // Inside this class the name Close refers to the button field, which hides the
            // inherited method, so base.Close is needed to reach the window's close method.
            base.Close();
        });
        fullPack.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            Debug.Log("bug all");
            IapManager.instance.BuyAll();
            base.Close();
        });
        noAds.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            Debug.Log("noAds");
            IapManager.instance.BuyItems("IAPID_NOADS");
            base.Close();
        });
        levels.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            Debug.Log("levels");
            IapManager.instance.BuyItems("IAPID_LEVELS");
            base.Close();
        });
        decorations.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            Debug.Log("decorations");
            IapManager.instance.BuyItems("IAPID_DECORATION");
            base.Close();
        });
        restore.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            Debug.Log("restore");
            IapManager.instance.Restore();
            base.Close();
        });
    }

    /// <summary>
    /// Each flag is an int where 1 means owned, and a missing key reads as 0. Owning the full pack
    /// greys every item except restore. Owning all three items separately greys only the full pack
    /// in this branch, and the single-item checks below grey the rest either way. Example: if only
    /// levels is owned, the full pack shakes and only levels is greyed.
    /// </summary>
    void SetButtonState() {
        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_ALL"), 0) == 1) {
            SetGray(fullPack);
            SetGray(levels);
            SetGray(decorations);
            SetGray(noAds);
        }
        else if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_DECORATION"), 0) == 1
            && PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_LEVELS"), 0) == 1
            && PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_NOADS"), 0) == 1)
        {
            SetGray(fullPack);
        }
        else {
            Sequence shake = DOTween.Sequence();
            // The sequence is a one-second-delayed shake followed by a 0.5 s pause, and it repeats
            // 1000 times.
            shake.Append(fullPack.gameObject.GetComponent<RectTransform>().DOShakeScale(0.5f, 0.13f, 10, 90, true).SetDelay(1))
                .AppendInterval(0.5f).SetLoops(1000);
        }

        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_DECORATION"), 0) == 1) {
            SetGray(decorations);
        }

        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_LEVELS"), 0) == 1)
        {
            SetGray(levels);
        }

        if (PlayerPrefs.GetInt(GameConfigs.GetIAPID("IAPID_NOADS"), 0) == 1)
        {
            SetGray(noAds);
        }
    }

    void SetGray(Button button) {
        // Disabling only the Button component stops clicks, while the object stays visible with a
        // gray image.
        button.enabled = false;
        button.gameObject.GetComponent<Image>().color = Color.gray;
    }

    protected virtual void OnNetUnavailable()
    {
    }
    /// <summary>
    /// The appended tweens run one after another at 0.3 s each, so the five buttons appear in this
    /// order over 1.5 s.
    /// </summary>
    protected override void OnOpened()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(fullPack.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.3f))
            .Append(levels.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.3f))
            .Append(decorations.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.3f))
            .Append(restore.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.3f))
             .Append(noAds.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.3f));
    }
}
