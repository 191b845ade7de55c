/*
 * Turns a group of child objects into one editable object. MergeChilds gathers qualifying child
 * meshes and groups them by material colour. For objects tagged GroundObject it replaces them with
 * one combined mesh per colour, then records the resulting bounds as the reference size.
 * AdjustScale divides requested sizes by that reference, so it only gives sensible results once
 * MergeChilds has run. AdjustPosition moves the transform without touching settings, and
 * FinalizePosition copies the new position back, with Z stored opposite to the local z axis.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Behavioural logic for complex objects made of several merged parts
/// </summary>
public class ComplexObjectLogic : WidthHeightLengthObjectLogic
{
    /**
     * class MergeInfos
     *   => a class to store combineInstances and material
     */
    public class MergeInfos
    {
        /// <summary>
        /// Meshes with their world matrices, all sharing one colour; MergeParts combines them into
        /// a single mesh.
        /// </summary>
        public List<CombineInstance> toCombine;
        /// <summary>
        /// Taken from the first filter seen with this colour; later filters of the same colour add
        /// only their mesh.
        /// </summary>
        public Material material;

        public MergeInfos()
        {
            toCombine = new List<CombineInstance>();
        }
    }
    /*
     * Private properties 
     */
    private static Material mDefaultMaterial;
    /// <summary>
    /// Child count seen at the previous LateUpdate; it starts at zero, so an object that already
    /// has children is flagged edited on its first frame.
    /// </summary>
    int mCurrentNbrChild;
    bool mMerged = false;
    /// <summary>
    /// Bounds size measured right after merging, and AdjustScale divides by it; while it is still
    /// zero each of those divisions gives infinity or NaN.
    /// </summary>
    private Vector3 mDefaultSize = new Vector3(0f, 0f, 0f);

    /*
    * Public properties
    */
    public bool Merged
    {
        get
        {
            return mMerged;
        }
        // Setting true makes MergeChilds return immediately without merging.
        set
        {
            mMerged = value;
        }
    }

    /**
     * ApplySettings -> Overrides parent class method
     * Is called at a specific time in game or when user hits "save" in editor
     * Sets all craft data from native settings
     */
    protected override void ApplySettings()
    {
        base.ApplySettings();
        WidthHeightLengthSettingsParameter lSettings = mParam as WidthHeightLengthSettingsParameter;
        // RotationX, Rotation and Angle map to the x, y and z axes; the live rotation is reapplied
        // only after merging and when IsPartOfCrane does not report this object.
        mDefaultRotation = Quaternion.Euler(GetRotation(lSettings.RotationX), GetRotation(lSettings.Rotation), GetRotation(lSettings.Angle));

        if (mMerged && !IsPartOfCrane(gameObject))
        {
            transform.localRotation = Quaternion.Euler(new Vector3(lSettings.RotationX,
                                                                   lSettings.Rotation,
                                                                   lSettings.Angle));
        }
    }

    /**
     * AdjustScale -> overrides base class method so Adjustments don't apply to complex craft
     */
    public override void AdjustScale(Vector3 Size, Vector3 Position)
    {
        // Size is converted with ToMeters first; any zero component means keep that dimension, so
        // it is filled from the current bounds.
        Size = Size.ToMeters();
        WidthHeightLengthSettingsParameter lSettings = (WidthHeightLengthSettingsParameter)Settings;
        Vector3 lSize = ObjectBounds.size;

        if (!lockSides) lockSides = true;

        if (Size.x == 0)
            Size.x = lSize.x;
        if (Size.y == 0)
            Size.y = lSize.y;
        if (Size.z == 0)
            Size.z = lSize.z;

        // After conversion, with mDefaultSize (2, 1, 4) and Size (4, 0, 2) where the current
        // bounds height is 1, the scale becomes (2, 1, 0.5).
        Vector3 scale = new Vector3(Size.x / mDefaultSize.x, Size.y / mDefaultSize.y, Size.z / mDefaultSize.z);

        // A zero position component keeps the stored one, converted from feet with Z negated back
        // to the local axis.
        if (Position.x == 0)
            Position.x = Position.x = UnitConversion.FeetToMeters(lSettings.X);
        if (Position.y == 0)
            Position.y = Position.y = UnitConversion.FeetToMeters(lSettings.Y);
        if (Position.z == 0)
            Position.z = Position.z = UnitConversion.FeetToMeters(lSettings.Z) * -1;


        // The applied local position is read back and stored in feet, Z negated again, so the
        // settings match what the transform holds.
        transform.localPosition = Position;
        Vector3 lPosInMeters = transform.localPosition.ToFeet();
        lSettings.X = lPosInMeters.x;
        lSettings.Y = lPosInMeters.y;
        lSettings.Z = lPosInMeters.z * -1;

        transform.localScale = scale;
        mObjectSettings = lSettings;

        // Rotation is cleared while ComputeBounds runs so the stored bounds are measured
        // unrotated, then restored; of the two restoring assignments, the world rotation set last
        // is the one that holds.
        mGoodRotation = gameObject.transform.rotation;
        gameObject.transform.rotation = new Quaternion();
        mObjectBounds = ExtensionMethods.ComputeBounds(gameObject);
        mSelected = true;
        gameObject.transform.localRotation = mGoodRotation;
        gameObject.transform.rotation = mGoodRotation;
    }
    
    /**
     * AdjustPosition 
     * Used to change the position
     * This is used when moving touch-inputs are used (usually not with mouse)
     * 
     */
    public void AdjustPosition(Vector3 PositionOffset)
    {
        // The offset is halved and added to the stored X and Z in feet, with Y kept, then
        // converted; settings are not changed, so FinalizePosition must run to keep the move.
        PositionOffset /= 2f;
        var LCurPositionInFeet = new Vector3(mObjectSettings.X + PositionOffset.x,
                                             mObjectSettings.Y,
                                             mObjectSettings.Z + PositionOffset.z);

        var LCurPositionInMeters = LCurPositionInFeet.ToMeters();

        // Each axis is pulled 5 units against the direction of movement, and a zero offset counts
        // as negative and gets +5. Example: offset (4, 0, -6) halves to (2, 0, -3), so X gains 2
        // ft and Z loses 3 ft; after conversion x drops by 5 and z rises by 5.
        if(PositionOffset.x > 0)
        {
            LCurPositionInMeters.x -= 5f;
        } else
        {
            LCurPositionInMeters.x += 5f;
        }

        if (PositionOffset.z > 0)
        {
            LCurPositionInMeters.z -= 5f;
        }
        else
        {
            LCurPositionInMeters.z += 5f;
        }
        // Negating z turns the settings' Z convention into the local axis.
        LCurPositionInMeters.z *= -1;

        transform.localPosition = LCurPositionInMeters;
    }

    /**
     * AdjustRotation -> Overrides base AdjustRotation
     * handles rotation change of the complex object 
     * Is needed to rotate in a circle because complex objects are bigger than their pivot point
     */
    public override void AdjustRotation(Vector3 rotationAngles)
    {
        // The three angles are stored as RotationX, Rotation and Angle and applied at once,
        // without the merged or crane checks that ApplySettings makes.
        WidthHeightLengthSettingsParameter lSettings = (WidthHeightLengthSettingsParameter)Settings;
        lSettings.RotationX = rotationAngles.x;
        lSettings.Rotation = rotationAngles.y;
        lSettings.Angle = rotationAngles.z;
        mDefaultRotation = Quaternion.Euler(GetRotation(rotationAngles.x), GetRotation(rotationAngles.y), GetRotation(rotationAngles.z));
        transform.localRotation = Quaternion.Euler(rotationAngles.x, rotationAngles.y, rotationAngles.z);

        mObjectSettings = lSettings;
    }

    /**
     * FinalizePosition 
     * stores the object's current local position (in feet) in its settings.
     * 
     */
    public void FinalizePosition()
    {
        Vector3 LPosInFeet = transform.localPosition.ToFeet();

        // Since we're working with feet, the z-axis is negative - so make it positive
        LPosInFeet.z *= -1;
        // Reading the transform back here is what records a move made by AdjustPosition in the
        // settings.
        mObjectSettings.X = LPosInFeet.x;
        mObjectSettings.Y = LPosInFeet.y;
        mObjectSettings.Z = LPosInFeet.z;
        Settings = mObjectSettings;
    }

    protected void LateUpdate()
    {
        // Any change in child count since the last frame marks the object edited, whether children
        // were added or removed.
        if (transform.childCount != mCurrentNbrChild)
            wasEdited = true;
        mCurrentNbrChild = transform.childCount;
    }

    public void MergeChilds()
    {
        if (mMerged) return;

        // Loaded once and kept in a static field shared by every instance.
        if (mDefaultMaterial == null)
            mDefaultMaterial = Resources.Load("Materials/Complex") as Material;
        
        // The result includes this object's own filter; ShouldMerge then drops it, along with
        // parts that carry their own logic or an image.
        MeshFilter[] lFilters = GetComponentsInChildren<MeshFilter>();

        lFilters = System.Array.FindAll(lFilters, ShouldMerge);

        Dictionary<Color, MergeInfos> lMeshBuffer = SortMeshFilters(lFilters);

        SettingsManager.Instance.InitSingleObject(gameObject, Settings);

        // Only GroundObject-tagged objects have their parts physically combined; other objects
        // keep their children but are still marked merged below.
        if (gameObject.tag == "GroundObject")
        {
            int i = 1;
            
            foreach (Color lColor in lMeshBuffer.Keys)
            {
                // Each colour group becomes one new object with a 1-based suffix, such as
                // Name_mesh1 and Name_mesh2.
                GameObject LGroup = MergeParts(lColor, lMeshBuffer[lColor]);

                LGroup.name = gameObject.name + "_mesh" + i.ToString();

                // The new object starts at the world origin with identity rotation and scale, and
                // SetParent keeps that world pose, so vertices baked in world space line up with
                // where the parts were.
                LGroup.transform.SetParent(transform);

                SettingsManager.Instance.InitSingleObject(LGroup, Settings);

                ++i;
            }

            // The original part objects are destroyed only after their meshes were copied; Destroy
            // takes effect at the end of the frame.
            for(int j = 0; j < lFilters.Length; ++j)
            {
                Destroy(lFilters[j].gameObject);
            }
        }
           
        gameObject.SetActive(true);

        mMerged = true;

        // The reference size for AdjustScale is measured before the settings rotation is
        // reapplied.
        mObjectBounds = ExtensionMethods.ComputeBounds(gameObject);
	    mDefaultSize = mObjectBounds.size;

        WidthHeightLengthSettingsParameter LSettings = mParam as WidthHeightLengthSettingsParameter;
        transform.localRotation = Quaternion.Euler(new Vector3(LSettings.RotationX,
                                                               LSettings.Rotation,
                                                               LSettings.Angle));

    }

    /// <summary>
    /// Groups filters by the exact colour of their renderer material, so colours that differ in any
    /// channel form separate groups.
    /// </summary>
    private Dictionary<Color, MergeInfos> SortMeshFilters(MeshFilter[] aFilters)
    {
        Dictionary<Color, MergeInfos> lRealBuffer = new Dictionary<Color, MergeInfos>();

        foreach (MeshFilter LFilter in aFilters)
        {
            // Reading Renderer.material gives that renderer its own material instance.
            Color lColor = LFilter.GetComponent<Renderer>().material.color;

            if (!lRealBuffer.ContainsKey(lColor))
            {
                MergeInfos lToAdd = new MergeInfos();
                lToAdd.material = LFilter.GetComponent<Renderer>().material;
                lRealBuffer.Add(lColor, lToAdd);
            }

            CombineInstance inst = new CombineInstance();
            inst.mesh = LFilter.sharedMesh;
            // localToWorldMatrix bakes each part's full world pose into the combined mesh.
            inst.transform = LFilter.transform.localToWorldMatrix;
            LFilter.gameObject.SetActive(true);

            lRealBuffer[lColor].toCombine.Add(inst);
        }

        return lRealBuffer;
    }

    private GameObject MergeParts(Color aRenderedColor, MergeInfos aParts)
    {
       GameObject LMergedGameObject = new GameObject();

       MeshRenderer LRender = LMergedGameObject.AddComponent<MeshRenderer>();
	   // The group's material is assigned and then recoloured with the group key, so the merged
	   // object shows that colour.
	   LRender.material = aParts.material;
       LRender.material.color = aRenderedColor;

       MeshFilter LFilter = LMergedGameObject.AddComponent<MeshFilter>();
       LFilter.mesh = new Mesh();

	   // With default arguments, CombineMeshes merges all parts into one submesh, placing each by
	   // its matrix.
	   LFilter.mesh.CombineMeshes(aParts.toCombine.ToArray());

       return LMergedGameObject;
    }

    private bool ShouldMerge(MeshFilter aFilter)
    {
        var abst = aFilter.GetComponent<AbstractObjectLogic>();

        // A part qualifies only if it has an AbstractObjectLogic, no attached image, and none of
        // the complex, crane, crane part or custom logic components, so this object and nested
        // special objects keep their own meshes.
        return abst != null &&
            !abst.HasImageAttached &&
            aFilter.GetComponent<ComplexObjectLogic>() == null &&
            aFilter.GetComponent<CraneLogic>()         == null &&
            aFilter.GetComponent<CranePartLogic>()     == null &&
            aFilter.GetComponent<CustomObjectLogic>()  == null;

    }
}
