// Stand-in for the plugin SDK's UI button helper: there is no SDK UI here, so showing it does
// nothing. Own plain code written from the game's calls.
public static class UIButton
{
    public static void ShowUIButton()
    {
    }
}
