/*
 * Sizes, rotates and textures a cylinder object from ZCylinderSettingsParameter values kept in
 * feet: a radius, a size along the model's Y axis, a Y rotation and an optional image.
 * ApplySettings scales the model against its unit-scale bounds, measured once, then restores its
 * rotation with the settings' Y angle applied. When an image is set, the UVs are rewritten after
 * the image loads. AdjustScale and AdjustRotation apply interactive edits to the transform and
 * write the results back into the settings, storing position in feet with Z negated.
 * RecomputeBounds and IsClosestPoint briefly set the world rotation to a fixed 90° turn about X to
 * measure, then restore it.
 */
using UnityEngine;

public class ZCylinderObjectLogic : BasicObjectLogic
{
    private const string DIAMETER = "diameter";
    private const string SIZE = "size";
    private enum ObjectSide
    {
        Front,
        Back,
        Left,
        Right
    }
    private ObjectSide diameterSide;
    private ObjectSide sizeSide;
    /// <summary>
    /// Endpoint pairs that IsClosestPoint reads to find the midpoints of the diameter and size
    /// dimensions.
    /// </summary>
    private Vector3[] diameterPoints = new Vector3[2];
    private Vector3[] sizePoints = new Vector3[2];
    private Vector3 diameterPoint;
    private Vector3 sizePoint;

    /// <summary>
    /// The model's renderer bounds at unit scale, in feet. It stays zero until the first
    /// ApplySettings measures it, and every scale calculation divides by its components.
    /// </summary>
    private Vector3 mOriginalSize;

    /// <summary>
    /// The last image URL applied. It is null at first and "" after clearing, so repeating
    /// ApplySettings with an unchanged URL does not reload the image.
    /// </summary>
    private string mLastImage = null;

    private ZCylinderSettingsParameter zCylSettings;

    private bool lockSides = false;
    /// <summary>
    /// AdjustScale switches this on during its first call, and nothing in this class switches it
    /// off again.
    /// </summary>
    public bool LockSides
    {
        get { return lockSides; }
        set { lockSides = value; }
    }

    public bool ShowDiameter
    {
        // Reads zCylSettings, which stays null until ApplySettings has run. ShowSize behaves the
        // same way.
        get { return zCylSettings.ShowDiameter; }
    }

    public bool ShowSize
    {
        get { return zCylSettings.ShowSize; }
    }

    /// <summary>
    /// The fixed pose, 90° about X, in which bounds are measured so they do not depend on the
    /// object's current Y rotation.
    /// </summary>
    Quaternion mZCylRotation = Quaternion.Euler(90, 0, 0);

    protected override void ApplySettings()
    {
        //cache the rotation to set it back in after processing
        Quaternion cachedRotation = gameObject.transform.localRotation;
        //Reset to have the base initiation to set it back on the default rotation accordingly for the object
        base.ApplySettings();
        gameObject.transform.localRotation = cachedRotation;

        // This gizmo offset matches the fixed 90° X pose.
        mGizmoRotationOffset.Set(90, 0, 0);

        zCylSettings = (ZCylinderSettingsParameter)Settings;
        cachedRotation = gameObject.transform.localRotation;

        Transform transform = gameObject.transform;
        // The world rotation is set to identity so the renderer's axis-aligned bounds, read in
        // FetchOriginalSize, follow the model's own axes. The cached rotation is restored after
        // scaling.
        transform.rotation = Quaternion.identity;

        //Get the original size of the model
        if (mOriginalSize.magnitude == 0)
        {
            FetchOriginalSize();
        }
        //Set the scale based off of the settings and the original size of the model
        Vector3 NewScale = new Vector3(((zCylSettings.Radius * 2) / mOriginalSize.x), (zCylSettings.Size/ mOriginalSize.y), ((zCylSettings.Radius * 2) / mOriginalSize.z));
        transform.localScale = NewScale;

        //Set all of the rotations
        transform.localRotation = cachedRotation;
        Vector3 rotation = transform.localRotation.eulerAngles;

        // Only the Y angle is taken from the settings; X and Z keep their cached values.
        // mDefaultRotation stores the same angles after each passes through GetRotation.
        transform.localRotation = Quaternion.Euler(new Vector3(rotation.x, zCylSettings.Rotation, rotation.z));
        mDefaultRotation = Quaternion.Euler(GetRotation(rotation.x), GetRotation(zCylSettings.Rotation), GetRotation(rotation.z));

        if (mLastImage != zCylSettings.ImageURL && zCylSettings.ImageURL != null && zCylSettings.ImageURL != string.Empty)
        {
            //If the object does not have a texture on it already, create a placeholder one
            if (GetComponent<Renderer>().material.mainTexture == null)
            {
                // A 4×4 placeholder ensures the material has a main texture before the downloaded
                // image is applied.
                GetComponent<Renderer>().material.mainTexture = new Texture2D(4, 4, TextureFormat.RGB24, false);
            }

            //Set the shader type and color(transparency or not)
            GetComponent<Renderer>().material.shader = Shader.Find("TDLP/LitAlpha");
            Color temp = GetComponent<Renderer>().material.color;
            // Alpha is 0.6 when Transparent is set and fully opaque otherwise.
            temp.a = zCylSettings.Transparent ? 0.6f : 1.0f;
            GetComponent<Renderer>().material.color = temp;

            //Retrieve and apply the image
            AssetLoader.Instance.ApplyImageToTexture(zCylSettings.ImageURL,this, RemapUVS);
            mLastImage = zCylSettings.ImageURL;
        } else if (string.IsNullOrEmpty(zCylSettings.ImageURL))
        {
            GetComponent<Renderer>().material.mainTexture = null;
            mLastImage = "";
        }
        SettingsManager.Instance.InitSingleObject(gameObject, Settings);
    }

    public override void RecomputeBounds()
    {
        // Saves the current world rotation and measures bounds in the fixed pose, then restores
        // the saved rotation.
        mGoodRotation = gameObject.transform.rotation;
        gameObject.transform.rotation = mZCylRotation;
        mObjectBounds = gameObject.ComputeBounds();
        gameObject.transform.rotation = mGoodRotation;
    }
    /// <summary>
    /// Diameter and Height are in the same units as the settings, while Position is in meters. A
    /// zero argument means "keep the current value". Example for the first branch: Diameter 6,
    /// Height 0, LeftOrRight true, Size 10 and original size (1, 2, 1) give scale (6, 5, 6) and
    /// Radius 3, with the position unchanged.
    /// </summary>
    public void AdjustScale(float Diameter, float Height, Vector3 Position, bool LeftOrRight)
    {
        ZCylinderSettingsParameter settings = (ZCylinderSettingsParameter)this.Settings;

        Vector3 NewScale;
        // Both factors stay at 1, so in either unit mode the scale is diameter or height divided
        // by the original size.
        int mConvFactX = 1;
        int mConvFactZ = 1;

        if(lockSides == false)
        {
            lockSides = true;
        }

        if(Height == 0 && Diameter != 0 && LeftOrRight == true)
        {
            Height = settings.Size;

            if (GlobalSettings.currentWorldUnits == EWorldUnit.Meter)
            {
                NewScale = new Vector3(Diameter / mOriginalSize.x, Height / mOriginalSize.y, Diameter / mOriginalSize.z);
            }
            else
            {
                NewScale = new Vector3((Diameter * mConvFactX) / mOriginalSize.x, (Height) / mOriginalSize.y, (Diameter * mConvFactZ) / mOriginalSize.z);
            }

            settings.Radius = Diameter / 2;
            settings.Size = Height;
        }
        else
        {
            if (Height == 0)
            {
                Height = settings.Size;
            }

            if (Diameter == 0)
            {
                Diameter = settings.Radius * 2;
            }
            if (GlobalSettings.currentWorldUnits == EWorldUnit.Meter)
            {
                NewScale = new Vector3(Diameter * mConvFactX / mOriginalSize.x, (Height) / mOriginalSize.y, Diameter * mConvFactZ / mOriginalSize.z);
            }
            else
            {
                NewScale = new Vector3(Diameter * mConvFactX / mOriginalSize.x, (Height) / mOriginalSize.y, Diameter * mConvFactZ / mOriginalSize.z);
            }

            settings.Radius = Diameter / 2;
            settings.Size = Height;

            // Each zero component is replaced by the current settings value converted to meters,
            // with Z negated to match the stored sign. An exact target of 0 on an axis therefore
            // cannot be set through this path.
            if (Position.x == 0)
            {
                Position.x = settings.X.FeetToMeters();
            }
            if (Position.y == 0)
            {
                Position.y = settings.Y.FeetToMeters();
            }
            if (Position.z == 0)
            {
                Position.z = settings.Z.FeetToMeters() * -1;
            }

            gameObject.transform.localPosition = Position;
        }
        gameObject.transform.localScale = NewScale;

        // In both branches the actual local position is written back in feet, with Z negated.
        Vector3 NewPosition = gameObject.transform.localPosition.ToFeet();
        settings.X = NewPosition.x;
        settings.Y = NewPosition.y;
        settings.Z = NewPosition.z * -1;

        mObjectSettings = settings;
        // Unlike RecomputeBounds, this measures bounds at the current rotation.
        mObjectBounds = gameObject.ComputeBounds();
    }

    public override void AdjustRotation(Vector3 rotationAngles)
    {
         // Only the Y component of rotationAngles is used. X and Z keep the transform's existing
         // angles.
         ZCylinderSettingsParameter settings = (ZCylinderSettingsParameter)this.Settings;
        settings.Rotation =rotationAngles.y;
        Vector3 oldRotation = gameObject.transform.localRotation.eulerAngles;
        mDefaultRotation = Quaternion.Euler(GetRotation(oldRotation.x), GetRotation(rotationAngles.y), GetRotation(oldRotation.z));
        gameObject.transform.localRotation = Quaternion.Euler(oldRotation.x, rotationAngles.y, oldRotation.z);
        mObjectSettings = settings;
    }

    #region overrides for calculating correct closestpoint when rotated funtion
    protected virtual bool IsClosestPoint(string aDimension, Vector3 aPoint)
    {
        Vector3[] points = new Vector3[2];
        Vector3 camPos = ViewManager.Instance.currentCamera.transform.position;
        Vector3 tempVec = new Vector3();
        Vector3 closest = new Vector3();

        // The inverse of the fixed pose. It is applied to points measured in that pose before the
        // saved rotation is applied to them.
        Quaternion reverseRot = Quaternion.Euler(mZCylRotation.eulerAngles * -1);
        mGoodRotation = gameObject.transform.rotation;
        gameObject.transform.rotation = mZCylRotation;

        // The candidate is the midpoint of the stored endpoints for the requested dimension. The
        // rivals are the midpoints of two opposite bottom edges of the bounds, either front and
        // back for diameter or left and right for size.
        if (aDimension == DIAMETER)
        {
            closest = (ComputeMiddleOfVectors(diameterPoints[0], diameterPoints[1])).RotateAround(transform.position, reverseRot);
            points[0] = (ComputeMiddleOfVectors(mObjectBounds.BottomFrontRight(), mObjectBounds.BottomFrontLeft())).RotateAround(transform.position, reverseRot);
            points[1] = (ComputeMiddleOfVectors(mObjectBounds.BottomBackRight(), mObjectBounds.BottomBackLeft())).RotateAround(transform.position, reverseRot);
        }
        else if (aDimension == SIZE)
        {
            closest = (ComputeMiddleOfVectors(sizePoints[0], sizePoints[1])).RotateAround(transform.position, reverseRot);
            points[0] = (ComputeMiddleOfVectors(mObjectBounds.BottomBackLeft(), mObjectBounds.BottomFrontLeft())).RotateAround(transform.position, reverseRot);
            points[1] = (ComputeMiddleOfVectors(mObjectBounds.BottomBackRight(), mObjectBounds.BottomFrontRight())).RotateAround(transform.position, reverseRot);
        }

        float closestDistance = Vector3.Distance(camPos, closest.RotateAround(transform.position, mGoodRotation));
        float tempDistance = closestDistance;

        foreach (Vector3 p in points)
        {
            tempVec = p.RotateAround(transform.position, mGoodRotation);
            tempDistance = Vector3.Distance(camPos, tempVec);
            // A rival sitting at the candidate's own position is ignored, so the candidate is
            // never beaten by itself.
            if (tempDistance < closestDistance && tempVec != closest)
            {
                closestDistance = tempDistance;
            }
        }

        // Restores the saved rotation before returning. The method returns true only when no rival
        // lies nearer the camera than the candidate.
        gameObject.transform.rotation = mGoodRotation;
        if (closestDistance == Vector3.Distance(camPos, closest.RotateAround(transform.position, mGoodRotation)))
            return true;

        return false;
    }
    #endregion

    //Flip a given transforms Y scale
    private void FlipText(Transform aTrans)
    {
        Vector3 newScale = aTrans.localScale;
        // Negating Y mirrors the transform. Calling this twice restores the original scale.
        newScale.y *= -1;
        aTrans.localScale = newScale;
    }

    private void RemapUVS()
    {
        // Called only after the image has been applied. Reading mesh gives this object's own mesh
        // instance, so the UV edit does not reach other objects that share the model.
        UpdateImageShader();

        Mesh tempMesh = GetComponent<MeshFilter>().mesh;
        Vector2[] tempUVs = tempMesh.uv;

        //Loop through the side and back vertices of the cylinder
        for(int i = 0; i < 10; i++)
        {
            //Remap sides
            tempUVs[i].x = (0.05f * (i+1));
            tempUVs[i + 20].x = (0.05f * (i + 1));

            //Remap back
            tempUVs[i+10].x = (0.05f * (i+2)) + 0.45f;
            tempUVs[i + 30].x = (0.05f * (i + 2)) + 0.45f;
        }

        //Different verts rely on an array instead of a loop
        tempUVs[42].x = 0.5f;
        tempUVs[43].x = 0.5f;

        tempUVs[44].x = 0f;
        tempUVs[45].x = 0.05f;

        tempUVs[46].x = 0.05f;
        tempUVs[47].x = 0f;

        //Apply new UVs to the model instance
        tempMesh.uv = tempUVs;
    }

    private void FetchOriginalSize()
    {
        //Set the size to 1,1,1
        transform.localScale = new Vector3(1, 1, 1);

        Vector3 sizeInMeters = gameObject.GetComponent<Renderer>().bounds.size;
        mOriginalSize = new Vector3(sizeInMeters.x, sizeInMeters.y, sizeInMeters.z).ToFeet();
    }
}
