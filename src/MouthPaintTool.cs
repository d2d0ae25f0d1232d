/*
 * When the dragged tool hovers at least one collider, dragging is locked while the tool tweens
 * through four marker points. Then the mouth window opens, and dragging is restored with the tool
 * sent back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class MouthPaintTool : CollisionTriggerTool
{
    public Transform[] trans;

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);

        // An empty hover list does nothing, so leaving every target keeps the tool draggable.
        if (hoverObjs.Length > 0)
        {
            m_drag.releaseAutoBack = false;
            m_drag.enabled = false;
            m_drag.canDrag = false;
            Sequence mySequence = DOTween.Sequence();
            // trans needs at least four entries; each step takes 0.4 s.
            mySequence.Append(transform.DOMove(trans[0].position, 0.4f));
            mySequence.Append(transform.DOMove(trans[1].position, 0.4f));
            mySequence.Append(transform.DOMove(trans[2].position, 0.4f));
            mySequence.Append(transform.DOMove(trans[3].position, 0.4f)).OnComplete(delegate
            {
                PopWindowMgr.Instance.Open<MouthWindow>("MouthWindow", WindowAnimationType.ScaleFromCenter);
                m_drag.BackPosition();
                m_drag.releaseAutoBack = true;
                m_drag.enabled = true;
                m_drag.canDrag = true;
                removeIndicators();
            });
        }
    }
}
