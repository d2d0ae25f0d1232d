// Stand-in for the Unity engine (UnityEngine.UI): Text, a UI label. Not Unity's code; written from the game's calls.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
