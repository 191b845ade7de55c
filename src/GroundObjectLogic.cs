/*
 * Positions, scales, tints and textures a ground box from its GroundSettingsParameter. Each object
 * gets its own origin transform: ApplySettings places and rotates that origin from the Origin
 * fields, hangs it under the named parent, and puts the object at X, Y, Z inside it, with Z
 * negated and values converted with ToMeters. AdjustScale and AdjustRotation write editor changes
 * back into the settings, and ResetOrigin folds the object's offset into the Origin fields. The
 * object registers with Jobsite under its ID-based name.
 */
using UnityEngine;

public class GroundObjectLogic : BoxObjectLogic
{
    /// <summary>
    /// Per-object pivot made on the first ApplySettings; the object is its child, so the Origin
    /// fields move and rotate it while X, Y, Z are offsets within it.
    /// </summary>
    private Transform origin;

    protected override void ApplySettings()
    {
        // The name is the Jobsite registry key, so it is set before RegisterObject below; objects
        // with the same ID share a key and only the first one registered is stored.
        this.name = mObjectSettings.ID.ToString();

        GroundSettingsParameter settings = (GroundSettingsParameter)this.Settings;

        Shader diffuse = SettingsManager.Instance.diffuse;
        Shader transDiffuse = SettingsManager.Instance.transDiffuse;

        // Created once and reused; it must exist before SetToParent, which reparents it.
        if (origin == null)
            origin = new GameObject().transform;

        // Z is negated here and for the item position, the same flip that AdjustScale and
        // ResetOrigin undo when they write values back.
        Vector3 originPosition = new Vector3(settings.OriginX, settings.OriginY, settings.OriginZ * -1);
        origin.position = originPosition.ToMeters();

        SetToParent();

        Transform myTransform = this.transform;
        Vector3 itemPosition = new Vector3();
        itemPosition.x = mObjectSettings.X;
        itemPosition.y = mObjectSettings.Y;
        itemPosition.z = -mObjectSettings.Z;
        itemPosition = itemPosition.ToMeters();

        Renderer myRenderer = this.GetComponent<Renderer>();

        if (myRenderer != null)
        {
            myRenderer.material.shader = mObjectSettings.Transparent ? transDiffuse : diffuse;
            Color myColor = myRenderer.material.color;
            myColor.a = 0.6f;
            myRenderer.material.color = myColor;
        }

        SetColor();

        myTransform.parent = origin;
        myTransform.localPosition = itemPosition;

        Jobsite.Instance.RegisterObject(this);

        mDefaultRotation = Quaternion.Euler(GetRotation(settings.RotationX), GetRotation(settings.Rotation), GetRotation(settings.Angle));

        // The original size is read once, while still zero, because the scale below divides by it;
        // e.g. Length 10 over an original x of 2 gives a local x scale of 5.
        if (mOriginalSize.magnitude == 0)
        {
            FetchOriginalSize();
        }

        Vector3 myNewScale = new Vector3(settings.Length / mOriginalSize.x, settings.Depth / mOriginalSize.y, settings.Width / mOriginalSize.z);

        myTransform.localScale = myNewScale;

        // The rotation goes on the origin, not the object, so the object turns about the origin
        // point together with its X, Y, Z offset.
        origin.localRotation = Quaternion.Euler(new Vector3(settings.RotationX, settings.Rotation, settings.Angle));
        ApplyBoxOffsets(settings);

        // ---------------------------------------------------------
        //  Loading a new image
        // ---------------------------------------------------------
        if (mLastImage != settings.ImageURL && !string.IsNullOrEmpty(settings.ImageURL))
        {
            // A non-empty URL differing from the last one starts a load: it is flagged unfinished
            // and a 4x4 placeholder texture is used if none exists until the loader calls back.
            mFinishedLoading = false;
            if (GetComponent<Renderer>().material.mainTexture == null)
            {
                GetComponent<Renderer>().material.mainTexture = new Texture2D(4, 4, TextureFormat.RGB24, false);
            }

            Color myColor = GetComponent<Renderer>().material.color;
            myColor.a = (settings.Transparent ? 0.6f : 1f);
            GetComponent<Renderer>().material.color = myColor;

            // Callback choice: HandleSideOnly for side-only images, RemapUVS while UVs are not yet
            // mapped, otherwise FinishedLoading, which updates the shader and marks loading done.
            if (settings.ImageOnSides)
            {
                AssetLoader.Instance.ApplyImageToTexture(settings.ImageURL, this, HandleSideOnly);
            }
            else
            {
                if (!mMappedUVS)
                {
                    AssetLoader.Instance.ApplyImageToTexture(settings.ImageURL, this, RemapUVS);
                }
                else
                {
                    AssetLoader.Instance.ApplyImageToTexture(settings.ImageURL, this, FinishedLoading);
                }
            }

            // Recording the URL makes a later ApplySettings with the same URL take the last
            // branch, refreshing only alpha and shader instead of reloading.
            mLastImage = settings.ImageURL;
            mHasImageAttached = true;
        }
        // ---------------------------------------------------------
        //  Removing image
        // ---------------------------------------------------------
        else if (string.IsNullOrEmpty(settings.ImageURL))
        {
            GetComponent<Renderer>().material.mainTexture = null;
        }
        // ---------------------------------------------------------
        //  Rotating the existing image
        // ---------------------------------------------------------
        else
        {
            Color myColor = GetComponent<Renderer>().material.color;
            myColor.a = (settings.Transparent ? 0.6f : 1f);
            GetComponent<Renderer>().material.color = myColor;
            UpdateImageShader();
        }

        // Glass comes last so its shader and white 0.4-alpha color replace whatever the
        // transparency and image steps set.
        if (settings.IsGlass)
        {
            Color newColour = new Color(1, 1, 1, 0.4f);
            GetComponent<Renderer>().material.shader = Shader.Find("TDLP/LitAlpha");
            GetComponent<Renderer>().material.color = newColour;
        }
    }

    protected override void SetToParent()
    {
        GameObject myHitBox = null;

        // With no Parent, or a name that is not found, the origin keeps its current parent.
        if (!string.IsNullOrEmpty(mObjectSettings.Parent))
        {
            myHitBox = Jobsite.Instance.FindGameObjectInJobSite(mObjectSettings.Parent);

            if (myHitBox != null)
            {
                origin.parent = myHitBox.transform;
            }
        }
    }

    private void FinishedLoading()
    {
        UpdateImageShader();
        mFinishedLoading = true;
    }

    public override void AdjustScale(Vector3 Size, Vector3 Position)
    {
        GroundSettingsParameter settings = (GroundSettingsParameter)this.Settings;

        if (lockSides == false)
        {
            lockSides = true;
        }

        // A zero size component means unchanged and is taken from the stored Length, Depth or
        // Width.
        if (Size.x == 0)
        {
            Size.x = settings.Length;
        }
        if (Size.y == 0)
        {
            Size.y = settings.Depth;
        }
        if (Size.z == 0)
        {
            Size.z = settings.Width;
        }

        Vector3 newScale;

        if (GlobalSettings.currentWorldUnits == EWorldUnit.Meter)
            newScale = new Vector3((Size.x) / mOriginalSize.x, Size.y / mOriginalSize.y, (Size.z) / mOriginalSize.z);
        else
            newScale = new Vector3((Size.x) / mOriginalSize.x, Size.y / mOriginalSize.y, (Size.z) / mOriginalSize.z);

        // Multiplying back by the original size stores the requested size itself, e.g. Size.x 6
        // with original x 2 gives scale 3 and Length 6.
        settings.Length = newScale.x * mOriginalSize.x;
        settings.Depth = newScale.y * mOriginalSize.y;
        settings.Width = newScale.z * mOriginalSize.z;

        // Zero position components are likewise filled from the stored feet values, offset plus
        // origin, converted to meters with z negated.
        if (Position.x == 0)
        {
            Position.x = UnitConversion.FeetToMeters(settings.X + settings.OriginX);
        }
        if (Position.y == 0)
        {
            Position.y = UnitConversion.FeetToMeters(settings.Y + settings.OriginY);
        }
        if (Position.z == 0)
        {
            Position.z = UnitConversion.FeetToMeters(settings.Z + settings.OriginZ) * -1f;
        }

        // Only when every component is still zero, nothing given and stored values zero, is the
        // current local position kept.
        if (Position != Vector3.zero)
        {
            // Negated stored angles, used by the RotateAround extension about the parent position
            // before the result is made relative to that parent.
            Quaternion myRotation = Quaternion.Euler(new Vector3(-settings.RotationX, -settings.Rotation, -settings.Angle));

            Position = Position.RotateAround(transform.parent.position, myRotation);
            Vector3 relativePosition = Position - transform.parent.position;

            transform.localPosition = relativePosition;
        }

        // Settings are refreshed from the resulting local position in feet, undoing the z flip, so
        // they match the transform.
        Vector3 myLocalPosition = transform.localPosition.ToFeet();

        settings.X = myLocalPosition.x;
        settings.Y = myLocalPosition.y;
        settings.Z = myLocalPosition.z * -1f;

        transform.localScale = newScale;

        mObjectSettings = settings;

        // Bounds are recomputed only after the new scale is applied.
        mObjectBounds = gameObject.ComputeBounds();

        Size.x = Mathf.Abs(Size.x);
        Size.y = Mathf.Abs(Size.y);
        Size.z = Mathf.Abs(Size.z);
    }

    /// <summary>
    /// Stores the angles in the settings and rotates the object's own transform, whereas
    /// ApplySettings applies these angles to the origin.
    /// </summary>
    public override void AdjustRotation(Vector3 rotationAngles)
    {
        BoxSettingsParameter settings = (BoxSettingsParameter)this.Settings;

        settings.RotationX = rotationAngles.x;
        settings.Rotation = rotationAngles.y;
        settings.Angle = rotationAngles.z;

        mDefaultRotation = Quaternion.Euler(GetRotation(rotationAngles.x), GetRotation(rotationAngles.y), GetRotation(rotationAngles.z));
        transform.localRotation = Quaternion.Euler(rotationAngles.x, rotationAngles.y, rotationAngles.z);

        mObjectSettings = settings;
    }

    public void ResetOrigin(int duplicateID = -1)
    {
        // The as-cast yields the same settings object, so the edits below change mObjectSettings
        // in place; a non-ground settings type gives null and fails on first use.
        GroundSettingsParameter settings = mObjectSettings as GroundSettingsParameter;

        // X, Y, Z lie in the origin's frame, turned by the rotation settings (z flipped as in ApplySettings).
        Vector3 offset = Quaternion.Euler(settings.RotationX, settings.Rotation, settings.Angle) * new Vector3(mObjectSettings.X, mObjectSettings.Y, -mObjectSettings.Z);
        // With no rotation, X 2, Y 0, Z 3 gives offset (2, 0, -3), so OriginX grows by 2 and
        // OriginZ by 3, and the object then sits at the origin.
        settings.OriginX += offset.x;
        settings.OriginY += offset.y;
        settings.OriginZ -= offset.z;
        settings.X = 0;
        settings.Y = 0;
        settings.Z = 0;

        // Only without a duplicateID are the changed settings assigned back through the Settings
        // property; with one, only the in-place edits remain.
        if (duplicateID == -1)
        {
            Settings = settings;
        }
    }
}
