// Stand-in for the Unity engine (UnityEngine): AudioListener, the master volume. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}
