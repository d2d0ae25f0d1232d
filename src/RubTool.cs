using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tool that works by rubbing: every hover over a target counts one rub for that target's name.
/// Counts are kept across drags; subclasses decide when the tool is finished.
/// </summary>
public class RubTool : CollisionTriggerTool
{
    public int rubCount;

    Dictionary<string, int> m_counts = new Dictionary<string, int>();

    protected int getCount(string colliderName)
    {
        int count;
        m_counts.TryGetValue(colliderName, out count);
        return count;
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        foreach (Collider2D col in hoverObjs) {
            m_counts[col.name] = getCount(col.name) + 1;
            OnRub(col);
        }
    }

    protected virtual void OnRub(Collider2D col)
    {
    }
}
