/*
 * Toggle that plays a click on every change and passes its index to the necklace decoration only
 * when turned on.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondItem : MonoBehaviour {

    private Toggle toggle;
    public int index;

    void Start ()
    {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener((bool isOn) => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            if (isOn) {
                NecklaceDecorationUI.Instance.SetDiamondDecoration(index);
            }
        });
	}
	
	void Update () {
    }
}
