using System.Collections.Generic;
using UnityEngine;

public enum CraneParts
{
    FrontLeftWheel = 0,
    RearLeftWheel,
    FrontRightWheel, 
    RearRightWheel,
    Tower,
    ForebeamL1,
    ForebeamL2,
    ForebeamL3,
    ConnectorL1,
    ConnectorL2, 
    Arm, 
    Clew,
}

public class CraneLogic : AbstractObjectLogic
{
    Dictionary<CraneParts, Color> mPartsColor;
    CraneParameters mCraneParameters;
    Transform mTopPart;

    public CraneParameters Settings
    {
        get
        {
            return mCraneParameters;
        }
        set
        {
            mParam = value;
            mCraneParameters = value;
            ApplySettings();
        }
    }

    protected override void Start()
    {
        base.Start();
        mIsSelectable = false;
        mPartsColor = new Dictionary<CraneParts, Color>();
    }

    public void SetPartColor(CraneParts aPart, Color aPartColor)
    {
        mPartsColor.Add(aPart, aPartColor);
    }

    public Color GetPartColor(CraneParts aPart)
    {
        return mPartsColor[aPart];
    }

}
