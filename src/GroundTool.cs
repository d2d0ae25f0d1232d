/*
 * When the dragged tool hovers over any collider, it shows ground_1 without the OK-button effects,
 * opens the second tool plate and snaps the tool back.
 */
using UnityEngine;

public class GroundTool : CollisionTriggerTool
{
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        if (hoverObjs.Length > 0)
        {
            MusicRoomUI.Instance.secondToolOk.transform.localScale = Vector3.zero;
            MusicRoomUI.Instance.SetGroundImage(1, false);
            MusicRoomUI.Instance.ShowSecond();
            removeIndicators();
            m_drag.BackPosition();
        }
    }
}
