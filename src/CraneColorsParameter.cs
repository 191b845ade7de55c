/*
 * Parameter with a single Crane string and no logic beyond the base.
 */
using UnityEngine;

public class CraneColorsParameter : AbstractParameter
{
    public string Crane;
    public CraneColorsParameter()
    {

    }
}
