// Stand-in for the CenterView UI extension (a scroll view that centres an item): nothing of it
// is called. Own plain code written from the game's calls.
namespace UnityEngine.UI
{
    public class CenterView : MonoBehaviour
    {
    }
}
