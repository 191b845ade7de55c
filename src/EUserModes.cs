/// <summary>
/// Six user modes, numbered 0 (Normal) through 5 (SearchSetup) in declaration order.
/// </summary>
public enum EUserModes
{
    Normal,
    Edit,
    Print,
    ImageScale,
    EditJobsite,
    SearchSetup
}
