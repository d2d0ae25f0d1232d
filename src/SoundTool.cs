/*
 * On hover over any collider, shows the speaker sprite, opens SoundWindow, swaps two canvas
 * sorting orders through its callbacks, and returns the tool to its start.
 */
using UnityEngine;
using DG.Tweening;

public class SoundTool : CollisionTriggerTool
{
    public SpriteRenderer sound;
    public Canvas canvas;
    public Canvas toolCanvas;
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        if (hoverObjs.Length > 0)
        {
            sound.enabled = true;
            // The first callback puts canvas at 7 above toolCanvas at 1, and the last restores
            // canvas 1 and toolCanvas 8.
            PopWindowMgr.Instance.Open<SoundWindow>("SoundWindow", WindowAnimationType.ScaleFromCenter, () =>
            {
                canvas.sortingOrder = 7;
                toolCanvas.sortingOrder = 1;
            }, null, () =>
            {
                canvas.sortingOrder = 1;
                toolCanvas.sortingOrder = 8;
            });
            m_drag.BackPosition();
            removeIndicators();
        }
    }
}
