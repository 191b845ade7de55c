/// <summary>
/// Angle and range helpers, and a modulo that never gives a negative result.
/// </summary>
public static class MathUtil
{
    public static float GetTrueAngle(float aAngle)
    {
        return aAngle.Modulo(360f);
    }

    public static bool IsInRange(float aValue, float aMin, float aMax)
    {
        return aValue >= aMin && aValue <= aMax;
    }

    public static int Modulo(this int aValue, int aDivisor)
    {
        return (aValue % aDivisor + aDivisor) % aDivisor;
    }

    public static float Modulo(this float aValue, float aDivisor)
    {
        return (aValue % aDivisor + aDivisor) % aDivisor;
    }
}
