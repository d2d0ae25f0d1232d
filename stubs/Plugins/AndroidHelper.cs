// Stand-in for the plugin SDK's Android helper: the billing manager's Java object, answered by
// the engine stand-in's Android bridge (EngineHost.SetAndroidStatic). Own plain code written from
// the game's calls.
using UnityEngine;

public static class AndroidHelper
{
    public static AndroidJavaObject getIapManagerAndroidObject()
    {
        return new AndroidJavaObject("IapManager");
    }
}
