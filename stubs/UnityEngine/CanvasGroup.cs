// Stand-in for the Unity engine (UnityEngine): CanvasGroup, the alpha of a UI subtree. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
