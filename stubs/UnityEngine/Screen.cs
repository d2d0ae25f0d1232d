// Stand-in for the Unity engine (UnityEngine): Screen, the display size the host sets. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public static class Screen
    {
        internal static int w = 1080, h = 1920;

        public static int width => w;

        public static int height => h;
    }
}
