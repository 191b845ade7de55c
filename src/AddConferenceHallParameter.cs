using System;
using UnityEngine;

/// <summary>
/// Add ConferenceHall parameters
/// </summary>
public class AddConferenceHallParameter : AbstractParameter
{
    /// <summary>
    ///  the booth prefab or an ID for the booth. What parent will this object be attached to.
    /// </summary>
    public string Parent;

    /// <summary>
    /// ID that request for booth was sent to
    /// </summary>
    public int ID;

    /// <summary>
    /// the URL of the displayed logo.
    /// </summary>
    public string URL;

    /// <summary>
    /// used to force reload of a new image, even if it is the same as the last one.
    /// </summary>
    public int Version;


}
