/*
 * Popup shown after the selfie clip. It rebuilds the decorated door from what SchoolUI stored in
 * FinishTool2, and its OK button finishes tool5 and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class SelfieWindow : PopWindow
{
    public Image figure;
    public Image door;
    public Transform sticker;
    public Button Ok;
    public override void Start()
    {
        base.Start();
        Ok.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            SchoolUI.Instance.FinishTool5();
            Close();
            showToolParticles();
        });
    }


    public void SetBg()
    {
        // With figure 0, meaning none was picked, the figure image is left as the prefab has it. A
        // non-null sticker object is cloned whole under the sticker transform.
        door.color = SchoolUI.Instance.Color;
        if (SchoolUI.Instance.Figure != 0)
        {
            string path = GameConfigs.GetStreamPath("Level4/figure/figure_", SchoolUI.Instance.Figure);
            ResManager.Instance.LoadSpriteFromStreamingAsset(path, obj => {
                figure.sprite = obj;
                figure.gameObject.SetActive(true);
            }, new Vector2(0.5f, 0.5f));
        }

       
            if (SchoolUI.Instance.Sticker != null)
            {
                Instantiate(SchoolUI.Instance.Sticker, sticker);
            }
        
       

    }
}
