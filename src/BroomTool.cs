/*
 * Sweeping tool that clears mess objects one at a time. Hovering locks the drag, starts the sweep
 * animation and sound, and starts Disapper on the first hovered object. After one second, Disapper
 * spins that object and hides it, unlocks and returns the tool, and counts the sweep. The fifth
 * sweep finishes the tool. Ending a drag stops the animation, and the drag-start sound plays only
 * while the count is 0, 2 or 5.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class BroomTool : CollisionTriggerTool
{
    public Animator anim; ///扫地的东西动画

    int count;

    protected override void Start()
    {
        base.Start();
        anim.enabled = false;
        count = 0;
    }

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        if(count == 0 || count == 2 || count == 5)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/Level6/mess");
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        anim.enabled = false;
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        if (hoverObjs.Length > 0)
        {
            // Dragging and auto-return are switched off so the tool stays over the mess during the
            // one-second wait; Disapper restores all three flags.
            m_drag.enabled = false;
            m_drag.canDrag = false;
            m_drag.releaseAutoBack = false;
            anim.enabled = true;
            AudioManager.Instance.PlaySoundEffect("Sound/Common/sweep");
            // Only the first hovered collider is swept per hover.
            StartCoroutine(Disapper(hoverObjs[0].gameObject));
        }
    }

    IEnumerator Disapper(GameObject obj)
    {
        yield return new WaitForSeconds(1);
        // Rotates 720 degrees in 0.5 s, and FastBeyond360 keeps the full turns instead of taking
        // the shortest path. The object is deactivated only when the tween completes, after the
        // rest of this coroutine has already run.
        obj.transform.DOLocalRotate(new Vector3(0f, 0f, 360 * 2), 0.5f, RotateMode.FastBeyond360).OnComplete(() => { obj.SetActive(false); });
        anim.enabled = false;
        m_drag.canDrag = true;
        m_drag.enabled = true;
        m_drag.releaseAutoBack = true;
        m_drag.BackPosition();
        removeIndicators();
        AddCount();
    }

    public void CleanAnim()
    {
    }

    public void AddCount()
    {
        count++;
        // Sweeps are counted upward, and finishTool is called from the fifth sweep on.
        if (count >= 5)
        {
            finishTool();
        }
    }
}
