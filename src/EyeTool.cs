/*
 * Each toggle carries an eye tool type; turning it on plays a click and switches the open
 * EyeWindow to that type.
 */
using UnityEngine;
using UnityEngine.UI;

public class EyeTool : MonoBehaviour
{
    private Toggle tool;
    public EyeToolType type;
    void Start()
    {
        tool = GetComponent<Toggle>();
        tool.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
                EyeWindow.Instance.SetType(type);
            }
        });
    }
}
