/*
 * Counts guitar parts placed by GuitarItemTool. On the fourth it plays a string sound, then a
 * second later shows particles, finishes tool 2 in MusicRoomUI and closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GuitarWindow : PopWindow 
{
    private int count;
    public Button close;

    public override void Start()
    {
        base.Start();
        count = 0;
        close.onClick.AddListener(() =>
        {
            Close();
        });
    }

    public void AddCount()
    {
        count++;
        if (count >= 4)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/Common/guitar string");
            StartCoroutine(Finish());
        }
    }
    IEnumerator Finish()
    {
        yield return new WaitForSeconds(1);
        showToolParticles();
        MusicRoomUI.Instance.FinishTool2();
        Close();
    }
}
