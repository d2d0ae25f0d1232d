// Stand-in for the Unity engine (UnityEngine): Material, a property bag of the values set on it. Not Unity's code; written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stores each set value by name in props; a name never set, or holding another type, reads as
    /// that type's default.
    /// </summary>
    public class Material : Object
    {
        internal Dictionary<string, object> props = new Dictionary<string, object>();
        Shader shader0;

        public Material(Shader shader)
        {
            shader0 = shader;
        }

        public Material(Material source)
        {
            props = new Dictionary<string, object>(source.props);
            shader0 = source.shader0;
            name = source.name;
        }

        T Get<T>(string key)
        {
            return props.TryGetValue(key, out object v) && v is T t ? t : default(T);
        }

        public Texture mainTexture { get => Get<Texture>("_MainTex"); set => props["_MainTex"] = value; }

        public void SetFloat(string name, float value) => props[name] = value;

        public float GetFloat(string name) => Get<float>(name);

        public void SetColor(string name, Color value) => props[name] = value;

        public Color GetColor(string name) => Get<Color>(name);

        public void SetTexture(string name, Texture value) => props[name] = value;

        public Texture GetTexture(string name) => Get<Texture>(name);

        internal override Object CloneAsset() => new Material(this);
    }
}
