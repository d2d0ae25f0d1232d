/*
 * Rub tool with two modes. Digital swaps the rubbed sprite through three hair stages and finishes
 * past a count. Color fades the hair colour by the share still left to rub. In Digital mode only,
 * the start of a drag makes the role sad and the end puts it back to standing. Finish ends either
 * mode by removing indicators, returning the tool and stopping the comb sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;

public class DigitalTool : RubTool
{
    public GirlRoleManager role;
    public DigitalType type;

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        if (type == DigitalType.Digital)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/Level2/hairstyle");
            MakeUpUI.Instance.role.Sad();
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        if (type == DigitalType.Digital)
        {
            MakeUpUI.Instance.role.PlayStand();
        }
    }

    protected override void OnRub(Collider2D col)
    {
        base.OnRub(col);
        SpriteRenderer sr = col.transform.GetComponent<SpriteRenderer>();

        if (sr != null)
        {
            Debug.Log("Col Count" + getCount(col.name));
            if (type == DigitalType.Digital)
            {
                // The thresholds run in ascending order, so a later match overwrites an earlier
                // one: with a count of 100 the 30 and 90 checks both pass and hairA_3 remains.
                if (getCount(col.name) > 30)
                {
                    sr.sprite = SpriteManager.GetSprite("hairA_2");
                }

                if (getCount(col.name) > 90)
                {
                    sr.sprite = SpriteManager.GetSprite("hairA_3");
                }

                if (getCount(col.name) > 150)
                {
                    sr.sprite = SpriteManager.GetSprite("hairA_4");
                    MakeUpUI.Instance.FinishTool1();
                    Finish();
                }
            }
        }

        // This branch sits outside the SpriteRenderer check, so it runs for any rubbed collider.
        if (type == DigitalType.Color)
        {
            // Share left to rub: with rubCount 100 and a count of 25, alpha is 0.75; it reaches
            // exactly 0 only when the count equals rubCount.
            float alpha = (float)(rubCount - getCount(col.name)) / (float)rubCount;
            role.SetHairColor(alpha);
            Debug.Log("Alpha   " + alpha);
            if (alpha == 0)
            {
                Finish();
                MakeUpUI.Instance.FinishTool6();
                role.ChangeBodyColor();
            }
        }
    }

    private void Finish()
    {
        removeIndicators();
        m_drag.BackPosition();
        AudioManager.Instance.StopMusicByPath("Sound/Common/comb_use");   
    }

    public enum DigitalType
    {
        Digital, Color
    }
}
