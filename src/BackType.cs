/// <summary>
/// Confirmation kinds for BackWindow; MouthWindow passes ClearMouth to SetBgAndClick.
/// </summary>
public enum BackType
{
    Map,
    Home,
    ExitGame,
    Reset,
    ClearMouth,
    ClearEye,
    ClearPaint,
    ClearCanvasPaint
}
