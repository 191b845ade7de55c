/*
 * Parameter with no fields beyond the inherited ClassType and CommandType.
 */
using UnityEngine;

public class CraneWeightsParameter : AbstractParameter
{
    public CraneWeightsParameter() 
    {   
    }
}
