/// <summary>
/// Three paint kinds: Color, Figure and Sticker.
/// </summary>
public enum PaintType
{
    Color,
    Figure,
    Sticker
}
