/*
 * Floor toggle that plays the click sound on every change. When it turns on, it asks MusicRoomUI
 * to apply its ground image by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroundItem : MonoBehaviour
{
    Toggle toggle;
    public int index;

    void Start()
    {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener((bool isOn)=> {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            if(isOn)
            {
                MusicRoomUI.Instance.SetGroundImage(index, true);
            }
        });
    }
}
