/// <summary>
/// Converts lengths between feet (the page's unit) and meters (the world's unit).
/// </summary>
public static class UnitConversion
{
    private const float METERS_PER_FOOT = 0.3048f;

    public static float FeetToMeters(this float aFeet)
    {
        return aFeet * METERS_PER_FOOT;
    }

    public static float MetersToFeet(this float aMeters)
    {
        return aMeters / METERS_PER_FOOT;
    }
}
