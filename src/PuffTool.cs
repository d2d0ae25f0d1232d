/*
 * Fades each rubbed sprite as it is rubbed and pulses the tool image while rubbing goes on. OnRub
 * sets the sprite's alpha from the share of rubs left, and canPlay lets only one pulse run at a
 * time until its sequence ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class PuffTool : RubTool
{
    bool canPlay;

    protected override void Start()
    {
        base.Start();
        canPlay = true;
    }

    protected override void OnRub(Collider2D col)
    {
        base.OnRub(col);
        SpriteRenderer f = col.transform.GetComponent<SpriteRenderer>();
        if (f != null)
        {
            // Multiplying by 1f avoids integer division, e.g. rubCount 10 and getCount 4 give 0.6,
            // not 0.
            float amount = (rubCount - getCount(col.name) ) * 1f / rubCount;
            f.color = new Color(f.color.r, f.color.g, f.color.b, amount);

            if (canPlay)
            {
                canPlay = false;
                DoScale();
            }

            // The `<=` test also catches a negative alpha when the count passes rubCount.
            if (amount <= 0)
            {
                m_drag.BackPosition();
                finishTool();
                removeIndicators();
            }
        }
    }

    void DoScale()
    {
        Sequence sequence = DOTween.Sequence();
        // Two grow-and-shrink pulses of 0.2s each, 0.8s in all.
        sequence.Append(tool_default_Image.gameObject.GetComponent<RectTransform>().DOScale(new Vector2(1.1f, 1.1f), 0.2f)).
            Append(tool_default_Image.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.2f)).
            Append(tool_default_Image.gameObject.GetComponent<RectTransform>().DOScale(new Vector2(1.1f, 1.1f), 0.2f)).
            Append(tool_default_Image.gameObject.GetComponent<RectTransform>().DOScale(Vector2.one, 0.2f)).
            OnComplete(() =>
            {
                canPlay = true;
            });
    }

    
}
