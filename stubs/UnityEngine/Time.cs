// Stand-in for the Unity engine (UnityEngine): Time, the frame clock the host advances. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public static class Time
    {
        internal static float now, delta;

        public static float time => now;

        public static float deltaTime => delta;
    }
}
