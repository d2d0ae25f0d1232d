/// <summary>
/// Three eye tool kinds: Eyelash, Eyelight and Eyeshadow.
/// </summary>
public enum EyeToolType
{
    Eyelash,
    Eyelight,
    Eyeshadow
}
