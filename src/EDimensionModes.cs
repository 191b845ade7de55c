/// <summary>
/// Two dimension modes: None is 0 and Obscurable is 1.
/// </summary>
public enum EDimensionModes
{
    None,
    Obscurable
}
