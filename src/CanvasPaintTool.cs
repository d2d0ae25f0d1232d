/*
 * Mode toggle for the paint window. Only when it turns on does it play the click sound and hand
 * its configured type to CanvasPaintWindow.SetType, so turning it off is silent.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasPaintTool : MonoBehaviour
{
    Toggle tool;
    public CanvasPaintType type;

    void Start()
    {
        tool = GetComponent<Toggle>();
        tool.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
                CanvasPaintWindow.Instance.SetType(type); 
            }
        });
    }
}
