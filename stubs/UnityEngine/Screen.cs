// Stand-in for the Unity engine (UnityEngine): Screen, the display size (a phone's 1080x1920). Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1080;

        public static int height => 1920;
    }
}
