/*
 * A rating prompt with three buttons that each play a click sound. One closes it and opens a
 * second RateUS window named RateUs2. One calls PluginManager.RateUs and closes. The third just
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUS : PopWindow
{
    public Button why;
    public Button rateUs;
    public Button no;

    public override void Start()
    {

        why.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button", 1, 0);
            Close();
            Singleton<PopWindowMgr>.Instance.Open<RateUS>("RateUs2", WindowAnimationType.ScaleFromCenter, () =>
            {
            }, null, () =>
            {
            }, true);
        });

        rateUs.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button", 1, 0);
            PluginManager.Instance.RateUs();
            Close();
        });

        no.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button", 1, 0);
            Close();
        });
    }
}
