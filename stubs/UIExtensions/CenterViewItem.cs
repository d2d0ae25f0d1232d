// Stand-in for the CenterView UI extension: an item of the centred scroll view.
// Own plain code written from the game's calls.
namespace UnityEngine.UI
{
    public class CenterViewItem : MonoBehaviour
    {
        public bool isSelected;

        public void Select()
        {
            isSelected = true;
        }
    }
}
