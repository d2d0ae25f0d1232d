/*
 * Potion tool with two states. UnDone opens the MagicPotion mixing window on hover, and Done pours
 * over the necklace to start the charm. In the Done state the skeleton is enlarged for the drag
 * and shrunk on the return tween. The pour replaces that return handler with one that, guarded by
 * isFirst, calls NecklaceUI.HideTool6 once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Spine.Unity;

public class PotionTool : CollisionTriggerTool
{
    public SkeletonGraphic ske;

    public GameObject necklaceMoudle;
    public PotionType type;

    bool isFirst;

    protected override void Start()
    {
        base.Start();
        // isFirst stays true until the first return after the pour; that flag limits the charm to
        // a single start.
        isFirst = true;
    }


    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);

        if (type == PotionType.Done)
        {
            ske.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1);

            // Removed first, so one scale reset stays attached however often the potion is dragged.
            m_drag.OnTweenOverAction -= ShrinkSkeleton;
            m_drag.OnTweenOverAction += ShrinkSkeleton;
        }
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        if (hoverObjs.Length > 0)
        {
            if (type == PotionType.UnDone)
            {
                m_drag.BackPosition();
                removeIndicators();
                // Opens the mixing window with a scale-from-center animation and passes a callback
                // that enlarges and moves necklaceMoudle.
                Singleton<PopWindowMgr>.Instance.Open<PotionManager>("MagicPotion", WindowAnimationType.ScaleFromCenter, null, () =>
                {
                    necklaceMoudle.transform.localScale = new Vector3(1.5f, 1.5f, 1);
                    necklaceMoudle.transform.localPosition = new Vector3(-0.87f, 0.76f, 0);
                });

            }
            else
            {
                // The plate is hidden and the layer zoom starts in the same frame as the pour.
                NecklaceUI.Instance.toolsPlate.hideTools();
                NecklaceUI.Instance.GameLayerScale();
                removeIndicators();
                m_drag.releaseAutoBack = false;
                m_drag.enabled = false;
                m_drag.canDrag = false;
                // Drag is locked and the tool moves to the pouring spot, so it stays put while the
                // clip loops.
                transform.DOLocalMove(new Vector3(-67, 51, 0), 0.5f);
                ske.AnimationState.SetAnimation(0, "water_9", true).Complete += delegate
                {
                    // The loop completes every cycle; the hand-back is set up only until the charm
                    // has started.
                    if (!isFirst)
                    {
                        return;
                    }
                    // Removing ShrinkSkeleton here leaves the skeleton at its 1.5 drag scale after
                    // this return.
                    m_drag.OnTweenOverAction -= ShrinkSkeleton;
                    m_drag.OnTweenOverAction += (x) =>
                    {
                        if (isFirst)
                        {
                            NecklaceUI.Instance.HideTool6();
                            AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Ending1/witch-1");
                            AudioManager.Instance.PlaySoundEffect("Sound/Level1/Level1_shine");
                            isFirst = false;
                        }
                    };

                    m_drag.BackPosition();

                };
            }
        }

    }

    /// <summary>
    /// Return-tween handler: shrinks the skeleton to 0.7 after a drag in the Done state.
    /// </summary>
    void ShrinkSkeleton(UGUIDrag drag)
    {
        ske.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1);
    }

    public enum PotionType
    {
        UnDone, Done
    }
}
