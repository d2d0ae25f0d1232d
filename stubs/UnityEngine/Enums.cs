// Stand-in for the Unity engine (UnityEngine): small enums (RuntimePlatform, KeyCode, TextureFormat, SpriteMeshType). Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
    }

    public enum SpriteMeshType
    {
        FullRect = 0,
        Tight = 1,
    }
}
