/*
 * Keeps a scene-wide registry of jobsite objects by name and a list of support lines, reached
 * through the static Instance set in Awake. GroundObjectLogic registers itself while applying
 * settings, and each registered object is shown or hidden at once from the current Settings;
 * ChangeSettings reapplies this to every registered object. Crane parts are toggled as whole
 * assemblies through their topmost complex ancestor, other objects by the jobsite flag, and
 * rigging loads through their own logic. mSettings must be set by FetchSettings or ChangeSettings
 * before any object registers, since visibility reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Jobsite : MonoBehaviour, ISettingHolder
{
    public static Jobsite Instance
    {
        get
        {
            return mInstance;
        }
    }

    private static Jobsite mInstance;
    private Settings mSettings;
    /// <summary>
    /// Keyed by GameObject name; a later object with an already registered name is ignored, so
    /// lookups by a shared name return the first one.
    /// </summary>
    private Dictionary<string, GameObject> mRegisteredObjects;
    private List<SupportLinesLogic> mSupportLines;

    public void RegisterSupportLine(SupportLinesLogic aSupportLine)
    {
        // Each support line is stored only once.
        if (mSupportLines.Contains(aSupportLine))
        {
            return;
        }
        mSupportLines.Add(aSupportLine);
    }

    public void UnregisterSupportLine(SupportLinesLogic aSupportLine)
    {
        mSupportLines.Remove(aSupportLine);
    }

    public List<SupportLinesLogic> SupportLines
    {
        get
        {
            return mSupportLines;
        }
    }

    public void RegisterObject(AbstractObjectLogic aObject)
    {
        if (mRegisteredObjects.ContainsKey(aObject.name))
        {
            return;
        }
        mRegisteredObjects.Add(aObject.name, aObject.gameObject);
        HandleVisibility(aObject.gameObject);
    }

    public void UnregisterObject(AbstractObjectLogic aObject)
    {
        mRegisteredObjects.Remove(aObject.name);
    }

    public GameObject FindGameObjectInJobSite(string aName)
    {
        GameObject myObject;
        // A missing key, or a registered object Unity has since destroyed, leaves null, so the
        // scene-wide GameObject.Find, which only sees active objects, is tried next.
        mRegisteredObjects.TryGetValue(aName, out myObject);
        if (myObject == null)
        {
            myObject = GameObject.Find(aName);
        }
        return myObject;
    }

    private void Awake()
    {
        mInstance = this;
        mRegisteredObjects = new Dictionary<string, GameObject>();
        // Registering the jobsite's own object lets FindGameObjectInJobSite resolve its name
        // without a scene search.
        mRegisteredObjects.Add(gameObject.name, gameObject);
        mSupportLines = new List<SupportLinesLogic>();
    }

    public void ChangeSettings(Settings aAppSettings)
    {
        mSettings = aAppSettings;

        // Each registered object is rechecked against the new flags.
        for (int i = mRegisteredObjects.Count - 1; i >= 0; i--)
        {
            GameObject myObject = mRegisteredObjects.ElementAt(i).Value;
            HandleVisibility(myObject);
        }
    }

    private void HandleVisibility(GameObject aObject)
    {
        if (aObject != null)
        {
            AbstractObjectLogic myLogic = aObject.GetComponent<AbstractObjectLogic>();

            if (myLogic != null)
            {
                bool rigging = aObject.IsPartOfRiggingOrLoad();

                // Crane parts outside rigging are toggled as a whole assembly through their
                // topmost complex ancestor.
                if (aObject.IsPartOfCrane() && rigging == false)
                {
                    GameObject highestParent = GetHighestComplexParent(aObject);

                    // There are different cranes with mutliple parents, depending on which crane was used to build them
                    if (highestParent.activeInHierarchy != mSettings.ShowCranes)
                    {
                        highestParent.SetActive(mSettings.ShowCranes);
                    }
                }
                else if (aObject.IsPartOfCrane() == false && rigging == false)
                {
                    aObject.SetActive(mSettings.ShowJobsite);
                }

                // Rigging objects are not toggled above; only a CranePartLogic whose Level is the
                // Load coupling passes ShowCranes to its own handler.
                if (rigging && myLogic is CranePartLogic && (myLogic as CranePartLogic).Parameter.Level == (int)CranePartLogic.CraneCouplingType.Load)
                {
                    (myLogic as CranePartLogic).HandleLoadVisibility(mSettings.ShowCranes);
                }
            }
        }
    }

    private GameObject GetHighestComplexParent(GameObject aBaseObject)
    {
        if (aBaseObject == null)
        {
            return null;
        }

        Transform myParentTransform = aBaseObject.transform;
        GameObject myNextObject = aBaseObject;

        // Recursion climbs while the parent has ComplexObjectLogic, CraneLogic or CranePartLogic
        // and stops at the first parent without one; e.g. a part under a crane under a plain root
        // returns the crane.
        if (myParentTransform.parent != null && IsComplex(myParentTransform.parent.gameObject))
        {
            myNextObject = GetHighestComplexParent(myParentTransform.parent.gameObject);
        }

        return myNextObject;
    }

    private bool IsComplex(GameObject aObject)
    {
        return aObject != null && (aObject.GetComponent<ComplexObjectLogic>() != null || aObject.GetComponent<CraneLogic>() != null || aObject.GetComponent<CranePartLogic>() != null);
    }

    /// <summary>
    /// Keeps the supplied settings for later visibility checks and switches both visibility flags
    /// on.
    /// </summary>
    public void FetchSettings(ref Settings aAppSettings)
    {
        mSettings = aAppSettings;
        aAppSettings.ShowJobsite = true;
        aAppSettings.ShowCranes = true;
    }
}
