// Stand-in for the Unity engine (UnityEngine): WaitForSeconds, a coroutine wait in scaled time. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
