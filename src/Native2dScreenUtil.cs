/*
 * Each getter passes fractions of the screen's width and height to ScreenPoint, for example (0.5,
 * 1) for top centre. ScreenPoint turns these into pixels and unprojects them through Camera.main,
 * so a camera tagged MainCamera must exist.
 */
using UnityEngine;

/// <summary>
/// World positions of the screen's anchors, seen through Camera.main.
/// </summary>
public static class Native2dScreenUtil
{
    public static Vector3 GetScreenCenter() { return ScreenPoint(0.5f, 0.5f); }
    public static Vector3 GetScreenTopCenter() { return ScreenPoint(0.5f, 1f); }
    public static Vector3 GetScreenBottomCenter() { return ScreenPoint(0.5f, 0f); }
    public static Vector3 GetScreenMiddleLeft() { return ScreenPoint(0f, 0.5f); }
    public static Vector3 GetScreenMiddleRight() { return ScreenPoint(1f, 0.5f); }
    public static Vector3 GetScreenTopLeft() { return ScreenPoint(0f, 1f); }
    public static Vector3 GetScreenTopRight() { return ScreenPoint(1f, 1f); }
    public static Vector3 GetScreenBottomLeft() { return ScreenPoint(0f, 0f); }
    public static Vector3 GetScreenBottomRight() { return ScreenPoint(1f, 0f); }

    static Vector3 ScreenPoint(float x, float y)
    {
        // On a 1080x1920 screen, (1, 1) becomes pixel (1080, 1920); a z of 0 puts the result at
        // the camera's own depth.
        return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * x, Screen.height * y, 0));
    }
}
