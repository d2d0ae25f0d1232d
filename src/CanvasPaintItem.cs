/*
 * Palette toggle that plays a click sound on every change. Only when it turns on does it pass its
 * index to CanvasPaintWindow.SetPaint, which reads it as a 1-based colour number or as a sticker
 * number depending on the current mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasPaintItem : MonoBehaviour
{
    Toggle toggle;
    public int index;

    void Start()
    {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener((bool isOn) =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            if (isOn)
            {
                CanvasPaintWindow.Instance.SetPaint(index);
            }
        });
    }
}
