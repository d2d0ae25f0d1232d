// Stand-in for the Unity engine (UnityEngine.SceneManagement): Scene, a loaded scene's name. Not Unity's code; written from the game's calls.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_name;

        internal Scene(string name)
        {
            m_name = name;
        }

        public string name => m_name;
    }
}
