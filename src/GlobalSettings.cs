using UnityEngine;

/// <summary>
/// manages the global parameters throughout the project
/// </summary>
public class GlobalSettings {
	public static EWorldUnit currentWorldUnits = EWorldUnit.Foot;
	public static EUserModes currentUserMode = EUserModes.Print;
	public static EDimensionModes currentDimensionMode = EDimensionModes.None;
    public static bool showShadows = false;
}
