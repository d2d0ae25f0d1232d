/*
 * Turns a sprite dragged by a SpriteDrag on the same object into a tool that reacts when it hovers
 * over target colliders. Start disables the targets and hooks the drag's events. Beginning a drag
 * enables the targets, swaps in usedSprite, hides the shadow and starts sounds, particles and
 * tips; ending a drag undoes all of that. Hover reports are matched against cols and forwarded
 * through onHover, with the matched collider exposed in hoverCollider2D. Subclasses extend the
 * virtual handlers.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 触发器功能:
/// 1. 拖拽功能
/// </summary>
public class SpriteCollisionTriggerTool : MonoBehaviour
{
    [UnityEngine.SerializeField]
    protected UnityEngine.Events.UnityEvent m_onHover = new UnityEngine.Events.UnityEvent();

    public UnityEngine.Events.UnityEvent onHover {
        get {
            return m_onHover;
        }
    }

    [UnityEngine.SerializeField]
    protected UnityEngine.Events.UnityEvent m_onBeginDrag = new UnityEngine.Events.UnityEvent();

    public UnityEngine.Events.UnityEvent onBeginDrag {
        get {
            return this.m_onBeginDrag;
        }
    }

    [UnityEngine.SerializeField]
    protected UnityEngine.Events.UnityEvent m_onEndDrag = new UnityEngine.Events.UnityEvent();

    public UnityEngine.Events.UnityEvent onEndDrag {
        get {
            return this.m_onEndDrag;
        }
    }

    public Sprite usedSprite;
    public GameObject shadow;

    public Collider2D[] cols;

    protected SpriteDrag m_drag;

    public bool sendHoverOnce;

    protected bool m_isSendedHover;

    private Collider2D m_hoverCollider2D;

    public Collider2D hoverCollider2D {
        get {
            return m_hoverCollider2D;
        }
    }

    protected SpriteRenderer m_render;
    protected Sprite m_default;

    public Sprite defaultSprite {
        get {
            return m_default;
        }
    }

    public string beginDragSoundPath, draggingSoundPath, hoverSoundPath, endDragSoundPath, startDragSoundTipPath;
    public ParticleSystem dragingParticle;

    public Transform tips, draggingTips;

    protected virtual void Start()
    {
        for (int i = 0; i < cols.Length; i++) {
            if(cols[i])
                cols[i].enabled = false;
        }

        // A SpriteDrag component is required, since Start uses it without a null check.
        m_drag = GetComponent<SpriteDrag>();

        m_drag.OnBeginDragAction += OnBeginDragAction;
        m_drag.OnEndDragAction += OnEndDragAction;

        m_drag.sendHoverEvent = true;
        // These strings equal the names of the hover handlers below, so they must change together.
        m_drag.onHoverMethodName = "OnToolHover";//碰撞方法名字
        m_drag.onHoverOutMethodName = "OnToolHoverOut";
        m_drag.OnTweenBackAction += OnTweenBackAction;
        if (m_drag.dragTarget == null) {
            m_drag.dragTarget = m_drag.transform;
        }
        // The default sprite is read from the drag target, which falls back to this object's
        // transform, and it is restored on every end drag.
        m_render = m_drag.dragTarget.GetComponent<SpriteRenderer>();
        if (m_render) {
            m_default = m_render.sprite;
        }

    }

    protected virtual void OnTweenBackAction(SpriteDrag obj) {
        if (draggingTips) {
            draggingTips.gameObject.SetActive(false);
        }
        if (shadow) {
            shadow.SetActive(true);
        }
        // m_isSendedHover is cleared only here and in OnDisable, not on end drag. So with
        // sendHoverOnce, a tool that was dropped without tweening back sends no further hover.
        m_isSendedHover = false;
    }

    protected virtual void OnToolHover(GameObject target)
    {

    }

    /// <summary>
    /// Example: hoverObjs is [A, B] and cols is [B, C]. A matches nothing and B matches cols[0], so
    /// B becomes hoverCollider2D and onHover fires. Without sendHoverOnce, every matching entry
    /// fires onHover and the last match is kept.
    /// </summary>
    protected virtual void OnToolHover(Collider2D[] hoverObjs)
    {
        if (sendHoverOnce && m_isSendedHover) {
            return;
        }
        Collider2D hoverCollider = null;
        for (int i = 0; i < hoverObjs.Length && !(sendHoverOnce && m_isSendedHover); i++)
        {
            for (int j = 0; j < cols.Length; j++)
            {
                if (hoverObjs[i] == cols[j])
                {
                    hoverCollider = cols[j];
                    if (!string.IsNullOrEmpty(hoverSoundPath)) {
                        // A one-shot hover plays a sound effect. Repeated hovers use PlayMusic,
                        // which OnToolHoverOut and OnEndDragAction stop by path.
                        if (sendHoverOnce) {
                            AudioManager.Instance.PlaySoundEffect(hoverSoundPath);
                        }
                        else {
                            AudioManager.Instance.PlayMusic(hoverSoundPath);
                        }
                        
                    }
                    m_hoverCollider2D = hoverCollider;
                    this.m_onHover.Invoke();
                    m_isSendedHover = true;
                    // Stops checking the other targets for this collider only; later entries in
                    // hoverObjs can still match unless sendHoverOnce is set.
                    break;
                }
            }
        }
    }

    protected virtual void OnToolHoverOut()
    {
        if (!string.IsNullOrEmpty(hoverSoundPath))
        {
            AudioManager.Instance.StopMusicByPath(hoverSoundPath);
        }
        m_hoverCollider2D = null;
    }

    protected virtual void OnBeginDragAction(SpriteDrag drag)
    {
        if (dragingParticle)
        {
            dragingParticle.Play();
        }
        if (draggingTips)
        {
            draggingTips.gameObject.SetActive(true);
        }
        if (tips) {
            tips.gameObject.SetActive(false);
        }
        if (!String.IsNullOrEmpty(beginDragSoundPath)) {
            AudioManager.Instance.PlaySoundEffect(beginDragSoundPath);
        }
        if (!String.IsNullOrEmpty(draggingSoundPath)) {
            AudioManager.Instance.PlayMusic(draggingSoundPath);
        }
        if (!String.IsNullOrEmpty(startDragSoundTipPath))
        {
            AudioManager.Instance.PlayMusic(startDragSoundTipPath, 1, false, false);
        }
        // Targets are enabled only while dragging, so hovers match only during a drag. Null
        // entries in cols are skipped.
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i])
                cols[i].enabled = true;
        }

        if (shadow)
        {
            shadow.SetActive(false);
        }

        if (m_render && usedSprite) {
            m_render.sprite = usedSprite;
        }
        this.m_onBeginDrag.Invoke();
    }

    protected virtual void OnEndDragAction(SpriteDrag drag)
    {
        if (dragingParticle)
        {
            dragingParticle.Stop();
        }
        if (draggingTips) {
            draggingTips.gameObject.SetActive(false);
        }
        if (!String.IsNullOrEmpty(hoverSoundPath)) {
            AudioManager.Instance.StopMusicByPath(hoverSoundPath);
        }
        if (!String.IsNullOrEmpty(draggingSoundPath)) {
            AudioManager.Instance.StopMusicByPath(draggingSoundPath);
        }
        if (!String.IsNullOrEmpty(endDragSoundPath)) {
            AudioManager.Instance.PlaySoundEffect(endDragSoundPath);
        }

        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i])
                cols[i].enabled = false;
        }

        // Stops the hover sound and clears the hovered collider before the sprite is restored and
        // onEndDrag fires.
        OnToolHoverOut();
        if (m_render) {
            m_render.sprite = m_default;
        }
        m_hoverCollider2D = null;
        this.m_onEndDrag.Invoke();
    }

    void OnDisable() {
        m_isSendedHover = false;
        // These handlers do not use the drag argument, so null is passed. This also fires
        // onEndDrag and the end sound when no drag was in progress.
        OnEndDragAction(null);
    }
}
