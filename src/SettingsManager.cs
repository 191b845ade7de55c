using UnityEngine;
using TMPro;

/// <summary>
/// manages the settings that can be changed through the app
/// Implements singleton
/// </summary>
public class SettingsManager : MonoBehaviour
{
    private static SettingsManager mInstance;

    public static SettingsManager Instance { get { return mInstance; } }
    
    private ISettingHolder[] mSettingsHolder;
    private Settings mSettings;
    public Settings CurrentSettings { get { return mSettings; } }

    private int currentUnits;
    private float unitySpacing = 3.28084f;

    public Shader diffuse;
    public Shader transDiffuse;
    public Shader otherShader;
    public Shader unlitTextured;
    void Awake()
    {
        Application.runInBackground = true;
        mInstance = this;
    }


    void Start()
    {
        mSettings = new Settings();
        mSettingsHolder = GameObjectHelpers.GetAllInterfaces<ISettingHolder>();
        System.Array.ForEach(mSettingsHolder, delegate (ISettingHolder obj)
        {
            obj.FetchSettings(ref mSettings);
        });
    }

    public void ChangeSettings(Settings aSettings)
    {
        mSettings = aSettings;

        if (currentUnits != mSettings.Units)
        {
            currentUnits = mSettings.Units;
            UpdateTexts();
        }

        System.Array.ForEach(mSettingsHolder, delegate (ISettingHolder obj)
        {
            obj.ChangeSettings(aSettings);
        });
    }

    public void UpdateTexts()
    {
    }

    /// <summary>
    /// Update the values to be in the right metrics
    /// </summary>
    public void UpdateMetrics()
    {
        TextMeshPro[] uiTexts = GameObject.FindObjectsOfType<TextMeshPro>();

        if (mSettings.Units == (int)EWorldUnit.Foot)
        {
            for (int i = 0; i < uiTexts.Length; i++)
            {
                if (uiTexts[i].text.Contains("m") && float.TryParse(uiTexts[i].text.Replace("m", ""), out float no))
                {
                    no *= unitySpacing;
                    uiTexts[i].text = no.ToString("0.##") + "\'";
                }
            }
        }
        else
        {
            for (int i = 0; i < uiTexts.Length; i++)
            {
                if (uiTexts[i].text.Contains("\'") && float.TryParse(uiTexts[i].text.Replace("\'", ""), out float no))
                {
                    no /= unitySpacing;
                    uiTexts[i].text = no.ToString("0.##") + "m";
                }
            }
        }
    }

    /// <summary>
    /// Evaluate and change the value to the proper value depending on the Current metric, need to wait for the settings to retreive the currents
    /// </summary>
    public Vector3 ConvertMetrics(Vector3 vec, bool isInMeters = true)
    {
        if (mSettings != null)
        {
            if (mSettings.Units == (int)EWorldUnit.Foot && isInMeters)
            {
                return vec.ToFeet();
            }
            else if (mSettings.Units == (int)EWorldUnit.Meter && !isInMeters)
            {
                return vec.ToMeters();
            }
            else
                return vec;
        }
        else
            return vec;
    }

    /// <summary>
    /// Same as the above function but for scalars
    /// </summary>
    public float ConvertMetrics(float unit, bool isInMeters = true)
    {
        if (mSettings != null)
        {
            var vec = new Vector3(unit, 0.0f, 0.0f);
            if (mSettings.Units == (int)EWorldUnit.Foot && isInMeters)
            {
                return vec.ToFeet().x;
            }
            else if (mSettings.Units == (int)EWorldUnit.Meter && !isInMeters)
            {
                return vec.ToMeters().x;
            }
            else
                return unit;
        }
        else
            return unit;
    }

    public string GetMetricLabel()
    {
        if (mSettings != null && mSettings.Units == (int)EWorldUnit.Foot)
        {
            return "'";
        }
        return "m";
    }

    /// <summary>
    /// called when we are instantiating single objects, takes care of all the copy of descriptions, mostly used for revert
    /// </summary>
    public void InitSingleObject(GameObject newObj, BaseObjectSettingsParameter mSettings)
    {
        if (mSettings.Description != null)
        {
            var description = newObj.GetComponent<Description>();
            if (description == null)
            {
                var described = newObj.AddComponent<Description>();
                described.description = mSettings.Description;
            }
            else
            {
                description.description = mSettings.Description;
            }
        }
    }

    public void SetupObject(GameObject objectToFix, int layer)
    {
        SetupShader(objectToFix);
        SetupLayer(objectToFix, layer);
    }

    public void SetupLayer(GameObject obj, int layer)
    {
        if (obj.layer == 0)
            obj.layer = layer;
    }

    /// <summary>
    /// check if some of the mesh is flat shaded, big bummer, need to change for a proper box collider
    /// </summary>
    public void SetupCollider(GameObject objectToFix)
    {
        // Not a good time to put colliders on.
        if (objectToFix == null || Utilities.HasDescription(objectToFix, "Cab"))
            return;

        if (objectToFix.GetComponent<Collider>() == null)
        {
            if ((objectToFix.GetComponent<MeshFilter>() != null) && HasFlatshadedSurface(objectToFix.GetComponent<MeshFilter>().mesh))
            {

                var box = objectToFix.AddComponent<BoxCollider>();
                float magic = 0.4f;
                Vector3 bounds = box.bounds.size;
                if (bounds.x >= magic && bounds.y >= magic && bounds.z >= magic)
                {
                    Destroy(box);

                    // well this will still pick up some of the flat shaded.
                    MeshCollider meshCol = objectToFix.AddComponent<MeshCollider>();
                    meshCol.cookingOptions = MeshColliderCookingOptions.CookForFasterSimulation;
                    meshCol.convex = true;
                }

            }
            else
            {
                MeshCollider meshCol = objectToFix.AddComponent<MeshCollider>();
                meshCol.cookingOptions = MeshColliderCookingOptions.CookForFasterSimulation;
                meshCol.convex = true;
            }
        }
    }
    /// <summary>
    /// One possible way to determine if it is flat, but more computational heavy
    /// </summary>
    private bool HasFlatshadedSurface2(Mesh m)
    {
        Vector3[] normals = m.normals;
        int[] triangles = m.triangles;
        int triangleCount = triangles.Length / 3;
        for (int i = 0; i < triangleCount; i++)
        {
            Vector3 normalA = normals[triangles[i * 3]];
            Vector3 normalB = normals[triangles[i * 3 + 1]];
            Vector3 normalC = normals[triangles[i * 3 + 2]];

            if (normalA == normalB && normalA == normalC)
            {
                //facets are flat
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// return true if the mesh is flat shaded, uses the normals of each triangles
    /// </summary>
    private bool HasFlatshadedSurface(Mesh m)
    {
        Vector3[] normals = m.normals;
        int[] triangles = m.triangles;
        int triangleCount = triangles.Length / 3;
        for (int i = 0; i < triangleCount; i++)
        {
            Vector3 normalA = normals[triangles[i * 3]];
            Vector3 normalB = normals[triangles[i * 3 + 1]];
            Vector3 normalC = normals[triangles[i * 3 + 2]];

            if (normalA != normalB || normalA != normalC)
            {
                //facets are not flat
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Replace at runtime shaders as they can be clipped out during build
    /// </summary>
    public void SetupShader(GameObject objectToFix)
    {
        Renderer rend = objectToFix.GetComponent<Renderer>();
        if (rend != null)
        {
            Material[] materials = rend.materials;
            for (int i = 0; i < materials.Length; i++)
            {
                if (materials[i].shader.name == "Hidden/InternalErrorShader")
                {
                    materials[i].shader = Instance.diffuse;
                }
                else
                {
                    materials[i].shader = Shader.Find(materials[i].shader.name);
                }
            }
        }
    }

    public void CorrectChildrenShaders(GameObject objectToFix)
    {
        // check parent first
        Renderer parentRend = objectToFix.GetComponent<Renderer>();
        if (parentRend != null)
        {
            Material[] materials = parentRend.materials;
            for (int i = 0; i < materials.Length; i++)
            {
                materials[i].shader = Shader.Find(materials[i].shader.name);
            }
        }
        // check children
        foreach (Transform child in objectToFix.transform)
        {
            Renderer rend = child.gameObject.GetComponent<Renderer>();
            if (rend != null)
            {
                Material[] materials = rend.materials;
                for (int i = 0; i < materials.Length; i++)
                {
                    if (materials[i].shader.name == "Hidden/InternalErrorShader")
                    {
                        materials[i].shader = Instance.diffuse;
                    }
                    else
                    {
                        materials[i].shader = Shader.Find(materials[i].shader.name);
                    }
                }
            }
        }
    }

}
