// Stand-in for the Unity engine (UnityEngine.UI): Graphic, the base of drawn UI elements (colour, rectTransform). Not Unity's code; written from the game's calls.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;

        public RectTransform rectTransform => transform as RectTransform;
    }
}
