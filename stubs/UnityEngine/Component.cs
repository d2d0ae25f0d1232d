// Stand-in for the Unity engine (UnityEngine): Component, a part attached to a GameObject. Not Unity's code; written from the game's calls.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
            internal set { m_GameObject = value; }
        }

        public Transform transform => m_GameObject.transform;

        /// <summary>
        /// Only the getter calls CheckAlive; Unity throws for a destroyed component whether its
        /// name is read or set.
        /// </summary>
        public override string name { get { CheckAlive(); return m_GameObject.name; } set => m_GameObject.name = value; }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();

        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);

        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName, null);

        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
    }
}
