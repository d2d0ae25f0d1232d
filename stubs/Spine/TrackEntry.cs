// Stand-in for Spine (spine-csharp): one animation playing on a track. Own plain code written
// from the game's calls.
namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class TrackEntry
    {
        public string animationName;
        public bool loop;
        public float time, length;
        internal int cycles;

        // Raised from the owner's Update when the animation reaches its end (every cycle when
        // looping).
        public event TrackEntryDelegate Complete;

        internal void RaiseComplete()
        {
            if (Complete != null)
            {
                Complete(this);
            }
        }
    }
}
