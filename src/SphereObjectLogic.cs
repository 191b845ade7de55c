/*
 * Scales a sphere so that its size in feet on each axis equals twice the Radius setting, and loads
 * an image when the URL changes. The unscaled mesh size is measured once and cached; later applies
 * divide by the cached value.
 */
using UnityEngine;

/// <summary>
/// Behavioural logic for sphere objects: size from Radius, and image.
/// </summary>
public class SphereObjectLogic : BasicObjectLogic
{
    private Vector3 mOriginalSize; //The size of the unscaled mesh, in feet
    private string mLastImage;

    protected override void ApplySettings()
    {
        base.ApplySettings();
        SphereSettingsParameter lSettings = (SphereSettingsParameter)mObjectSettings;

        // A zero size means not yet measured; scale is reset to one first so the bounds show the
        // mesh's own size.
        if (mOriginalSize.magnitude == 0)
        {
            transform.localScale = Vector3.one;
            mOriginalSize = GetComponent<Renderer>().bounds.size.ToFeet();
        }
        // For example, with a mesh that measures 2 ft across, Radius 3 gives a scale of 6 / 2 = 3
        // on each axis.
        transform.localScale = new Vector3(lSettings.Radius * 2 / mOriginalSize.x, lSettings.Radius * 2 / mOriginalSize.y, lSettings.Radius * 2 / mOriginalSize.z);

        // The image is loaded again only when the URL differs from the last one; an empty URL
        // clears the texture instead.
        if (mLastImage != lSettings.ImageURL && !string.IsNullOrEmpty(lSettings.ImageURL))
        {
            AssetLoader.Instance.ApplyImageToTexture(lSettings.ImageURL, this, UpdateImageShader);
            mLastImage = lSettings.ImageURL;
            mHasImageAttached = true;
        }
        else if (string.IsNullOrEmpty(lSettings.ImageURL))
        {
            GetComponent<Renderer>().material.mainTexture = null;
            mLastImage = "";
        }
        SettingsManager.Instance.InitSingleObject(gameObject, Settings);
    }
}
