/*
 * Carries a crane's description as plain public fields, which LoadFileCommand fills from
 * SetCraneDescription JSON through LitJson's JsonMapper and hands to CraneDescriptionCommand. The
 * fields hold make and model, geometry, weights, engine and winch figures, angle limits, outrigger
 * values, counterweights, and cab placement and size. Nothing is computed or validated here; the
 * constructor adds nothing to the base, which stores the runtime type name.
 */
using UnityEngine;

public class CraneDescriptionParameter : AbstractParameter
{
    //! Make and Model, both strings
    public string Make;
    public string Model;
    /// <summary>
    /// No units, ranges or checks are applied to these numbers here; each field starts at zero and
    /// keeps whatever value the deserializer assigns.
    /// </summary>
    public float BoomPinHeight;
    public float BoomPinRadius;
    public float HeightOnOutriggers;
    public float OutriggerLength_0;
    public float OutriggerLength_25;
    public float OutriggerLength_33;
    public float OutriggerLength_50;
    public float OutriggerLength_66;
    public float OutriggerLength_75;
    public float OutriggerLength_83;
    public float Tonnage;
    public float OperatingWeight;
    public string EngineType;
    public float EngineHorsePower;
    public float MaxWinchLinePull;
    public float MaxWinchSpeed;
    public float MaxDutyCycleCapacity;
    public float MaxDutyCycleBoomLength;
    public float MaxCraneSpeed;
    // The following values are in degrees
    public float MinBoomAngle;
    public float MaxBoomAngle;
    public float MinLuffingOffset;
    public float MaxLuffingOffset;
    public float MinSwingAngle;
    public float MaxSwingAngle;
    // BoomType, BaseType are all int as their are no tools for string displaying in Unity 4.4
    public int BoomType;
    public int BaseType;
    public float Counterweight;
    public float CarbodyCounterweight;
    public float TrailingCounterweight;
    public float OutriggerPct_FrontRight;
    public float OutriggerPct_FrontLeft;
    public float OutriggerPct_RearRight;
    public float OutriggerPct_RearLeft;
    public float OutriggerPct_Front;
    public float NetLoadWeight;
    public float ChartCapacity;

    // This is for the update Crane Description command.
    public string ID;
    public float CabX;
    public float CabY;
    public float CabZ;
    public float CabLength;
    public float CabWidth;
    public float CabHeight;
    public string BoomConfig;
    public float BoomLength;
    public CraneDescriptionParameter() 
    {   
    }
}
