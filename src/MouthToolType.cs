/// <summary>
/// MouthWindow's tabs; the current one picks which lip index Paint stores.
/// </summary>
public enum MouthToolType
{
    Color,
    Figure,
    Style
}
