// Stand-in for the Unity engine (UnityEngine): Renderer, a drawn component with enabled and bounds. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
}
