/*
 * Once the tool is hovered over a target, it plays a fixed four-point move, then opens the blusher
 * sub-tools and hands the drag back.
 */
using UnityEngine;
using DG.Tweening;

public class BlusherTool : CollisionTriggerTool
{


    public Transform[] trans;

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        // Dragging is locked so the tool cannot be pulled off the path while the sequence plays;
        // the completion callback unlocks it.
        m_drag.releaseAutoBack = false;
        m_drag.enabled = false;
        m_drag.canDrag = false;

        // Each leg lasts 0.4 s, so the whole path takes 1.6 s; trans needs at least four entries.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOMove(trans[0].position, 0.4f));
        sequence.Append(transform.DOMove(trans[1].position, 0.4f));
        sequence.Append(transform.DOMove(trans[2].position, 0.4f));
        sequence.Append(transform.DOMove(trans[3].position, 0.4f)).OnComplete(() =>
        {
            MakeUpUI.Instance.secondToolOk.transform.localScale = Vector3.zero;
            MakeUpUI.Instance.ShowSecondTool("Blusher");

            m_drag.BackPosition();

            m_drag.enabled = true;
            m_drag.canDrag = true;
            m_drag.releaseAutoBack = true;
            removeIndicators();
        });
    }
}
