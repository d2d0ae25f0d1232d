/*
 * When the dragged tool hovers a target, dragging is locked while the tool tweens through four
 * marker points. After that the tool is returned to its start, dragging is restored and the eye
 * window opens.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class EyePaintTool : CollisionTriggerTool
{
    public Transform[] trans;

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        m_drag.releaseAutoBack = false;
        m_drag.enabled = false;
        m_drag.canDrag = false;
        Sequence mySequence = DOTween.Sequence();
        // trans needs at least four entries. The steps run one after another at 0.4 s each, so the
        // completion callback fires after 1.6 s.
        mySequence.Append(transform.DOMove(trans[0].position, 0.4f));
        mySequence.Append(transform.DOMove(trans[1].position, 0.4f));
        mySequence.Append(transform.DOMove(trans[2].position, 0.4f));
        mySequence.Append(transform.DOMove(trans[3].position, 0.4f)).OnComplete(() =>
        {
            m_drag.BackPosition();
            m_drag.releaseAutoBack = true;
            m_drag.enabled = true;
            m_drag.canDrag = true;
            PopWindowMgr.Instance.Open<EyeWindow>("EyeWindow", WindowAnimationType.ScaleFromCenter);
            m_drag.BackPosition();
            removeIndicators();
        });
    }
}
