// Stand-in for the Unity engine (UnityEngine): Shader, a named shader a Material is made from. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }
}
