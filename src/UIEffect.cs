/*
 * Moves an effect target into place with DOTween and back out. Start computes two world positions
 * once: a target, taken from a screen anchor or the current position plus an offset, and an appear
 * position shifted from it by appearDirection. It then puts the target at the appear position and,
 * when autoShow is set, shows after delay. show tweens to the target, optionally overshooting and
 * settling back, and raises OnShowEnd. disAppear tweens to a point chosen by disAppearType and can
 * deactivate the target.
 */
using DG.Tweening;
using UnityEngine;

public class UIEffect : Effect
{
    public enum AppearDirection
    {
        None,
        Left,
        Right,
        Center,
        Up,
    }
    public enum DisAppearType
    {
        None,
        AppearPoint,
        OppositeAppearPoint,
    }
    public enum TargetType {
        None,
        CURRENT,
        CENTER,
        TOP,
        BOTTOM,
        LEFT,
        RIGHT,
        TOP_LEFT,
        TOP_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_RIGHT,
    }
    public AppearDirection appearDirection;
    public TargetType targetType;//屏幕的哪个位置
    public DisAppearType disAppearType = DisAppearType.AppearPoint;
    public Vector2 targetOffset = Vector2.zero;
    public float appearOffset = 1;
    public Ease easeShow = Ease.InBack;
    public Ease easeDisappear;
    public float tweenTime = 0.5f;
    public float tweenTimeDisappear = 0.5f;
    public bool disAppearAffterEffect = true;

    public bool showMoveBackEffect = false;

    /// <summary>
    /// Set only in Start. The properties give subclasses read access, so both positions stay fixed
    /// even if the screen or the target moves later.
    /// </summary>
    private Vector3 m_targetPos;
    protected Vector3 targetPos
    {
        get
        {
            return m_targetPos;
        }
    }

    private Vector3 m_appearPos;
    protected Vector3 appearPos
    {
        get
        {
            return m_appearPos;
        }
    }





    protected override void Start()
    {
        if (effectTarget == null)
        {
            effectTarget = transform;
        }

        m_targetPos = getTargetPosition();
        m_appearPos = getAppearPosition(m_targetPos);

        effectTarget.position = m_appearPos;

        if (autoShow)
        {
            delayShow(delay);
        }
    }
    /// <summary>
    /// Example with target (3,2) and appearOffset 1: Left gives (2,2), Right gives (4,2) and Up
    /// gives (3,3). Center zeroes x and y but keeps z. None leaves the target position, so show
    /// then has no distance to move.
    /// </summary>
    private Vector3 getAppearPosition(Vector3 targetPos)
    {
        Vector3 appearPos = targetPos;
        switch (appearDirection)
        {
            case AppearDirection.Left:
                appearPos.x = targetPos.x - appearOffset;
                break;
            case AppearDirection.Right:
                appearPos.x = targetPos.x+appearOffset;
                break;
            case AppearDirection.Center:
                appearPos.x = 0;
                appearPos.y = 0;
                break;
            case AppearDirection.Up:
                appearPos.y = targetPos.y + appearOffset;
                break;

        }
        return appearPos;
    }
    private Vector3 getTargetPosition() {

        Vector3 targetPosition = effectTarget.position;
        switch (targetType) {
            case TargetType.CURRENT:
                targetPosition = effectTarget.position;
                break;
            case TargetType.CENTER:
                targetPosition = Native2dScreenUtil.GetScreenCenter();
                break;
            case TargetType.TOP:
                targetPosition = Native2dScreenUtil.GetScreenTopCenter();
                break;
            case TargetType.BOTTOM:
                targetPosition = Native2dScreenUtil.GetScreenBottomCenter();
                break;
            case TargetType.LEFT:
                targetPosition = Native2dScreenUtil.GetScreenMiddleLeft();
                break;
            case TargetType.RIGHT:
                targetPosition = Native2dScreenUtil.GetScreenMiddleRight();
                break;
            case TargetType.TOP_LEFT:
                targetPosition = Native2dScreenUtil.GetScreenTopLeft();
                break;
            case TargetType.TOP_RIGHT:
                targetPosition = Native2dScreenUtil.GetScreenTopRight();
                break;
            case TargetType.BOTTOM_LEFT:
                targetPosition = Native2dScreenUtil.GetScreenBottomLeft();
                break;
            case TargetType.BOTTOM_RIGHT:
                targetPosition = Native2dScreenUtil.GetScreenBottomRight();
                break;
        }

        // targetOffset is scaled by the local scale of this component's parent, not of
        // effectTarget's parent. For example, offset (2,0) under a parent scaled 0.5 moves the
        // target 1 unit in x.
        float parentXscale = 1;
        float parentYscale = 1;
        if (transform.parent) {
            parentXscale = transform.parent.localScale.x;
            parentYscale = transform.parent.localScale.y;
        }

        targetPosition.x += targetOffset.x*parentXscale;
        targetPosition.y += targetOffset.y*parentYscale;
        // z is always taken from effectTarget, so the screen anchors only set x and y.
        targetPosition.z = effectTarget.position.z;
        return targetPosition;
    }

    public override void show()
    {
        if (showMoveBackEffect)
        {
            
            // dir points from the appear position to the target, and adding a tenth of it
            // overshoots past the target. Appear (2,2) and target (3,2) give (3.1,2): the target
            // moves to (3,2) in tweenTime, out to 3.1 in 0.2 s, then back in 0.1 s.
            Vector3 startPos = m_targetPos;
            Vector3 dir = m_targetPos - m_appearPos;
            startPos = m_targetPos + new Vector3(dir.x * 0.1f, dir.y * 0.1f, 0);

            Sequence seq = DOTween.Sequence();
            seq.Append(effectTarget.DOMove(m_targetPos, tweenTime).SetEase(easeShow));
            seq.Append(effectTarget.DOMove(startPos, 0.2f));
            seq.Append(effectTarget.DOMove(m_targetPos, 0.1f));
            seq.Play().OnComplete(()=> {
                showEnd();
            });

        }
        else {
            // This branch applies no easeShow, so DOTween's default ease is used.
            effectTarget.DOMove(m_targetPos, tweenTime).OnComplete(() => {
                showEnd();
            });
        }

    }
    public override void disAppear()
    {
        Vector3 target = getDisAppearPosition(m_appearPos, m_targetPos);
        // The OnComplete step only deactivates the target. OnDisAppearEnd is not raised here, so
        // listeners of that event hear nothing from a plain UIEffect.
        effectTarget.DOMove(target, tweenTimeDisappear).SetEase(easeDisappear).OnComplete(() =>
        {
            if (disAppearAffterEffect)
            {
                effectTarget.gameObject.SetActive(false);
            }
        });
    }

    private Vector3 getDisAppearPosition(Vector3 appearPos,Vector3 targetPos) {
        Vector3 target = effectTarget.position;
        switch (disAppearType) { 
            case DisAppearType.AppearPoint:
                target = appearPos;
                break;
            // Mirrors the appear point through the target: appear (2,2) and target (3,2) give
            // (4,2). With None the current position is kept, so only the optional deactivation
            // happens.
            case DisAppearType.OppositeAppearPoint:
                Vector3 dir = targetPos - appearPos;
                target = targetPos + dir;
                break;
        }
        return target;

    }
}
