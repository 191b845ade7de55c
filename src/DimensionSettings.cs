/*
 * Moves the dimension mode between settings, stored as an int, and GlobalSettings, switching the
 * camera when it changes.
 */
using UnityEngine;

/// <summary>
/// Holder for the dimension settings
/// </summary>
public class DimensionSettings : MonoBehaviour, ISettingHolder {
	
	public void ChangeSettings(Settings aAppSettings){
        // The camera switches only when the incoming value differs, so repeated identical settings
        // leave it alone.
        if ((int)GlobalSettings.currentDimensionMode != aAppSettings.DimensionMode)
        {
            GlobalSettings.currentDimensionMode = (EDimensionModes)aAppSettings.DimensionMode;
            ViewManager.Instance.ChangeDimensionCamera(GlobalSettings.currentDimensionMode);
        }
	}
	
	public void FetchSettings (ref Settings aAppSettings){
		aAppSettings.DimensionMode = (int)GlobalSettings.currentDimensionMode;	
	}
}
