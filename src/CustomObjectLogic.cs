/*
 * Drives imported custom models from CustomSettingsParameter. ApplySettings sets rotation, sets
 * scale as ratios to the default dimensions, swaps the cached dimensions to match quarter-turn
 * rotations, and initialises the object and its direct children with SettingsManager. Non-crane
 * models get an extra 180° of yaw and a negated Angle, and AdjustRotation repeats this so both
 * paths give the same orientation. AdjustScale and AdjustRotation write edits straight into the
 * settings. ChangeLayer dims materials when moving to the Default layer and restores the
 * remembered colours on other layers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Custom object behavioural logic.  It is similar to Widthheightlength but has its own
/// scaling, rotation and layer handling
/// </summary>
public class CustomObjectLogic : WidthHeightLengthObjectLogic
{
    #region Fields

    /// <summary>
    /// Original material colours captured in processing order by ChangeLayer; restoring matches
    /// them by index.
    /// </summary>
    List<Color> mDefaultColors = new List<Color>();

    /// <summary>
    /// Cached dimensions; after ApplySettings they are swapped to follow quarter-turn rotations.
    /// </summary>
    float mLength;
    float mWidth;
    float mDepth;
    /// <summary>
    /// Set in ApplySettings; decides whether the extra 180° yaw is added, also in AdjustRotation.
    /// </summary>
    bool mIsCrane;

    Transform backup;

    public int RadarRadius; //Used for sensors and detection areas
    public string DetectableObjectTag; //If this object should be detected

    Vector3 storeTrans;
    CraneLevelParameters mOldParam;

    string mStringParam;

    GameObject mCranePart;

   

    CraneLevelParameters mCraneLevelParam;

    #endregion

    #region Methods

    /**
     *  ApplySettings
     *  Resets all custom settings values
     */
    protected override void ApplySettings()
    {
        base.ApplySettings();

        CustomSettingsParameter lParam = mObjectSettings as CustomSettingsParameter;

        mIsCrane = lParam.IsCrane;

        ////////////////////////////
        //Transform
        
        transform.localRotation = Quaternion.Euler(new Vector3(lParam.RotationX,
                                                               lParam.Rotation + (mIsCrane ? 0 : 180),
                                                               -lParam.Angle));

        mDefaultRotation = Quaternion.Euler(GetRotation(lParam.RotationX),
                                           GetRotation(lParam.Rotation + (mIsCrane?0:180)),
                                           GetRotation(-lParam.Angle));

        SetScale(lParam);

        ////////////////////////////

        mDefaultColors.Clear();



        ///////////////////////////
        //Size
        mLength = lParam.Length;
        mWidth = lParam.Width;
        mDepth = lParam.Depth;

        // Must follow the copying of dimensions and the setting of mDefaultRotation, since it
        // swaps those copies according to that rotation.
        ShouldSwapDimensions();

        ///////////////////////////
        //Image
        MakeClone();

        SettingsManager.Instance.InitSingleObject(gameObject, Settings);

        // Iterating a Transform visits only direct children, so deeper descendants are not
        // initialised here.
        foreach(Transform child in transform)
        {
            if(child.gameObject != gameObject)
            {
                SettingsManager.Instance.InitSingleObject(child.gameObject, Settings);
            }
        }
    }

    /**
     * AdjustScale
     * Adjusts the objects scale
     * 
     */
    public override void AdjustScale(Vector3 Size, Vector3 Position)
    {
        CustomSettingsParameter lSettings = (CustomSettingsParameter)Settings;
        
        if (!lockSides) lockSides = true;

        // A zero component keeps the stored dimension; Size maps x to Length, y to Depth and z to
        // Width, in settings units with no meter conversion.
        if (Size.x == 0)
            Size.x = lSettings.Length;
        if (Size.y == 0)
            Size.y = lSettings.Depth;
        if (Size.z == 0)
            Size.z = lSettings.Width;

        SetScale(Size, lSettings);
        lSettings.Length = Size.x;
        lSettings.Depth = Size.y;
        lSettings.Width = Size.z;

        // The cached dimensions take the new values unswapped, unlike in ApplySettings.
        mLength = lSettings.Length;
        mWidth = lSettings.Width;
        mDepth = lSettings.Depth;

        // A zero position component keeps the stored position, converted from feet with Z negated;
        // the applied position is then read back into the settings.
        if (Position.x == 0)
            Position.x = UnitConversion.FeetToMeters(lSettings.X);
        if (Position.y == 0)
            Position.y = UnitConversion.FeetToMeters(lSettings.Y);
        if (Position.z == 0)
            Position.z = UnitConversion.FeetToMeters(lSettings.Z) * -1f;

        transform.localPosition = Position;
        Vector3 lPosInMeters = transform.localPosition.ToFeet();
        lSettings.X = lPosInMeters.x;
        lSettings.Y = lPosInMeters.y;
        lSettings.Z = lPosInMeters.z * -1f;
        
        mObjectSettings = lSettings;
        mObjectBounds = ExtensionMethods.ComputeBounds(gameObject);
        Size.x = Mathf.Abs(Size.x);
        Size.y = Mathf.Abs(Size.y);
        Size.z = Mathf.Abs(Size.z);
    }

    /*
     *  AdjustRotation
     *  Overrides abstract class
     *  Adjusts rotation of custom objects
     */
    public override void AdjustRotation(Vector3 rotationAngles)
    {
        CustomSettingsParameter lSettings = (CustomSettingsParameter)Settings;
        lSettings.RotationX = rotationAngles.x;
        lSettings.Rotation = rotationAngles.y;
        lSettings.Angle = rotationAngles.z;

        // Mirroring z to 360 minus z gives the same roll as the negated Angle in ApplySettings: 30
        // becomes 330, the same as -30. The settings keep the unmirrored value.
        rotationAngles.z = 360f - rotationAngles.z;

        // mIsCrane comes from the last ApplySettings, so the 180° yaw offset matches that call.
        mDefaultRotation = Quaternion.Euler(GetRotation(rotationAngles.x),
                                           GetRotation(rotationAngles.y + (mIsCrane ? 0 : 180)),
                                           GetRotation(rotationAngles.z));
        transform.localRotation = Quaternion.Euler(rotationAngles.x,
                                                   rotationAngles.y + (mIsCrane ? 0 : 180),
                                                   rotationAngles.z);

        mObjectSettings = lSettings;
    }
    
    /*
     *  ShowDepth
     *  Overrides abstract class.
     */
    public override bool ShowDepth
    {
        get
        {
            // The three Show flags read straight from the settings through a cast to
            // CustomSettingsParameter.
            return (mObjectSettings as CustomSettingsParameter).ShowDepth;
        }
    }

    /*
     *  ShowLength
     *  Overrides abstract class.
     */
    public override bool ShowLength
    {
        get
        {
            return (mObjectSettings as CustomSettingsParameter).ShowLength;
        }
    }

    /*
     *  ShowWidth
     *  Overrides abstract class.
     */
    public override bool ShowWidth
    {
        get
        {
            return (mObjectSettings as CustomSettingsParameter).ShowWidth;
        }
    }
    
    /**
     *  MakeClone
     *  Overrides base method; custom objects make no clone.
     */
    public override void MakeClone()
    {
    }

    /*
     *  SetColor
     *  Overrides abstract method, but unused.
     */
    protected override void SetColor()
    {
    }

    void SetScale(CustomSettingsParameter aParams)
    {
        // Each axis scale is the current dimension over its default, so Length 12 with DefaultL 4
        // gives 3. NaN inputs fall back to 1, and so does a NaN quotient such as 0 over 0.
        float lx = (!float.IsNaN(aParams.Length) && !float.IsNaN(aParams.DefaultL)) ? (aParams.Length / aParams.DefaultL) : 1f;
        float ly = (!float.IsNaN(aParams.Depth) && !float.IsNaN(aParams.DefaultD)) ? (aParams.Depth / aParams.DefaultD) : 1f;
        float lz = (!float.IsNaN(aParams.Width) && !float.IsNaN(aParams.DefaultW)) ? (aParams.Width / aParams.DefaultW) : 1f;

        transform.localScale = new Vector3(float.IsNaN(lx) ? 1f : lx,
                                                 float.IsNaN(ly) ? 1f : ly,
                                                 float.IsNaN(lz) ? 1f : lz);
    }

    void SetScale(Vector3 aSize, CustomSettingsParameter aParams)
    {
        // Same ratios as the settings overload but taken from the requested size, so AdjustScale
        // can scale before writing the size back.
        float lx = (!float.IsNaN(aSize.x) && !float.IsNaN(aParams.DefaultL)) ? (aSize.x / aParams.DefaultL) : 1f;
        float ly = (!float.IsNaN(aSize.y) && !float.IsNaN(aParams.DefaultD)) ? (aSize.y / aParams.DefaultD) : 1f;
        float lz = (!float.IsNaN(aSize.z) && !float.IsNaN(aParams.DefaultW)) ? (aSize.z / aParams.DefaultW) : 1f;

        transform.localScale = new Vector3(float.IsNaN(lx) ? 1f : lx, 
                                                 float.IsNaN(ly) ? 1f : ly, 
                                                 float.IsNaN(lz) ? 1f : lz);
    }


    void ShouldSwapDimensions()
    {
        // Yaw and roll are floored to whole degrees and compared exactly with 90 and 270, so 90.7
        // counts as a quarter turn but 89.99 does not.
        Vector3 euler = mDefaultRotation.eulerAngles;
        euler.y = Mathf.Floor(euler.y % 360);
        euler.z = Mathf.Floor(euler.z % 360);
        float tmp;
        
        // A quarter-turn yaw swaps width and length. A quarter-turn roll then swaps depth with
        // width if yaw also turned, otherwise with length. Example: Length 10, Width 4, Depth 2
        // with yaw and roll both 90 ends as Length 4, Width 2, Depth 10.
        if (euler.y == 270 || euler.y == 90)
        {
            tmp = mWidth;
            mWidth = mLength;
            mLength = tmp;
        }
        if ((euler.y == 270 || euler.y == 90) && (euler.z == 270 || euler.z == 90))
        {
            tmp = mWidth;
            mWidth = mDepth;
            mDepth = tmp;
        } else if (euler.z == 270 || euler.z == 90)
        {
            tmp = mLength;
            mLength = mDepth;
            mDepth = tmp;
        }
        
        
    }

    bool IsPartOfCrane(GameObject aPart)
    {
        return GetCrane(aPart) != null;
    }

    /// <summary>
    /// Walks up the parent chain and returns the first object carrying CraneLogic, or null on null
    /// input or at the root.
    /// </summary>
    GameObject GetCrane(GameObject aParent )
    {
        if (aParent == null) return null;
        if (aParent.GetComponent<CraneLogic>() != null) return aParent;
        if (aParent.transform.parent == null) return null;

        return GetCrane(aParent.transform.parent.gameObject);
    }

    public void ChangeLayer(int layer)
    {
        // Covers this object's renderers and all its descendants'; renderers whose object name
        // contains the lowercase text clone, or that already sit on the target layer, are left
        // alone.
        Renderer[] lmeshes = gameObject.GetComponentsInChildren<Renderer>();
        int i = 0;
        foreach (Renderer lmesh in lmeshes)
        {
            print(lmesh.gameObject.name);
            if (!lmesh.gameObject.name.Contains("clone") && lmesh.gameObject.layer != layer)
            {
                lmesh.gameObject.layer = layer;

                foreach (Material lMat in lmesh.materials) // Needed for sprays that have a different and transparent pass
                {
                    // A material is skipped only when it uses the Standard shader with _Mode equal
                    // to 1; every other material is processed and advances the shared index i.
                    if (lMat.shader != Shader.Find("Standard")  || lMat.GetFloat("_Mode") != 1f) // 1 is opaque only

                    {
                        if (layer == LayerMask.NameToLayer("Default"))
                        { 
                            // The first move to Default records each material's colour in order,
                            // and later moves only dim. Dimming keeps 60% of each channel and sets
                            // alpha to 0, so (1, 0.5, 0.2, 1) becomes (0.6, 0.3, 0.12, 0).
                            if (i == mDefaultColors.Count)
                            {
                                mDefaultColors.Add(lMat.color);
                            }
                            lMat.color = new Color(lMat.color.r * 0.6f,
                                                   lMat.color.g * 0.6f,
                                                   lMat.color.b * 0.6f, 
                                                   0);
                        }
                        else if (i < mDefaultColors.Count) 
                        { 
                            // Restoring relies on the same renderers and materials being visited
                            // in the same order as when the colours were recorded.
                            lMat.color = mDefaultColors[i]; 
                        }

                        ++i;
                    }
                }
            }
        }
    }

    #endregion
}
