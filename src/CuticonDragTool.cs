/*
 * Rubbing tool that fades the rubbed sprite as its rub count rises and plays an animation while
 * rubbing. When the count reaches rubCount, it returns the tool, stops the animation, swaps the
 * net to netSp, finishes the tool and stops the scissors sound. Ending a drag also stops the
 * animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CuticonDragTool : RubTool
{
    public Animator anim;
    public SpriteRenderer net;
    public Sprite netSp;
    protected override void OnRub(Collider2D col)
    {
        base.OnRub(col);
        SpriteRenderer spr = col.transform.GetComponent<SpriteRenderer>();
        if (spr != null)
        {
            anim.enabled = true;
            // Example: with rubCount 4, one rub gives (4-1)/4 = 0.75 and four rubs give 0. The
            // float casts keep this from becoming integer division.
            float alpha = (float)(rubCount - getCount(col.name)) / (float)rubCount;
            spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, alpha);
        }
        // This completion check runs even for colliders without a SpriteRenderer.
        if (getCount(col.name) >= rubCount)
        {
            m_drag.BackPosition();
            anim.enabled = false;
            net.sprite = netSp;
            removeIndicators();
            finishTool();
            AudioManager.Instance.StopMusicByPath("Sound/tool/scissors_cut_hair");
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        anim.enabled = false;
    }
}
