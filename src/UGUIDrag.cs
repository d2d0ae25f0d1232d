using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drags a UI tool with the pointer and reports the colliders under it on every move.
/// </summary>
public class UGUIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool releaseAutoBack = true;
    const float BACK_TIME = 0.3f;

    public event Action<UGUIDrag, PointerEventData> OnBeginDragAction;
    public event Action<UGUIDrag, PointerEventData> OnEndDragAction;
    public event Action<UGUIDrag> OnTweenOverAction;
    public event Action<Collider2D[]> OnHoverAction;

    bool m_canDrag = true;
    bool m_isDragging;
    bool m_hasStart;
    Vector3 m_startPos;
    PointerEventData m_eventData;

    /// <summary>
    /// Setting false refuses new drags and ends the one in progress.
    /// </summary>
    public bool canDrag {
        get {
            return m_canDrag;
        }
        set {
            m_canDrag = value;
            if (!value) {
                endDrag();
            }
        }
    }

    void Start()
    {
        if (!m_hasStart) {
            m_startPos = transform.localPosition;
            m_hasStart = true;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!enabled || !m_canDrag || m_isDragging) {
            return;
        }
        BaseTool tool = GetComponent<BaseTool>();
        if (tool && !tool.isToolEnable()) {
            return;
        }
        m_isDragging = true;
        m_eventData = eventData;
        m_startPos = transform.localPosition;
        m_hasStart = true;
        if (OnBeginDragAction != null) {
            OnBeginDragAction(this, eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!m_isDragging) {
            return;
        }
        m_eventData = eventData;
        Vector3 world;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, eventData.position, eventData.pressEventCamera, out world)) {
            transform.position = new Vector3(world.x, world.y, transform.position.z);
        }
        Collider2D[] hits = Physics2D.OverlapPointAll(transform.position);
        if (OnHoverAction != null) {
            OnHoverAction(hits);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!m_isDragging) {
            return;
        }
        m_eventData = eventData;
        endDrag();
        if (releaseAutoBack) {
            BackPosition();
        }
    }

    /// <summary>
    /// Tweens back to where the last drag started. A drag in progress ends at once, and dragging
    /// stays locked until the tween is over.
    /// </summary>
    public void BackPosition()
    {
        endDrag();
        m_canDrag = false;
        transform.DOKill();
        transform.DOLocalMove(m_startPos, BACK_TIME).OnComplete(() => {
            m_canDrag = true;
            if (OnTweenOverAction != null) {
                OnTweenOverAction(this);
            }
        });
    }

    // Ends the drag in progress, if any, with its end event; nothing tweens back here.
    void endDrag()
    {
        if (!m_isDragging) {
            return;
        }
        m_isDragging = false;
        if (OnEndDragAction != null) {
            OnEndDragAction(this, m_eventData);
        }
    }

    void OnDisable()
    {
        endDrag();
    }
}
