/*
 * Dragging this tool swaps in its own default sprite. Hovering over any collider opens the guitar
 * window and swaps two canvas sorting orders through the window callbacks.
 */
using UnityEngine;

public class GuitarTool : CollisionTriggerTool 
{
    public Canvas canvas;
    public Canvas toolCanvas;
    public Sprite sp;
    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        // Assigned after the base handler runs, so sp replaces whatever default sprite the drag
        // start left in place.
        m_tool_default_sprite = sp;
    }
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        if (hoverObjs.Length > 0)
        {
            // The first callback puts canvas at 7 above toolCanvas at 1, and the last restores
            // canvas 1 and toolCanvas 8.
            PopWindowMgr.Instance.Open<GuitarWindow>("Guitar", WindowAnimationType.ScaleFromCenter, () =>
            {
                canvas.sortingOrder = 7;
                toolCanvas.sortingOrder = 1;
            }, null, () =>
            {
                canvas.sortingOrder = 1;
                toolCanvas.sortingOrder = 8;
            });
        }
    }
}
