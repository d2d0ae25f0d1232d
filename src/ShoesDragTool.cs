/*
 * On hover, swaps the dirty shoes for the clean shoe sprite, then returns the tool, finishes it
 * and clears its indicators.
 */
using UnityEngine;

public class ShoesDragTool : CollisionTriggerTool
{
    public SpriteRenderer shoes;
    public GameObject dirtyShoes;
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        if (hoverObjs.Length > 0)
        {
            dirtyShoes.SetActive(false);
            shoes.enabled = true;
            m_drag.BackPosition();
            finishTool();
            removeIndicators();
        }
    }
}
