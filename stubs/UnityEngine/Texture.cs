// Stand-in for the Unity engine (UnityEngine): Texture, the base of image assets. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int w, h;

        public virtual int width => w;

        public virtual int height => h;
    }
}
