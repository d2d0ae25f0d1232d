// Stand-in for the Unity engine (UnityEngine): CustomYieldInstruction, a coroutine wait that lasts while keepWaiting is true. Not Unity's code; written from the game's calls.
using System.Collections;

namespace UnityEngine
{
    public abstract class CustomYieldInstruction : YieldInstruction, IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public void Reset()
        {
        }
    }
}
