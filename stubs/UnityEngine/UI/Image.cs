// Stand-in for the Unity engine (UnityEngine.UI): Image, a UI sprite. Not Unity's code; written from the game's calls.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null)
            {
                rectTransform.sizeDelta = sprite.rect.size;
            }
        }
    }
}
