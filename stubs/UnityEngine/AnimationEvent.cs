// Stand-in for the Unity engine (UnityEngine): AnimationEvent, the parameters an animation event carries. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string stringParameter;
        public int intParameter;
        public float floatParameter;
    }
}
