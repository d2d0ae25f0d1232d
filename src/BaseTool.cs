using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A tool icon on the tool plate. The level screens find it by toolName and listen to OnFinished.
/// </summary>
public class BaseTool : MonoBehaviour
{
    public string toolName = "";

    public Image tool_default_Image;

    // The sprite the icon rests on; it is put back on the icon when a drag ends.
    protected Sprite m_tool_default_sprite;

    public event Action<BaseTool> OnFinished;

    /// <summary>
    /// Asked before a drag starts; any handler that returns false refuses the drag.
    /// </summary>
    public Func<BaseTool, bool> toolEnableCheckHandler;

    public void finishTool()
    {
        if (OnFinished != null)
        {
            OnFinished(this);
        }
    }

    public bool isToolEnable()
    {
        if (toolEnableCheckHandler == null)
        {
            return true;
        }
        foreach (Func<BaseTool, bool> check in toolEnableCheckHandler.GetInvocationList())
        {
            if (!check(this))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Called by the drag when it starts; not a drag handler itself, so it runs once per drag.
    /// </summary>
    public virtual void OnBeginDrag(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Locks the tool once the level is done.
    /// </summary>
    public virtual void OnLevelDone()
    {
        UGUIDrag drag = GetComponent<UGUIDrag>();
        if (drag)
        {
            drag.enabled = false;
        }
    }
}
