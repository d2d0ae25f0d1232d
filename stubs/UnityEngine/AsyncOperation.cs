// Stand-in for the Unity engine (UnityEngine): AsyncOperation, a load that completes on a later frame. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int readyFrame = int.MaxValue;

        public bool isDone => EngineHost.frame >= readyFrame;

        public float progress => isDone ? 1f : 0f;
    }
}
