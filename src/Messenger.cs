using System;
using System.Collections.Generic;

/// <summary>
/// Event bus by name. A delegate is immutable, so a dispatch calls the listeners present when it
/// began, even if one of them adds or removes listeners.
/// </summary>
public static class Messenger
{
    static Dictionary<string, Action> events = new Dictionary<string, Action>();

    public static void AddListener(string evt, Action handler)
    {
        Action current;
        events.TryGetValue(evt, out current);
        events[evt] = current + handler;
    }

    public static void RemoveListener(string evt, Action handler)
    {
        Action current;
        if (events.TryGetValue(evt, out current))
        {
            current -= handler;
            if (current == null)
            {
                events.Remove(evt);
            }
            else
            {
                events[evt] = current;
            }
        }
    }

    public static void DispatchEvent(string evt)
    {
        Action handlers;
        if (events.TryGetValue(evt, out handlers))
        {
            handlers();
        }
    }
}
