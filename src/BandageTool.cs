/*
 * Drag tool that reveals hidden bandage sprites on the target. Each hovered object whose
 * SpriteRenderer is still disabled gets its renderer enabled, its collider removed and its
 * BandageItemDrag.Paste called. The tool then returns to its start position and the paste counter
 * goes up. The first pasted bandage's transform is kept in drag1, and ShowFinger uses it to place
 * a finger hint once five bandages are pasted. The drag-start sound plays only while the counter
 * is 0, 2 or 5.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;


public class BandageTool : CollisionTriggerTool
{

    /// <summary>
    /// Number of bandages pasted so far; it gates both the drag-start sound and the finger hint.
    /// </summary>
    int count;

    protected override void Start()
    {
        base.Start();
        count = 0;
    }

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        if (count == 0 || count == 2 || count == 5)
        {

            AudioManager.Instance.PlaySoundEffect("Sound/Level5/bandage");
        }
    }

    Transform drag1;
    FingerTool finger;
    public void ShowFinger()
    {
        if (finger == null)
        {
            finger = FingerTool.Create();
        }
        else
        {
            finger.gameObject.SetActive(true);
        }
        // The hint is placed relative to drag1, which is only assigned on the first paste, so
        // ShowFinger needs at least one paste to have happened. A finger created earlier is
        // reactivated rather than created again.
        finger.ShowTips(drag1.position + new Vector3(0.15f, -0.2f, 0f), drag1.position + new Vector3(0.5f, -0.5f, 0f), 2, -1);
    }

    public void HideFinger()
    {
        if (finger && finger.gameObject.activeInHierarchy)
        {
            finger.gameObject.SetActive(false);
        }
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);


        if (hoverObjs.Length > 0)
        {
            for (int i = 0; i < hoverObjs.Length; ++i)
            {
                SpriteRenderer spr = hoverObjs[i].gameObject.GetComponent<SpriteRenderer>();
                // Only renderers that are still disabled count, so a bandage that was already
                // revealed is never pasted or counted twice.
                if (spr && spr.enabled == false)
                {


                    // drag1 is captured only for the bandage pasted while the counter is still 0.
                    if (count == 0)
                    {
                        drag1 = hoverObjs[i].transform;
                    }
                    spr.enabled = true;
                    removeCollider(hoverObjs[i]);
                    count++;
                    spr.gameObject.GetComponent<BandageItemDrag>().Paste();
                    removeIndicators();
                    m_drag.BackPosition();
                    // From the fifth paste on, every further paste calls ShowFinger again, which
                    // reuses the same finger.
                    if(count >= 5)
                    {
                        ShowFinger();
                    }
                }
            }
        }
    }

}
