// Stand-in for the Unity engine (UnityEngine): Coroutine, an iterator the engine resumes frame by frame after each yielded wait. Not Unity's code; written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal bool done;
        internal bool atEndOfFrame;
        internal int eofFrame;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int waitFrame;
        float until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready()
        {
            if (atEndOfFrame)
            {
                return false;
            }
            switch (wait)
            {
                case WaitForSeconds _:
                    return EngineHost.frame > waitFrame && Time.time + 1e-4f >= until;
                case Coroutine c:
                    return c.done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return EngineHost.frame > waitFrame;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                if (owner.destroyed)
                {
                    done = true;
                    return;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineHost.LogException(e);
                    done = true;
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        done = true;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator inner)
                {
                    stack.Push(inner);
                    continue;
                }
                wait = y;
                waitFrame = EngineHost.frame;
                atEndOfFrame = y is WaitForEndOfFrame;
                eofFrame = EngineHost.inFrame ? EngineHost.frame : EngineHost.frame + 1;
                if (y is WaitForSeconds ws)
                {
                    until = Time.time + ws.seconds;
                }
                return;
            }
        }
    }
}
