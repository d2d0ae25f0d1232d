// Stand-in for the Unity engine (UnityEngine): AndroidJavaClass, a Java class reached through the Android bridge. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
