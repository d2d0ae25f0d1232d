// Stand-in for the Unity engine (UnityEngine.UI): Selectable, the base of input controls (interactable). Not Unity's code; written from the game's calls.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }
}
