// Stand-in for the Unity engine (UnityEngine.UI): RawImage, a UI texture. Not Unity's code; written from the game's calls.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        public Texture texture;
    }
}
