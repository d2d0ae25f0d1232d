// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent, a list of listeners without arguments. Not Unity's code; written from the game's calls.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);

        public void RemoveListener(UnityAction call) => calls.Remove(call);

        public void Invoke()
        {
            foreach (Delegate d in calls.ToArray())
            {
                ((UnityAction)d)();
            }
        }
    }
}
