/*
 * Potion bottle that, on reaching a target, asks PotionManager whether its index is one of the
 * chosen potions. A match locks the drag, moves the bottle to a pouring spot, plays the pour clip
 * and, after 2.5 s, advances the cauldron colour. When the clip ends the bottle returns and its
 * drag stays off. Any other bottle snaps back.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using System.Collections;
using DG.Tweening;
public class PotionDrag : CollisionTriggerTool
{
    public SkeletonGraphic ske;
    public string anim_nam;
    public int index;
    protected override void Start()
    {
        base.Start();
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        if (hoverObjs.Length > 0)
        {
            if (PotionManager._instance.DragPotion(index))
            {
                m_drag.releaseAutoBack = false;
                m_drag.enabled = false;
                m_drag.canDrag = false;
                transform.DOLocalMove(new Vector3(-58.8f, -57.2f, 0), 0.5f);


                AudioManager.Instance.PlaySoundEffect("Sound/Common/pouring", 1, 1.3f);
                StartCoroutine(ChangeColor());

                ske.AnimationState.SetAnimation(0, anim_nam, false).Complete += delegate
                {
                    // BackEvent runs when the return tween ends, so a poured bottle cannot be
                    // picked up again.
                    m_drag.OnTweenOverAction += BackEvent;
                    m_drag.BackPosition();
                };
            }
            else
            {
                m_drag.BackPosition();
            }
        }
    }

    /// <summary>
    /// Left empty so the bottles show no hint indicators.
    /// </summary>
    public override void showIndicators()
    {
    }

    IEnumerator ChangeColor()
    {
        yield return new WaitForSeconds(2.5f);
        PotionManager._instance.SetColor();
    }

    private void BackEvent(UGUIDrag drag)
    {
        drag.enabled = false;
        drag.canDrag = false;
    }
}
