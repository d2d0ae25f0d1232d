// Stand-in for the Unity engine (UnityEngine): Resources, assets the host registers by path; missing sounds, textures, sprites and particles are blank placeholders. Not Unity's code; written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Looks a path up in the host's registered table first, and for an unregistered path makes and
    /// caches a blank placeholder per type and path (only Particle/ paths yield a prefab, and
    /// component types get nothing). Unity's Resources.Load gives null for a missing asset.
    /// </summary>
    public static class Resources
    {
        internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        internal static void Clear()
        {
            registered.Clear();
            placeholders.Clear();
        }

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (registered.TryGetValue(path, out Object asset) && asset)
            {
                if (systemTypeInstance.IsInstanceOfType(asset))
                {
                    return asset;
                }
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    return go.GetComponent(systemTypeInstance);
                }
                return null;
            }
            Type t = systemTypeInstance;
            if (t == typeof(Object))
            {
                t = path.StartsWith("Sound/") ? typeof(AudioClip) : path.StartsWith("Particle/") ? typeof(GameObject) : null;
            }
            if (t == null || typeof(Component).IsAssignableFrom(t) || (t == typeof(GameObject) && !path.StartsWith("Particle/")))
            {
                return null;
            }
            string key = t.FullName + ":" + path;
            if (!placeholders.TryGetValue(key, out Object p) || !p)
            {
                p = Placeholder(t, path.Substring(path.LastIndexOf('/') + 1));
                placeholders[key] = p;
            }
            return p;
        }

        static Object Placeholder(Type t, string name)
        {
            Object p;
            if (t == typeof(GameObject))
            {
                var go = new GameObject(name);
                EngineHost.MakePrefab(go);
                p = go;
            }
            else if (t == typeof(Sprite))
            {
                p = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100f);
            }
            else if (t == typeof(Texture) || t == typeof(Texture2D))
            {
                p = new Texture2D(100, 100);
            }
            else
            {
                p = t.GetConstructor(Type.EmptyTypes) == null ? null : (Object)Activator.CreateInstance(t);
                if (p == null)
                {
                    return null;
                }
            }
            p.name = name;
            return p;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // The asset is loaded at once, and only the request's readiness waits a frame, whereas
            // Unity loads in the background.
            return new ResourceRequest { loaded = Load<T>(path), readyFrame = EngineHost.frame + 1 };
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { readyFrame = EngineHost.frame + 1 };
    }
}
