/*
 * Shows or hides the job site origin markers: every piece in originPiece follows one flag,
 * YOriginPiece another.
 */
using UnityEngine;

/// <summary>
/// Holder for the origin settings
/// </summary>
public class JobSiteOriginSettings : MonoBehaviour, ISettingHolder {

    public GameObject[] originPiece;
    public GameObject YOriginPiece;
    #region ISettingHolder implementation

    public void ChangeSettings (Settings aAppSettings)
    {
        foreach (GameObject origin in originPiece)
        {
            origin.SetActive(aAppSettings.ShowJobsiteOrigin);
        }
        YOriginPiece.SetActive(aAppSettings.ShowJobsiteOriginY);
    }

    public void FetchSettings (ref Settings aAppSettings)
    {
        // Only the first piece is read back; activeInHierarchy is false when a parent is inactive,
        // even if the piece is set active.
        aAppSettings.ShowJobsiteOrigin = originPiece[0].activeInHierarchy;
        aAppSettings.ShowJobsiteOriginY = YOriginPiece.activeInHierarchy;
	}
	#endregion
}
