/*
 * Toggle handler for one blusher choice: every change plays a click sound, and switching on
 * applies this item's index through MakeUpUI.SetBlusher.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlusherItem : MonoBehaviour
{
    Toggle toggle;
    public int index;

    void Start()
    {
        toggle = GetComponent<Toggle>();

        toggle.onValueChanged.AddListener((isOn) =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            if (isOn)
            {
                MakeUpUI.Instance.SetBlusher(index);
            }
        });
    }


}
