/// <summary>
/// Choice of how a window animates: not at all, or scaling from its center.
/// </summary>
public enum WindowAnimationType
{
    None,
    ScaleFromCenter
}
