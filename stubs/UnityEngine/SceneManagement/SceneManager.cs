// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager, scene switches the host applies at the start of the next frame. Not Unity's code; written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string pending;
        internal static List<AsyncOperation> pendingOps = new List<AsyncOperation>();

        public static void LoadScene(string sceneName) => pending = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            var op = new AsyncOperation();
            pendingOps.Add(op);
            return op;
        }

        public static Scene GetActiveScene() => new Scene(EngineHost.ActiveScene);
    }
}
