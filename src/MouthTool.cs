/*
 * Each toggle carries a mouth tool type; turning it on plays a click and switches the open
 * MouthWindow to that type.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouthTool : MonoBehaviour
{
    private Toggle tool;
    public MouthToolType type;
    void Start()
    {
        tool = GetComponent<Toggle>();
        tool.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
                MouthWindow.Instance.SetType(type);
            }
        });
    }
}
