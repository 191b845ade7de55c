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

        string summaryCoordinates = mCabParameter.vPosition.X + ","
                          + mCabParameter.vPosition.Y + ","
                          + mCabParameter.vPosition.Z + ","
                          + mCabParameter.vRotation.X + ","
                          + mCabParameter.vRotation.Y + ","
                          + mCabParameter.vRotation.Z;

        PlayerPrefs.SetString("CabCoordinates", summaryCoordinates);
    }
}
