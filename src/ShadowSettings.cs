/*
 * Copies the shadow flag between settings and GlobalSettings.showShadows, with no other effect.
 */
using UnityEngine;

public class ShadowSettings : MonoBehaviour, ISettingHolder {
	
	public void ChangeSettings(Settings aAppSettings){
        GlobalSettings.showShadows = aAppSettings.Shadows;
    }
	
	public void FetchSettings (ref Settings aAppSettings){
        aAppSettings.Shadows = GlobalSettings.showShadows;
    }
}
