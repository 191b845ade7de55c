/*
 * Names the crane parts and lets CraneLogic keep a colour per part alongside its crane parameters.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Values count up from 0 in declaration order, so inserting a member renumbers every later one.
/// </summary>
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
    BoomSection,
    Carrier,
    Counterweight,
    Crane,
    CraneTrim,
    Lattice,
    Outrigger,
    Upperworks,
    UpperworksTrim,
}

public class CraneLogic : AbstractObjectLogic
{
    Dictionary<CraneParts, Color> mPartsColor = new Dictionary<CraneParts, Color>();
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
            // Stores the value both as the base parameter and as the typed copy, then reapplies
            // the settings at once.
            mParam = value;
            mCraneParameters = value;
            ApplySettings();
        }
    }

    protected override void Start()
    {
        base.Start();
        mIsSelectable = false;
    }

    public void SetPartColor(CraneParts aPart, Color aPartColor)
    {
        mPartsColor[aPart] = aPartColor;
    }

    public Color GetPartColor(CraneParts aPart)
    {
        // Throws KeyNotFoundException for a part whose colour was never set.
        return mPartsColor[aPart];
    }

}
