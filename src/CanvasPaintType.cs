/// <summary>
/// Three canvas paint kinds: Color, BlusherColor and Sticker.
/// </summary>
public enum CanvasPaintType
{
    Color,
    BlusherColor,
    Sticker
}
