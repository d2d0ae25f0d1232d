/*
 * Each toggle holds a mouth index; any state change plays a click, and turning it on makes the
 * open MouthWindow paint that index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouthItem : MonoBehaviour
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
                MouthWindow.Instance.Paint(index);
            }
      
            
        });
    }
}
