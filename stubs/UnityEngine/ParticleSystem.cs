// Stand-in for the Unity engine (UnityEngine): ParticleSystem, a record of Play/Stop. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying => playing;

        public void Play() => playing = true;

        public void Stop() => playing = false;
    }
}
