/*
 * Maps game-settings indices to Unity render settings: anti-aliasing samples and a texture mip
 * limit. The two preset methods only set the dropdown values; they do not change QualitySettings
 * directly.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// This Class is used to Increase/Decrease renderPerformance on the simulation
/// This helps us optimize the simulation for moder computers vs Kiosk PCS.
/// </summary>
public class QualitySettingsManager : MonoBehaviour
{
    public TMP_Dropdown antiAliasingDropDown;
    public TMP_Dropdown textureQualityDropDown;
    int increment;

    void Awake()
    {
        antiAliasingDropDown.onValueChanged.AddListener(SetAntiAliasing);
        textureQualityDropDown.onValueChanged.AddListener(SetTextureQuality);
    }

    /// <summary>
    /// This Function sets the AA of the sim matching the value in the game settings
    /// </summary>
    /// <param name="val"></param>
    void SetAntiAliasing(int val)
    {
        // Index 3 is special-cased because 3 * 2 = 6 is not a supported sample count. Indices 0, 1
        // and 2 give 0, 2 and 4 samples.
        if(3 == val)
        {
            QualitySettings.antiAliasing = 8;
            return;
        }

        QualitySettings.antiAliasing = val * 2 ;
    }

    /// <summary>
    /// This Function sets the Texture Quality of the sim matching the decrements from the game settings
    /// </summary>
    /// <param name="val"></param>
    void SetTextureQuality(int val)
    {
        // Each step drops the top mip level: 0 is full resolution, and 3 is one eighth per side.
        QualitySettings.masterTextureLimit = val;
    }

    /// <summary>
    /// This Function sets the sim to use the lowest renderPerforamce settings
    /// </summary>
    public void SetLowestQualitySettings()
    {
        antiAliasingDropDown.value = 0;
        textureQualityDropDown.value = 3;
    }

    /// <summary>
    /// This Function sets the sim to reset it's renderPerformance back to maximum
    /// </summary>
    public void SetUserSpecifiedSettings()
    {
        antiAliasingDropDown.value = 8;
        textureQualityDropDown.value = 0;
    }

    /// <summary>
    /// This function Clears the Cache of Unity3d.
    /// </summary>
    public void DeletePCCache()
    {
        // Clears Unity's downloaded asset cache.
        Caching.ClearCache();
    }
}
