// Stand-in for the Bones2D armature runtime: a slot whose children are its displays.
// Own plain code written from the game's calls.
using UnityEngine;

namespace Bones2D
{
    public class Slot : MonoBehaviour
    {
        int m_displayIndex;

        // Shows child i and hides the other children.
        public int displayIndex
        {
            get { return m_displayIndex; }
            set
            {
                m_displayIndex = value;
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(i == value);
                }
            }
        }
    }
}
