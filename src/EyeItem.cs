/*
 * Toggle handler for one eye choice: each change plays a click sound, and switching on paints this
 * item's index via EyeWindow.Paint.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EyeItem : MonoBehaviour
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
                EyeWindow.Instance.Paint(index);
            }
        });


    }

    
}
