using System;
using UnityEngine;

/// <summary>
/// Add Booth Image Parameter
/// </summary>
public class AddBoothImageParameter : AbstractParameter
{
    /// <summary>
    ///  the booth prefab or an ID for the booth. What parent will this object be attached to.
    /// </summary>
    public string Parent;

    /// <summary>
    /// the URL of the image that will be displayed.
    /// </summary>
    public string URL;

    /// <summary>
    /// used to force reload of a new image, even if it is the same as the last one.
    /// </summary>
    public int Version;

    public string BoothID;

    public string BoothObjectID;
    public int IsLocal;
}
