// Stand-in for the Unity engine (UnityEngine): ResourceRequest, an asynchronous Resources load. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;

        public Object asset => loaded;
    }
}
