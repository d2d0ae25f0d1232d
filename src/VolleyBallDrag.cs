/*
 * On hover, opens the Volleyball popup window, removes the indicators and returns the tool; this
 * repeats on every hover.
 */
using UnityEngine;

public class VolleyBallDrag : CollisionTriggerTool
{

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        if (hoverObjs.Length > 0)
        {
            Singleton<PopWindowMgr>.Instance.Open<VolleyBallWindow>("Volleyball", WindowAnimationType.ScaleFromCenter);
            removeIndicators();
            m_drag.BackPosition();
        }
    }
}
