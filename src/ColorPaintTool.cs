using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Door decoration tool: dropping it on its target opens the decoration popup.
/// </summary>
public class ColorPaintTool : CollisionTriggerTool
{
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        m_drag.BackPosition();
        Singleton<PopWindowMgr>.Instance.Open<PaintWindow>(GameConfigs.Paint_Window);
        removeIndicators();
    }
}
