/// <summary>
/// Screen side an IphoneXIndent element sits on.
/// </summary>
public enum UILocations
{
    Left,
    Right,
}
