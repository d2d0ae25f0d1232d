// Stand-in for the Unity engine (UnityEngine.UI): Slider, whose value raises onValueChanged when it changes. Not Unity's code; written from the game's calls.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float m_value;

        public float value
        {
            get { return m_value; }
            set
            {
                if (m_value == value)
                {
                    return;
                }
                m_value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
