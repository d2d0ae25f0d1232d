// Stand-in for the Unity engine (UnityEngine): the [Header] attribute (inspector metadata, no effect here). Not Unity's code; written from the game's calls.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
