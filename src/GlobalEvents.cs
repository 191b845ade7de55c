/*
 * Tells UnitsChanged subscribers the old and new world units; raising the event with no
 * subscribers does nothing.
 */
using System;

public static class GlobalEvents
{

    public static event Action<EWorldUnit, EWorldUnit> UnitsChanged;

    public static void LaunchUnitsChanged(EWorldUnit aOldUnits, EWorldUnit aNewUnits)
    {
        if (UnitsChanged != null)
        {
            UnitsChanged(aOldUnits, aNewUnits);
        }
    }
}
