// Stand-in for the Unity engine (UnityEngine): Debug, log lines kept in EngineHost.Logs. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => EngineHost.Log("" + message);

        public static void LogWarning(object message) => EngineHost.Log("Warning: " + message);

        public static void LogError(object message) => EngineHost.Log("Error: " + message);
    }
}
