// Stand-in for the Unity engine (UnityEngine): RenderTexture, a texture drawn into by the renderer. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            w = width;
            h = height;
        }
    }
}
