// Stand-in for the Unity engine (UnityEngine.Events): UnityEventBase, the listener list shared by UnityEvent and UnityEvent<T>. Not Unity's code; written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() => calls.Clear();

        internal UnityEventBase CloneWith(Func<Delegate, Delegate> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = calls.ConvertAll(d => map(d));
            return copy;
        }
    }
}
