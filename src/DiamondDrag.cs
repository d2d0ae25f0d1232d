/*
 * Dropping this tool on any target hides the necklace, opens the necklace decoration popup and
 * sends the tool back to its start position.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DiamondDrag : CollisionTriggerTool
{
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        if (hoverObjs.Length > 0)
        {
            // The canvas is lowered to order 1 while the popup is up; the last callback finishes
            // the tool and restores order 7.
            NecklaceUI.Instance.canvas1.sortingOrder = 1;
            NecklaceUI.Instance.DestroyNecklaceObj();
            Singleton<PopWindowMgr>.Instance.Open<NecklaceDecorationUI>("NecklaceDecorationUI", WindowAnimationType.ScaleFromCenter, null, null, delegate
            {
                finishTool();
                NecklaceUI.Instance.canvas1.sortingOrder = 7;
            });
            m_drag.BackPosition();
            removeIndicators();
            return;
        }
    }
}
