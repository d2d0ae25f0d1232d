// Stand-in for the Unity engine (UnityEngine): Behaviour, a component that can be enabled and disabled. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (this is MonoBehaviour mb && m_GameObject != null)
                {
                    EngineHost.Refresh(m_GameObject, mb);
                }
            }
        }

        public bool isActiveAndEnabled => m_enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
    }
}
