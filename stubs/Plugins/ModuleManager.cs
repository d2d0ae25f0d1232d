// Stand-in for the plugin SDK's module manager: screen events are recorded in
// PluginManager.Instance.screenEvents. Own plain code written from the game's calls.
public class ModuleManager
{
    public static ModuleManager Instance { get; } = new ModuleManager();

    public void EnterModule(string name, bool showCBCP)
    {
        PluginManager.Instance.screenEvents.Add(name);
    }
}
