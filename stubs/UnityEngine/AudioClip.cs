// Stand-in for the Unity engine (UnityEngine): AudioClip, a sound asset with a length (1 s unless set). Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal float seconds = 1f;

        public float length => seconds;
    }
}
