/*
 * Float dimensions for a crane: one Tailswing value plus Left, Right, Front, Back, Top and Bottom
 * values for both the Carrier and the Slewing groups, with no logic.
 */
using UnityEngine;

public class CraneDimensionsParameter : AbstractParameter
{
    public float Tailswing;

    public float CarrierLeft;
    public float CarrierRight;
    public float CarrierFront;
    public float CarrierBack;
    public float CarrierTop;
    public float CarrierBottom;

    public float SlewingLeft;
    public float SlewingRight;
    public float SlewingFront;
    public float SlewingBack;
    public float SlewingTop;
    public float SlewingBottom;

    public CraneDimensionsParameter() 
    {   
    }
}
