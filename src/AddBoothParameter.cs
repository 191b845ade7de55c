using System;
using UnityEngine;

/// <summary>
/// Add Booth parameters
/// </summary>
public class AddBoothParameter : AbstractParameter
{
    /// <summary>
    ///  the booth prefab or an ID for the booth. What parent will this object be attached to.
    /// </summary>
    public string Parent;

    public int ID;

    public int BoothType;

    /// <summary>
    /// used to force reload of a new image, even if it is the same as the last one.
    /// no longer used
    /// </summary>
    public int Version;
}
