// Stand-in for the Unity engine (UnityEngine.EventSystems): PointerEventData, a pointer event in screen pixels. Not Unity's code; written from the game's calls.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position, pressPosition, delta;
        public Camera pressEventCamera;
    }
}
