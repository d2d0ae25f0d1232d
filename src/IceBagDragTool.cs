/*
 * Rubbing tool that fades the rubbed sprite using alpha = (rubCount - count) / rubCount. When
 * alpha reaches exactly 0, that is when the count equals rubCount, it finishes the tool, returns
 * it and removes the indicators; colliders without a SpriteRenderer are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IceBagDragTool : RubTool
{
    protected override void OnRub(Collider2D col)
    {
        base.OnRub(col);
        SpriteRenderer spr = col.transform.GetComponent<SpriteRenderer>();
        if (spr != null)
        {
            float alpha = (float)(rubCount - getCount(col.name)) / (float)rubCount;
            spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, alpha);
            if (alpha == 0)
            {
                finishTool();
                m_drag.BackPosition();
                removeIndicators();
            }
        }
    }
}
