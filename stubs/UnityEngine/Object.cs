// Stand-in for the Unity engine (UnityEngine): Object, the base of everything the engine owns (destroyed == null, Destroy, Instantiate). Not Unity's code; written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Treats a destroyed object as equal to null, as Unity does, and hands every Destroy call to
    /// EngineHost. Instantiate of a GameObject or Component first creates a blank copy of each
    /// object and component in the source's tree, then copies fields into them; references into
    /// that tree are redirected to the copies; arrays, lists and plain serializable classes are
    /// copied deeply; UnityEvent listeners whose targets are in the tree are rebound to the copies.
    /// Script lifecycle flags are reset, so the new scripts run their lifecycle again. The clone
    /// root is detached, registered, placed under the parent or at the source's world pose,
    /// refreshed, and the copy of the passed object is returned. Other assets copy through
    /// CloneAsset, which is a shallow copy unless overridden.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string m_name = "";

        public virtual string name { get { CheckAlive(); return m_name; } set => m_name = value; }

        // Like Unity, reading a destroyed object's name throws.
        internal void CheckAlive()
        {
            if (destroyed)
            {
                throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public override string ToString() => destroyed ? "null" : name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj) => EngineHost.DestroyLater(obj);

        public static void Destroy(Object obj, float t) => EngineHost.DestroyAfter(obj, t);

        public static void DestroyImmediate(Object obj) => EngineHost.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object => EngineHost.FindFirst<T>(false);

        public static Object Instantiate(Object original) => Clone(original, null, false, default(Vector3), default(Quaternion));

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false, default(Vector3), default(Quaternion));
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, default(Vector3), default(Quaternion));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, true, position, rotation);
        }

        internal virtual Object CloneAsset() => (Object)MemberwiseClone();

        static Object Clone(Object original, Transform parent, bool posed, Vector3 pos, Quaternion rot)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var gos = new List<GameObject>();
            Collect(src.transform, gos);
            foreach (GameObject g in gos)
            {
                map[g] = (Object)RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
                foreach (Component c in g.components)
                {
                    map[c] = (Object)Activator.CreateInstance(c.GetType(), true);
                }
            }
            foreach (var pair in map)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            var root = (GameObject)map[src];
            root.name = src.name + "(Clone)";
            root.prefab = false;
            root.keepOnLoad = false;
            root.transform.parentT = null;
            foreach (GameObject g in gos)
            {
                var c = (GameObject)map[g];
                foreach (Component comp in c.components)
                {
                    if (comp is MonoBehaviour mb)
                    {
                        EngineHost.behaviours.Add(mb);
                    }
                }
            }
            Transform rt = root.transform, st = src.transform;
            EngineHost.AddRoot(root);
            if (parent != null)
            {
                rt.SetParent(parent, false);
            }
            else
            {
                rt.localPosition = posed ? pos : st.position;
                rt.localRotation = posed ? rot : st.rotation;
            }
            EngineHost.Refresh(root);
            return map[original];
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t.children)
            {
                Collect(c, list);
            }
        }

        // Like Unity: engine parts copy their whole state; scripts copy their serialized fields
        // (public or [SerializeField], of serializable types) and keep constructor values for the rest.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engine ? !typeof(Delegate).IsAssignableFrom(f.FieldType) : !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
            if (to is MonoBehaviour mb)
            {
                mb.awakeDone = mb.startDone = mb.enableDone = false;
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray)
            {
                return Serializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == "UnityEngine") || (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType);
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v == null)
            {
                return null;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object m) ? m : o;
            }
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    n.SetValue(Remap(a.GetValue(i), map), i);
                }
                return n;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v)
                {
                    n.Add(Remap(e, map));
                }
                return n;
            }
            if (v is Events.UnityEventBase ev)
            {
                return ev.CloneWith(d => d.Target is Object target && map.TryGetValue(target, out Object nt) ? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d);
            }
            if (!t.IsValueType && t.IsSerializable && !t.IsGenericType && t.Assembly != typeof(object).Assembly)
            {
                object n = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }
    }
}
