/*
 * Saves the cab view's position and rotation from CabViewParameter in PlayerPrefs under
 * "CabCoordinates" as a single comma-separated string.
 */
using System.Globalization;
using UnityEngine;

public class CabViewCommand: AbstractCommand
{
    CabViewParameter mCabParameter = null;

    public CabViewCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mCabParameter = aObjectSettings as CabViewParameter;
    }

    public override void Execute()
    {
        base.Execute();

        // Invariant culture keeps "." as the decimal mark so commas only separate values; position
        // (1.5, 2, 0) with rotation (0, 90, 0) gives "1.5,2,0,0,90,0".
        string summaryCoordinates = mCabParameter.vPosition.X.ToString(CultureInfo.InvariantCulture) + ","
                          + mCabParameter.vPosition.Y.ToString(CultureInfo.InvariantCulture) + ","
                          + mCabParameter.vPosition.Z.ToString(CultureInfo.InvariantCulture) + ","
                          + mCabParameter.vRotation.X.ToString(CultureInfo.InvariantCulture) + ","
                          + mCabParameter.vRotation.Y.ToString(CultureInfo.InvariantCulture) + ","
                          + mCabParameter.vRotation.Z.ToString(CultureInfo.InvariantCulture);

        PlayerPrefs.SetString("CabCoordinates", summaryCoordinates);
    }
}
