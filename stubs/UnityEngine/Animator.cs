// Stand-in for the Unity engine (UnityEngine): Animator, recording the state last played (no animation data exists). Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string currentState;

        public void Play(string stateName) => currentState = stateName;
    }
}
