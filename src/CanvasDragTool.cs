/*
 * Drag tool that opens the canvas paint popup when dropped on a target and then returns the tool
 * to its start position. Open receives three callbacks. The first hides the canvas paint, hides
 * the tool plate instantly and disables the buttons. The third re-enables the buttons and pops the
 * tools back in.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasDragTool : CollisionTriggerTool
{
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        if (hoverObjs.Length > 0)
        {
            Singleton<PopWindowMgr>.Instance.Open<CanvasPaintWindow>("CanvasPaint", WindowAnimationType.ScaleFromCenter,() => {
                  MusicRoomUI.Instance.HideCanvasPaint();
                  MusicRoomUI.Instance.toolsPlate.hideTools(0f);
                  MusicRoomUI.Instance.SetButtonState(false);
             },null,()=> {
                 MusicRoomUI.Instance.SetButtonState(true);
                 MusicRoomUI.Instance.toolsPlate.popTools();
             });
            removeIndicators();
            m_drag.BackPosition();
        }
    }
}
