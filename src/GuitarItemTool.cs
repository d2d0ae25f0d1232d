/*
 * Each drop on any collider plays a click, reveals the placed guitar part, hides this tool and
 * counts toward GuitarWindow's four-drop finish.
 */
using UnityEngine;

public class GuitarItemTool : CollisionTriggerTool
{
    public GameObject guitarIem;
    public GuitarWindow window;

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        if (hoverObjs.Length > 0)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/Common/SceduleClick");
            guitarIem.SetActive(true);
            this.gameObject.SetActive(false);
            window.AddCount();
            removeIndicators();
        }
    }
}
