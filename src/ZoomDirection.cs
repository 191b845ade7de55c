/// <summary>
/// Zoom direction as a sign: In is -1 and Out is 1.
/// </summary>
public enum ZoomDirection
{
    In = -1,
    Out = 1
}
