// Stand-in for the Unity engine (UnityEngine): WaitForEndOfFrame, a coroutine wait until the frame's end, after all Updates. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
