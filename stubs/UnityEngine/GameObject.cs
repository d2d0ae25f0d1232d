// Stand-in for the Unity engine (UnityEngine): GameObject, a named node holding components, with active state and lookups. Not Unity's code; written from the game's calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A named node whose components list always starts with its Transform; adding a RectTransform
    /// builds one from the old Transform via TakeOver, marks the old one destroyed and puts the new
    /// one in slot 0. Each added MonoBehaviour is registered in EngineHost.behaviours and
    /// refreshed, and SetActive refreshes only when the state changes. Lookups walk components in
    /// list order, and child searches go depth-first, skipping inactive branches unless asked.
    /// SendMessage walks each live script's class chain up to MonoBehaviour by reflection and calls
    /// the first method of that name that takes nothing or one fitting argument.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab, keepOnLoad;
        bool m_active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(new Transform());
            EngineHost.AddRoot(this);
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public bool activeSelf => m_active;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                {
                    if (!t.gameObject.m_active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // In a scene (not a prefab asset, not destroyed): only such objects get messages.
        internal bool live
        {
            get
            {
                GameObject r = transform.root.gameObject;
                return !destroyed && !r.prefab && activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value)
            {
                return;
            }
            m_active = value;
            EngineHost.Refresh(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
            {
                return transform;
            }
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform had)
                {
                    return had;
                }
                var rt = new RectTransform();
                rt.gameObject = this;
                rt.TakeOver(transform);
                transform.destroyed = true;
                components[0] = rt;
                return rt;
            }
            if (typeof(UI.Graphic).IsAssignableFrom(type) || typeof(UI.Selectable).IsAssignableFrom(type) || type == typeof(Canvas))
            {
                AddComponent(typeof(RectTransform));
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb)
            {
                EngineHost.behaviours.Add(mb);
                EngineHost.Refresh(this, mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                Gather(transform, list, includeInactive);
            }
            return list.ToArray();
        }

        static void Gather<T>(Transform t, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeSelf)
            {
                return;
            }
            list.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform c in t.children)
            {
                Gather(c, list, includeInactive);
            }
        }

        internal void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed)
                {
                    continue;
                }
                for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == methodName && Fits(x.GetParameters(), value));
                    if (m != null)
                    {
                        EngineHost.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
                        break;
                    }
                }
            }
        }

        static bool Fits(ParameterInfo[] ps, object value)
        {
            if (ps.Length == 0)
            {
                return true;
            }
            return ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value));
        }

        public static GameObject Find(string name)
        {
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (rootOnly && go.transform.parentT != null)
                {
                    continue;
                }
                if (go.name != parts[0] || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    t = t.children.Find(c => c.name == parts[i] && c.gameObject.activeSelf);
                }
                if (t != null)
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
