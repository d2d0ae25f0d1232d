// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, a script component whose message methods (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) the engine calls. Not Unity's code; written from the game's calls.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awakeDone, startDone, enableDone;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (m_GameObject == null || !m_GameObject.activeInHierarchy || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + (m_GameObject == null ? "" : m_GameObject.name) + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            EngineHost.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public static void print(object message) => Debug.Log(message);
    }
}
