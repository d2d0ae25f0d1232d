// Stand-in for the Unity engine (UnityEngine): RectTransformUtility, screen to world points through the camera (screen == world without one). Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            if (cam == null)
            {
                cam = Camera.main;
            }
            worldPoint = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            worldPoint.z = rect == null ? 0 : rect.position.z;
            return true;
        }
    }
}
