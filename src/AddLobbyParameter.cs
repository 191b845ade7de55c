using System;
using UnityEngine;

/// <summary>
/// Add Lobby parameters
/// </summary>
public class AddLobbyParameter : AbstractParameter
{
	/// <summary>
	///  the booth prefab. What parent will this object be attached to.
	/// </summary>
	public string Parent;
	
    /// <summary>
    /// ID that request for booth was sent to
    /// </summary>
    public int ID;
	
	/// <summary>
	/// the URL of the image that will be displayed.
	/// </summary>
	public string URL;
	
	/// <summary>
	/// used to force reload of a new image, even if it is the same as the last one.
	/// </summary>
	public int Version;
	

}
