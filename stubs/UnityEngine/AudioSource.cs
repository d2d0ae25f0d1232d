// Stand-in for the Unity engine (UnityEngine): AudioSource, a plain record of what plays (isPlaying from Play until Stop or the clip's end). Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        float playEnd = -1f, shotEnd = -1f;

        public bool isPlaying => Time.time < playEnd || Time.time < shotEnd;

        public void Play() => PlayDelayed(0f);

        public void PlayDelayed(float delay) => playEnd = loop ? float.MaxValue : Time.time + delay + (clip == null ? 0f : clip.length);

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
            {
                shotEnd = System.Math.Max(shotEnd, Time.time + clip.length);
            }
        }

        public void Stop() => playEnd = shotEnd = -1f;
    }
}
