// Stand-in for the Unity engine (UnityEngine): EngineHost, the host side tests and the example play the engine through (frames, scenes, resources, input, records), and the object registry behind it. Not Unity's code; written from the game's calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> roots = new List<GameObject>(), prefabs = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static Dictionary<string, object> androidStatics = new Dictionary<string, object>();
        internal static int frame;
        internal static bool inFrame, building;
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<Object, float> timedDestroy = new Dictionary<Object, float>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static GameObject dragTarget;
        static PointerEventData dragData;

        public static float DeltaTime = 1f / 30f;
        public static bool QuitRequested;
        public static List<string> OpenedUrls = new List<string>();
        public static List<string> Logs = new List<string>();
        public static List<string> AndroidCalls = new List<string>();

        public static string ActiveScene { get; private set; } = "";

        public static void Reset()
        {
            roots.AddRange(prefabs);
            foreach (GameObject go in SceneObjects())
            {
                MarkDestroyed(go);
            }
            roots.Clear();
            prefabs.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            timedDestroy.Clear();
            scenes.Clear();
            Resources.Clear();
            SceneManager.pending = null;
            SceneManager.pendingOps.Clear();
            Input.Clear();
            dragTarget = null;
            frame = 0;
            Time.now = Time.delta = 0;
            inFrame = building = false;
            ActiveScene = "";
            PlayerPrefs.Forget();
            AudioListener.volume = 1f;
            DeltaTime = 1f / 30f;
            QuitRequested = false;
            OpenedUrls.Clear();
            Logs.Clear();
            AndroidCalls.Clear();
            androidStatics.Clear();
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
        }

        // ---- frames ----

        public static void Step() => Step(DeltaTime);

        /// <summary>
        /// One frame runs Start for behaviours that are enabled but not yet started, then Update,
        /// then coroutines; Unity's frame also calls FixedUpdate and LateUpdate and renders, none
        /// of which Step does.
        /// </summary>
        public static void Step(float dt)
        {
            frame++;
            inFrame = true;
            Time.delta = dt;
            Time.now += dt;
            ApplyScene();
            Input.BeginFrame();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.enableDone && !b.startDone)
                {
                    b.startDone = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.enableDone && b.startDone)
                {
                    Send(b, "Update");
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.Ready())
                {
                    co.Advance();
                }
            }
            inFrame = false;
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.atEndOfFrame && co.eofFrame <= frame)
                {
                    co.atEndOfFrame = false;
                    co.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            foreach (KeyValuePair<Object, float> due in new List<KeyValuePair<Object, float>>(timedDestroy))
            {
                if (due.Value <= Time.now + 1e-4f)
                {
                    timedDestroy.Remove(due.Key);
                    DestroyLater(due.Key);
                }
            }
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list)
                {
                    DestroyNow(o);
                }
            }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            float end = Time.now + seconds;
            while (Time.now + 1e-4f < end)
            {
                Step();
            }
        }

        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            float end = Time.now + maxSeconds;
            while (!condition())
            {
                if (Time.now + 1e-4f >= end)
                {
                    return false;
                }
                Step();
            }
            return true;
        }

        // ---- scenes and resources ----

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void RegisterResource(string path, Object asset) => Resources.registered[path] = asset;

        public static GameObject MakePrefab(GameObject go)
        {
            go.transform.SetParent(null, true);
            roots.Remove(go);
            if (!prefabs.Contains(go))
            {
                prefabs.Add(go);
            }
            go.prefab = true;
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                b.enableDone = false;
                StopCoroutines(b);
            }
            return go;
        }

        static void ApplyScene()
        {
            string name = SceneManager.pending;
            if (name == null)
            {
                return;
            }
            SceneManager.pending = null;
            foreach (GameObject go in roots.ToArray())
            {
                if (!go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            ActiveScene = name;
            building = true;
            try
            {
                if (scenes.TryGetValue(name, out Action build))
                {
                    build();
                }
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in roots.ToArray())
            {
                Refresh(go);
            }
            foreach (AsyncOperation op in SceneManager.pendingOps)
            {
                op.readyFrame = frame;
            }
            SceneManager.pendingOps.Clear();
        }

        // ---- input ----

        public static void SetPointer(Vector3 screenPos, bool down) => Input.Set(screenPos, down);

        public static void PressKey(KeyCode key) => Input.pendKeys.Add(key);

        public static void SetPersistentDataPath(string path)
        {
            Application.persistent = path;
            PlayerPrefs.Forget();
        }

        /// <summary>
        /// The button's onClick runs directly, with no raycast, so nothing covering the button
        /// stops it; in Unity the click goes only to the topmost UI element under the pointer.
        /// </summary>
        public static bool Click(Button b)
        {
            if (b == null || !b.isActiveAndEnabled || !b.interactable)
            {
                return false;
            }
            Guard(() => b.onClick.Invoke());
            return true;
        }

        public static bool Click(Toggle t)
        {
            if (t == null || !t.isActiveAndEnabled || !t.interactable)
            {
                return false;
            }
            Guard(() => t.isOn = !t.isOn);
            return true;
        }

        public static bool Drag(GameObject go, Vector3 fromWorld, Vector3 toWorld, int steps = 10)
        {
            if (!BeginDrag(go, fromWorld))
            {
                return false;
            }
            for (int i = 1; i <= steps; i++)
            {
                MoveDrag(Vector3.Lerp(fromWorld, toWorld, (float)i / steps));
            }
            EndDrag();
            return true;
        }

        /// <summary>
        /// Pointer down and begin-drag reach only go's own enabled components, in one call; Unity's
        /// event system also looks up the parent chain for a handler and starts a drag only once
        /// the pointer moves past its threshold.
        /// </summary>
        public static bool BeginDrag(GameObject go, Vector3 world)
        {
            if (Handlers<IEventSystemHandler>(go).Count == 0)
            {
                return false;
            }
            dragTarget = go;
            Vector2 s = ToScreen(world);
            Input.Set(s, true);
            dragData = new PointerEventData { position = s, pressPosition = s };
            Deliver<IPointerDownHandler>(go, h => h.OnPointerDown(dragData));
            Deliver<IBeginDragHandler>(go, h => h.OnBeginDrag(dragData));
            return true;
        }

        public static void MoveDrag(Vector3 world)
        {
            if (dragTarget == null)
            {
                return;
            }
            Vector2 s = ToScreen(world);
            dragData.delta = s - dragData.position;
            dragData.position = s;
            Input.Set(s, true);
            Deliver<IDragHandler>(dragTarget, h => h.OnDrag(dragData));
            Step();
        }

        public static void EndDrag()
        {
            if (dragTarget == null)
            {
                return;
            }
            dragData.delta = Vector2.zero;
            Deliver<IEndDragHandler>(dragTarget, h => h.OnEndDrag(dragData));
            Deliver<IPointerUpHandler>(dragTarget, h => h.OnPointerUp(dragData));
            Input.Set(dragData.position, false);
            dragTarget = null;
        }

        static List<T> Handlers<T>(GameObject go) where T : class
        {
            var list = new List<T>();
            if (go == null)
            {
                return list;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is T h && !c.destroyed && (c is Behaviour b ? b.isActiveAndEnabled : go.activeInHierarchy))
                {
                    list.Add(h);
                }
            }
            return list;
        }

        static void Deliver<T>(GameObject go, Action<T> call) where T : class
        {
            foreach (T h in Handlers<T>(go))
            {
                Guard(() => call(h));
            }
        }

        static Vector2 ToScreen(Vector3 world)
        {
            Camera cam = Camera.main;
            return cam == null ? (Vector2)world : (Vector2)cam.WorldToScreenPoint(world);
        }

        // ---- records ----

        public static void SetAndroidStatic(string field, object value) => androidStatics[field] = value;

        public static T Find<T>() where T : Object => FindFirst<T>(true);

        internal static T FindFirst<T>(bool includeInactive) where T : Object
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T g)
                {
                    return g;
                }
                foreach (Component c in go.components)
                {
                    if (c is T t)
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        internal static void Log(string line)
        {
            Logs.Add(line);
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Log("Exception: " + e);
        }

        static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        // ---- object registry and life cycle ----

        internal static void AddRoot(GameObject go) => roots.Add(go);

        // Every object of the scene (DontDestroyOnLoad ones too), depth-first.
        internal static List<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                {
                    list.Add(t.gameObject);
                }
            }
            return list;
        }

        // Brings the behaviours of go's subtree (or just `only`) in line with their active state:
        // Awake on first activation, then OnEnable/OnDisable on changes.
        internal static void Refresh(GameObject go, MonoBehaviour only = null)
        {
            if (building || go.destroyed)
            {
                return;
            }
            MonoBehaviour[] list = only != null ? new[] { only } : go.GetComponentsInChildren<MonoBehaviour>(true);
            foreach (MonoBehaviour b in list)
            {
                if (b.destroyed)
                {
                    continue;
                }
                if (!b.awakeDone && b.m_GameObject.live)
                {
                    b.awakeDone = true;
                    Send(b, "Awake");
                }
                bool live = !b.destroyed && b.m_GameObject.live;
                bool on = live && b.enabled;
                if (on && !b.enableDone)
                {
                    b.enableDone = true;
                    Send(b, "OnEnable");
                }
                else if (!on && b.enableDone)
                {
                    b.enableDone = false;
                    Send(b, "OnDisable");
                }
                if (!live)
                {
                    StopCoroutines(b);
                }
            }
        }

        static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == b)
                {
                    co.done = true;
                }
            }
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = m;
            }
            // Any message method that returns an IEnumerator is started as a coroutine, Awake,
            // OnEnable and Update included; Unity allows a coroutine for Start but rejects Update
            // or OnEnable written as one, with an error.
            if (m != null && Call(b, m, null) is System.Collections.IEnumerator routine)
            {
                b.StartCoroutine(routine);
            }
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }

        internal static void DestroyLater(Object o)
        {
            if (o is null || o.destroyed || pendingDestroy.Contains(o))
            {
                return;
            }
            pendingDestroy.Add(o);
        }

        internal static void DestroyAfter(Object o, float t)
        {
            if (!(o is null) && !o.destroyed)
            {
                timedDestroy[o] = Time.now + t;
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                Transform[] all = go.GetComponentsInChildren<Transform>(true);
                MonoBehaviour[] mbs = go.GetComponentsInChildren<MonoBehaviour>(true);
                foreach (MonoBehaviour mb in mbs)
                {
                    if (mb.enableDone && !mb.destroyed)
                    {
                        mb.enableDone = false;
                        Send(mb, "OnDisable");
                    }
                }
                foreach (MonoBehaviour mb in mbs)
                {
                    if (mb.awakeDone && !mb.destroyed)
                    {
                        Send(mb, "OnDestroy");
                    }
                }
                Transform t = go.transform;
                if (t.parentT != null)
                {
                    t.parentT.children.Remove(t);
                }
                roots.Remove(go);
                prefabs.Remove(go);
                foreach (Transform g in all)
                {
                    MarkDestroyed(g.gameObject);
                }
                behaviours.RemoveAll(b => b.destroyed);
            }
            else if (o is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (o is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    if (mb.enableDone)
                    {
                        mb.enableDone = false;
                        Send(mb, "OnDisable");
                    }
                    if (mb.awakeDone)
                    {
                        Send(mb, "OnDestroy");
                    }
                    behaviours.Remove(mb);
                }
                comp.m_GameObject.components.Remove(comp);
                comp.destroyed = true;
            }
            else
            {
                o.destroyed = true;
            }
        }
    }
}
