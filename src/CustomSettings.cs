using UnityEngine;

/// <summary>
/// Holder for custom settings
/// </summary>
public class CustomSettings : MonoBehaviour, ISettingHolder {
    #region ISettingHolder implementation
    public void ChangeSettings(Settings aAppSettings){
	}
	
	public void FetchSettings (ref Settings aAppSettings){
	}
    #endregion
}
