// Stand-in for the Unity engine (UnityEngine.UI): Button, raising onClick when clicked (EngineHost.Click). Not Unity's code; written from the game's calls.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
