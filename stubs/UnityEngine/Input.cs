// Stand-in for the Unity engine (UnityEngine): Input, the pointer and keys the host sets, with per-frame down/up. Not Unity's code; written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Pointer and keys are stored by the host and take effect at BeginFrame; unlike Unity, GetKey
    /// answers like GetKeyDown, and only mouse button 0 reports.
    /// </summary>
    public static class Input
    {
        internal static Vector3 pointer;
        internal static bool held, pendDown, pendUp, down, up;
        internal static HashSet<KeyCode> pendKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition => pointer;

        public static bool GetMouseButton(int button) => button == 0 && held;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        internal static void Set(Vector3 pos, bool press)
        {
            pointer = pos;
            if (press && !held)
            {
                pendDown = true;
            }
            if (!press && held)
            {
                pendUp = true;
            }
            held = press;
        }

        internal static void BeginFrame()
        {
            down = pendDown;
            up = pendUp;
            pendDown = pendUp = false;
            keys = pendKeys;
            pendKeys = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            down = up = false;
            keys.Clear();
        }

        internal static void Clear()
        {
            pointer = Vector3.zero;
            held = pendDown = pendUp = false;
            EndFrame();
            pendKeys.Clear();
        }
    }
}
