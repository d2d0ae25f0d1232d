// Stand-in for the Unity engine (UnityEngine.Events): the UnityAction callback delegates. Not Unity's code; written from the game's calls.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}
