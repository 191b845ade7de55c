/*
 * Turns one settings record into a new GameObject. The Type string picks a primitive, an empty
 * object or a bundle object. Build then names it, parents it and adds the matching logic
 * component, and CreateObject hands that component its settings last. The factory holds no state
 * besides its lazily made instance.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Builds the job-site objects: the shape for the settings' EObjectType with its logic, named by ID and
/// parented under Parent. Custom and Crane objects come from their asset bundle; while AssetLoader is still
/// loading it, null is returned and the caller waits for OnAssetBundleLoaded.
/// </summary>
public class LiftObjectFactory
{
    /// <summary>
    /// Created on the first read of Instance; the constructor is public, so separate instances can
    /// also be made.
    /// </summary>
    private static LiftObjectFactory mInstance;

    public static LiftObjectFactory Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new LiftObjectFactory();
            }
            return mInstance;
        }
    }

    public LiftObjectFactory() { }

    public GameObject CreateObject(BaseObjectSettingsParameter aSettings)
    {
        EObjectType lType;
        // Parsing is case-sensitive and accepts numbers: "box" fails and falls back to Custom,
        // while "99" parses with no matching member and reaches the default branch, giving null.
        if (!Enum.TryParse(aSettings.Type, out lType))
        {
            // A null or unknown Type becomes Custom, so these settings must then be a
            // CustomSettingsParameter or the cast below throws.
            lType = EObjectType.Custom;
        }

        BasicObjectLogic lLogic;
        switch (lType)
        {
            case EObjectType.Box:
                lLogic = Build<BoxObjectLogic>(GameObject.CreatePrimitive(PrimitiveType.Cube), aSettings);
                break;
            case EObjectType.Ground:
                lLogic = Build<GroundObjectLogic>(GameObject.CreatePrimitive(PrimitiveType.Cube), aSettings);
                break;
            case EObjectType.Cylinder:
                lLogic = Build<CylinderObjectLogic>(GameObject.CreatePrimitive(PrimitiveType.Cylinder), aSettings);
                break;
            case EObjectType.ZCylinder:
                lLogic = Build<ZCylinderObjectLogic>(GameObject.CreatePrimitive(PrimitiveType.Cylinder), aSettings);
                // The cylinder primitive's axis is y; a 90 degree turn about x lays it along z,
                // relative to the parent set in Build.
                lLogic.transform.localRotation = Quaternion.Euler(90, 0, 0);
                break;
            case EObjectType.Sphere:
                lLogic = Build<SphereObjectLogic>(GameObject.CreatePrimitive(PrimitiveType.Sphere), aSettings);
                break;
            case EObjectType.Text:
                TextObjectLogic lText = Build<TextObjectLogic>(new GameObject(), aSettings);
                // The text component is added after the logic component and stored directly in its
                // mText field.
                lText.mText = lText.gameObject.AddComponent<TextMeshPro>();
                lLogic = lText;
                break;
            case EObjectType.Complex:
                lLogic = Build<ComplexObjectLogic>(new GameObject(), aSettings);
                break;
            case EObjectType.SupportLine:
                lLogic = Build<SupportLinesLogic>(new GameObject(), aSettings);
                break;
            case EObjectType.Custom:
            case EObjectType.Crane:
                // A plain cast throws InvalidCastException when Custom or Crane settings are not a
                // CustomSettingsParameter.
                CustomSettingsParameter lCustom = (CustomSettingsParameter)aSettings;
                GameObject lBundleObject = AssetLoader.Instance.GetObject(lCustom.URL, lCustom.Version);
                if (lBundleObject == null)
                {
                    // No object is created on this path, so nothing needs cleaning up before the
                    // caller retries.
                    return null;
                }
                lLogic = lType == EObjectType.Crane ? Build<CraneObjectLogic>(lBundleObject, aSettings) : Build<CustomObjectLogic>(lBundleObject, aSettings);
                break;
            // Reached by parsed values with no case above, such as numeric Type strings.
            default:
                return null;
        }

        // Settings is assigned only after the component exists and the object is parented.
        lLogic.Settings = aSettings;
        return lLogic.gameObject;
    }

    private T Build<T>(GameObject aObject, BaseObjectSettingsParameter aSettings) where T : BasicObjectLogic
    {
        // Objects are named by ID and Parent is looked up by name, so a parent must already exist
        // when its child is built. Otherwise the child keeps the parent it was created with.
        aObject.name = aSettings.ID.ToString();
        if (!string.IsNullOrEmpty(aSettings.Parent))
        {
            GameObject lParent = Jobsite.Instance.FindGameObjectInJobSite(aSettings.Parent);
            if (lParent != null)
            {
                // With worldPositionStays false, the object's local position, rotation and scale
                // are kept as values relative to the new parent.
                aObject.transform.SetParent(lParent.transform, false);
            }
        }
        return aObject.AddComponent<T>();
    }
}
