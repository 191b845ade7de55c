/// <summary>
/// World length units: Foot is 0 and Meter is 1.
/// </summary>
public enum EWorldUnit
{
    Foot,
    Meter
}
