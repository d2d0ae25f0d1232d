// Stand-in for the Unity engine (UnityEngine): the [SerializeField] attribute (inspector metadata, no effect here). Not Unity's code; written from the game's calls.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializeField : Attribute
    {
    }
}
