/*
 * Picks the camera's skybox by integer ID, from settings, a loaded parameter or an on/off toggle.
 * SetSkyBox does the work; currentSkybox keeps the last stored ID for toggling back on and for
 * FetchSettings.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holder for the skybox settings
/// </summary>
public class SkyboxHandler : IXTELIXSingleton<SkyboxHandler>, ISettingHolder
{

    public enum Skyboxes
    {
        NONE = 0,
        SUNSET = 2,
        MORNING = 3,
        BLUE = 4,
        /// <summary>
        /// CLOUDY shares 4 with BLUE, so the implicit values run HILLS=5 to OVERCAST=11, and
        /// SKYBOX02=12 continues that run.
        /// </summary>
        CLOUDY = 4,
        HILLS,
        GREEN_HILLS,
        MOUNTAINS1,
        MOUNTAINS2,
        GREEN_MOUNTAINS,
        DESERT_MOUNTAIN,
        OVERCAST,
        SKYBOX02 = 12
    }

    private Skyboxes currentSkybox = Skyboxes.SKYBOX02;
    
    public Camera cam;

    public Skybox cameraSkybox;
    public List<Material> skyboxMaterials;

    public bool isSkyBoxOn = true;
    private SkyboxParameter mParam;
    // Use this for initialization
    void Start()
    {

        cam = Camera.main;
        // Start rebinds both fields to the main camera, replacing any inspector values.
        cameraSkybox = cam.gameObject.GetComponent<Skybox>();
    }

    public void ToggleSkyBox(bool bOn)
    {
        if (bOn)
        {
            SetSkyBox((int)currentSkybox);
            isSkyBoxOn = true;
        }
        else
        {
            isSkyBoxOn = false;
            // Passing false leaves currentSkybox untouched, so turning the sky back on restores
            // the last choice.
            SetSkyBox(0, false);
        }
    }

    #region ISettingHolder implementation

    public void ChangeSettings(Settings aAppSettings)
    {
        // While the sky is off, incoming settings are ignored, stored ID included.
        if (isSkyBoxOn) { SetSkyBox(aAppSettings.Sky); }
    }

    public void FetchSettings(ref Settings aAppSettings)
    {
        aAppSettings.Sky = (int)currentSkybox;
    }
    #endregion

    public void LoadSkybox(AbstractParameter aSkyboxParameter)
    {
        mParam = aSkyboxParameter as SkyboxParameter;

        SetSkyBox(mParam.Sky);
    }


    public void SetSkyBox(int skyboxID, bool bStoreID = true)
    {

        //this way we can save new states while true but old while serializing old ones
        if (bStoreID)
        {
            currentSkybox = (Skyboxes)skyboxID;
        }

        if (skyboxID == 0)
        {
            if (cam != null) { cam.clearFlags = CameraClearFlags.SolidColor; }
        }
        else
        {
            if (cam != null) { cam.clearFlags = CameraClearFlags.Skybox; }

            // An ID past the list end shows material 0: ID 12 with 10 materials shows material 0,
            // yet currentSkybox keeps 12.
            if (skyboxID >= skyboxMaterials.Count)
            {
                skyboxID = 0;
            }
            if (cameraSkybox != null) { cameraSkybox.material = skyboxMaterials[skyboxID]; }
        }
    }


}
