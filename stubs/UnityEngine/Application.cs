// Stand-in for the Unity engine (UnityEngine): Application, the platform (always Android, the game's device), folders, OpenURL and Quit (which saves PlayerPrefs). Not Unity's code; written from the game's calls.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static readonly string tempRoot = Path.Combine(Path.GetTempPath(), "unity-standin-" + System.Environment.ProcessId);
        internal static string persistent = Path.Combine(tempRoot, "persistent");

        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static string dataPath => Folder(Path.Combine(tempRoot, "data"));

        public static string persistentDataPath => Folder(persistent);

        public static string streamingAssetsPath => Folder(Path.Combine(tempRoot, "StreamingAssets"));

        static string Folder(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }

        public static void OpenURL(string url) => EngineHost.OpenedUrls.Add(url);

        // Unity writes PlayerPrefs when the application quits.
        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineHost.QuitRequested = true;
        }
    }
}
