/*
 * Dropping the tool on any target snaps it back, opens the Schedule popup and clears its hint
 * indicators.
 */
using UnityEngine;

public class ScheduleDragTool : CollisionTriggerTool
{

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);

        if(hoverObjs.Length > 0)
        {
            m_drag.BackPosition();

            Singleton<PopWindowMgr>.Instance.Open<ScheduleWindow>("Schedule");
            removeIndicators();
        }
    }
}
