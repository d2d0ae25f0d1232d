// Stand-in for the plugin SDK's UI button helper: the call is recorded in
// PluginManager.Instance.uiButtonShows. Own plain code written from the game's calls.
public static class UIButton
{
    public static void ShowUIButton()
    {
        PluginManager.Instance.uiButtonShows++;
    }
}
