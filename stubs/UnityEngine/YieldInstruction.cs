// Stand-in for the Unity engine (UnityEngine): YieldInstruction, the base of the values a coroutine yields to wait. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
