using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// UI tool dragged by its UGUIDrag onto target colliders; the UGUI sibling of
/// SpriteCollisionTriggerTool.
/// </summary>
public class CollisionTriggerTool : BaseTool
{
    [UnityEngine.SerializeField]
    protected UnityEvent m_onHover = new UnityEvent();

    public UnityEvent onHover {
        get {
            return m_onHover;
        }
    }

    [UnityEngine.SerializeField]
    protected UnityEvent m_onBeginDrag = new UnityEvent();

    public UnityEvent onBeginDrag {
        get {
            return m_onBeginDrag;
        }
    }

    [UnityEngine.SerializeField]
    protected UnityEvent m_onEndDrag = new UnityEvent();

    public UnityEvent onEndDrag {
        get {
            return m_onEndDrag;
        }
    }

    // Drop targets; only these are reported to OnToolHover.
    public Collider2D[] cols = new Collider2D[0];

    // Drop hints shown on the targets while dragging.
    public GameObject[] indicators = new GameObject[0];

    public Sprite usedSprite;

    public bool sendHoverOnce;

    public string beginDragSoundPath, draggingSoundPath, hoverSoundPath, endDragSoundPath;

    protected UGUIDrag m_drag;

    protected bool m_isSendedHover;

    bool m_isHovering;

    protected virtual void Start()
    {
        // Targets are disabled until a drag starts, so nothing reacts to the tool while it sits
        // still.
        setTargets(false);
        removeIndicators();

        m_drag = GetComponent<UGUIDrag>();
        m_drag.OnBeginDragAction += OnDragToolBegin;
        m_drag.OnEndDragAction += OnDragToolEnd;
        m_drag.OnHoverAction += onDragHover;

        if (tool_default_Image) {
            m_tool_default_sprite = tool_default_Image.sprite;
        }
    }

    protected virtual void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        OnBeginDrag(eventData);
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        m_isSendedHover = false;
        m_isHovering = false;
        setTargets(true);
        showIndicators();
        if (!String.IsNullOrEmpty(beginDragSoundPath)) {
            AudioManager.Instance.PlaySoundEffect(beginDragSoundPath);
        }
        if (!String.IsNullOrEmpty(draggingSoundPath)) {
            AudioManager.Instance.PlayMusic(draggingSoundPath);
        }
        if (tool_default_Image && usedSprite) {
            tool_default_Image.sprite = usedSprite;
        }
        m_onBeginDrag.Invoke();
    }

    /// <summary>
    /// Also runs when the drag is cut short (BackPosition, canDrag false, the drag disabled or the
    /// tool hidden mid-drag).
    /// </summary>
    protected virtual void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        setTargets(false);
        stopHover();
        if (!String.IsNullOrEmpty(draggingSoundPath)) {
            AudioManager.Instance.StopMusicByPath(draggingSoundPath);
        }
        if (!String.IsNullOrEmpty(endDragSoundPath)) {
            AudioManager.Instance.PlaySoundEffect(endDragSoundPath);
        }
        removeIndicators();
        // Read only now, so a subclass may change it in OnDragToolBegin (GuitarTool).
        if (tool_default_Image) {
            tool_default_Image.sprite = m_tool_default_sprite;
        }
        m_onEndDrag.Invoke();
    }

    // Passes on only this tool's targets, and only when at least one is under the tool.
    void onDragHover(Collider2D[] hits)
    {
        List<Collider2D> hovered = new List<Collider2D>();
        foreach (Collider2D hit in hits) {
            if (Array.IndexOf(cols, hit) >= 0) {
                hovered.Add(hit);
            }
        }
        if (hovered.Count > 0) {
            OnToolHover(hovered.ToArray());
        }
        else {
            stopHover();
        }
    }

    /// <summary>
    /// Runs on every drag move over a target. Starts the looping hover sound and fires onHover;
    /// with sendHoverOnce only the first hover of a drag does.
    /// </summary>
    protected virtual void OnToolHover(Collider2D[] hoverObjs)
    {
        if (sendHoverOnce && m_isSendedHover) {
            return;
        }
        if (!m_isHovering && !String.IsNullOrEmpty(hoverSoundPath)) {
            AudioManager.Instance.PlayMusic(hoverSoundPath);
        }
        m_isHovering = true;
        m_isSendedHover = true;
        m_onHover.Invoke();
    }

    void stopHover()
    {
        if (m_isHovering && !String.IsNullOrEmpty(hoverSoundPath)) {
            AudioManager.Instance.StopMusicByPath(hoverSoundPath);
        }
        m_isHovering = false;
    }

    public virtual void showIndicators()
    {
        setIndicators(true);
    }

    public void removeIndicators()
    {
        setIndicators(false);
    }

    void setIndicators(bool state)
    {
        foreach (GameObject indicator in indicators) {
            if (indicator) {
                indicator.SetActive(state);
            }
        }
    }

    /// <summary>
    /// Takes c out of the targets for good; later drags no longer switch it on or off.
    /// </summary>
    public void removeCollider(Collider2D c)
    {
        cols = Array.FindAll(cols, col => col != c);
    }

    public override void OnLevelDone()
    {
        base.OnLevelDone();
        removeIndicators();
    }

    void setTargets(bool state)
    {
        foreach (Collider2D col in cols) {
            if (col) {
                col.enabled = state;
            }
        }
    }
}
