/*
 * Dropped on any overlapping collider, this tool sets the necklace type and springs back to its
 * start.
 */
using UnityEngine;

public class NecklaceDrag : CollisionTriggerTool
{
    public NecklaceType type;
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        if (hoverObjs.Length > 0)
        {
            NecklaceUI.Instance.SetType(type);
            m_drag.BackPosition();
            removeIndicators();
        }
    }
}
