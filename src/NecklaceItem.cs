/*
 * Each toggle change plays a click sound, but only switching on tells NecklaceUI to show this
 * item's necklace texture.
 */
using UnityEngine;
using UnityEngine.UI;

public class NecklaceItem : MonoBehaviour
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
                NecklaceUI.Instance.SetNecklaceTexture(index);
            }
        });
    }
}
