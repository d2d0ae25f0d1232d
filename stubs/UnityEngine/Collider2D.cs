// Stand-in for the Unity engine (UnityEngine): Collider2D, a 2D shape tested by its bounds. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public bool OverlapPoint(Vector2 point)
        {
            if (!isActiveAndEnabled)
            {
                return false;
            }
            Bounds b = bounds;
            Vector3 min = b.min, max = b.max;
            return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
        }
    }
}
