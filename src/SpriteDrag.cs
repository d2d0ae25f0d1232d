/*
 * OnBeginDrag records the start local position and raises OnBeginDragAction, OnDrag moves the
 * sprite and reports hovers, and OnEndDrag raises OnEndDragAction and may tween back. m_isDragging
 * gates OnDrag and OnEndDrag, and m_isTweening blocks a new pickup until the return tween
 * completes.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drags a world sprite picked up on its own collider. While dragging, the colliders under it are
/// sent by method name to this GameObject.
/// </summary>
public class SpriteDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// When null, this object's own transform moves.
    /// </summary>
    public Transform dragTarget;
    public bool releaseAutoBack = true;

    public bool sendHoverEvent;
    /// <summary>
    /// Names the methods SendMessage calls; the hover-out method gets no argument.
    /// </summary>
    public string onHoverMethodName, onHoverOutMethodName;

    public event Action<SpriteDrag> OnBeginDragAction;
    public event Action<SpriteDrag> OnEndDragAction;
    public event Action<SpriteDrag> OnTweenBackAction;

    const float BACK_TIME = 0.3f;

    bool m_isDragging;
    bool m_isTweening;
    bool m_isHovering;
    Vector3 m_startPos;

    Transform target {
        get {
            return dragTarget != null ? dragTarget : transform;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Only a sprite whose own collider is on can be picked up.
        Collider2D col = GetComponent<Collider2D>();
        // A sprite still tweening back cannot be picked up again.
        if (!enabled || m_isDragging || m_isTweening || col == null || !col.enabled) {
            return;
        }
        m_isDragging = true;
        m_isHovering = false;
        // Stored as a local position because the return tween is DOLocalMove.
        m_startPos = target.localPosition;
        if (OnBeginDragAction != null) {
            OnBeginDragAction(this);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!m_isDragging) {
            return;
        }
        // Without a main camera, raw screen pixels are used as world coordinates.
        Vector3 world = Camera.main != null ? Camera.main.ScreenToWorldPoint(eventData.position) : (Vector3)eventData.position;
        // Keeps the target's own z, so only x and y follow the pointer.
        target.position = new Vector3(world.x, world.y, target.position.z);
        if (!sendHoverEvent) {
            return;
        }
        // Only colliders on this exact GameObject are left out.
        Collider2D[] hits = Array.FindAll(Physics2D.OverlapPointAll(target.position), c => c.gameObject != gameObject);
        if (hits.Length > 0) {
            m_isHovering = true;
            SendMessage(onHoverMethodName, hits);
        }
        else if (m_isHovering) {
            m_isHovering = false;
            SendMessage(onHoverOutMethodName);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!m_isDragging) {
            return;
        }
        m_isDragging = false;
        if (OnEndDragAction != null) {
            OnEndDragAction(this);
        }
        if (releaseAutoBack) {
            m_isTweening = true;
            // OnTweenBackAction fires only after the 0.3-second tween completes and m_isTweening
            // is cleared.
            target.DOLocalMove(m_startPos, BACK_TIME).OnComplete(() => {
                m_isTweening = false;
                if (OnTweenBackAction != null) {
                    OnTweenBackAction(this);
                }
            });
        }
    }

    // A disabled sprite drops the drag; SpriteCollisionTriggerTool cleans up in its own OnDisable.
    void OnDisable()
    {
        m_isDragging = false;
    }
}
