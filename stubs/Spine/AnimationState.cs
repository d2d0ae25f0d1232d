// Stand-in for Spine (spine-csharp): the animation state of a skeleton. No skeleton data exists,
// so each animation lasts a default second unless the host set a length for its name.
// Own plain code written from the game's calls.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        static readonly Dictionary<string, float> lengths = new Dictionary<string, float>();

        internal object owner;

        // The entry playing on track 0 (the only track the game uses).
        public TrackEntry current;

        public static void SetLength(string name, float seconds)
        {
            lengths[name] = seconds;
        }

        public static void ClearLengths()
        {
            lengths.Clear();
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            float length;
            if (animationName == null || !lengths.TryGetValue(animationName, out length))
            {
                length = 1f;
            }
            current = new TrackEntry { animationName = animationName, loop = loop, length = length };
            return current;
        }

        // Called by the owning component's Update. A handler may set a new animation; the
        // replaced entry then raises nothing more.
        internal void Update(float dt)
        {
            TrackEntry e = current;
            if (e == null || (!e.loop && e.cycles > 0))
            {
                return;
            }
            e.time += dt;
            if (e.time >= e.length * (e.cycles + 1))
            {
                e.cycles++;
                e.RaiseComplete();
            }
        }
    }
}
