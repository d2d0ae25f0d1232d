// Stand-in for the Unity engine (UnityEngine): AndroidJavaObject, the Java side; calls are recorded in EngineHost.AndroidCalls and static fields answer from EngineHost.SetAndroidStatic. Not Unity's code; written from the game's calls.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) => EngineHost.AndroidCalls.Add(className + "." + methodName);

        public void CallStatic(string methodName, params object[] args) => EngineHost.AndroidCalls.Add(className + "." + methodName);

        public T GetStatic<T>(string fieldName)
        {
            if (EngineHost.androidStatics.TryGetValue(fieldName, out object v) && v != null)
            {
                return v is T t ? t : (T)Convert.ChangeType(v, typeof(T));
            }
            return default(T);
        }

        public void Dispose()
        {
        }
    }
}
