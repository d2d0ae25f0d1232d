// Stand-in for the Unity engine (UnityEngine): the error thrown on use of a destroyed object. Not Unity's code; written from the game's calls.
using System;

namespace UnityEngine
{
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
