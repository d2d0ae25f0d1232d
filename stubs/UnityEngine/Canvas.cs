// Stand-in for the Unity engine (UnityEngine): Canvas, the UI root's draw settings. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public float planeDistance = 100f;
    }
}
