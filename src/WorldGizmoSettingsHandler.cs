using UnityEngine;

/// <summary>
/// Show/hide world gizmo indicator
/// </summary>
public class WorldGizmoSettingsHandler : MonoBehaviour, ISettingHolder {

    public GameObject worldGizmo;

    #region ISettingHolder implementation

    public void ChangeSettings(Settings aAppSettings)
    {
        worldGizmo.SetActive(aAppSettings.ShowAxes);
    }

    public void FetchSettings(ref Settings aAppSettings)
    {
        // Nothing to do here.
    }
    #endregion
}
