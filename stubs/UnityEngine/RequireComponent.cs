// Stand-in for the Unity engine (UnityEngine): the [RequireComponent] attribute (editor metadata, no effect here). Not Unity's code; written from the game's calls.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
