using UnityEngine;

/// <summary>
/// Behavioural logic for cylinder shaped objects
/// </summary>
public class CylinderObjectLogic : BasicObjectLogic
{
    #region Fields

    private const string DIAMETER = "diameter";
    private const string SIZE = "size";
    private enum ObjectSide { Front = 0, Back, Right, Left }
    private ObjectSide diameterSide;
    private ObjectSide sizeSide;

    private bool lockSides;

    Vector3 mOriginalSize; //The original size before any scaling is applied

    string mLastImage; //The last image that has been applied to this object. If image is different it is reapplied

	CylinderSettingsParameter cylinderSettings;
    #endregion
    #region Properties

    public bool LockSides
    {
        get { return lockSides; }
        set { lockSides = value; }
    }

    #endregion
    #region Methods

    /**
     * ApplySettings
     * Sets transformation and image based on settings
     * 
     */ 
    protected override void ApplySettings()
    {
        base.ApplySettings();

		cylinderSettings = (CylinderSettingsParameter)Settings;

		if (mOriginalSize.magnitude == 0)
			FetchOriginalSize();

		Transform lTransform = transform;
		/*
		 * Reseting the object's rotation in order to see it in its non-switched orientation.
		 */
		lTransform.rotation = Quaternion.identity;
        /**
         * Now that the object is back to its normal orientation, we can use its
         * local scale to adjust the dimensions.
         * 
         * Scale values are derived from percentages
         */
		Vector3 lScale = new Vector3((cylinderSettings.Radius * 2) / mOriginalSize.x,
													cylinderSettings.Size / mOriginalSize.y,
													(cylinderSettings.Radius * 2) / mOriginalSize.z);
        /**
         * Applying the actual scale onto the object
         */
		lTransform.localScale = lScale;

		/**
		 * Last step is applying the rotation to match what we expect and what has been
		 * done in the interface.
		 */
		lTransform.localRotation = Quaternion.Euler(new Vector3(cylinderSettings.RotationX,
																	 cylinderSettings.Rotation, 
																	 cylinderSettings.Angle));
        mDefaultRotation = Quaternion.Euler(GetRotation(cylinderSettings.RotationX), 
                                           GetRotation(cylinderSettings.Rotation), 
                                           GetRotation(cylinderSettings.Angle));
		/**
		 * Checks if the image name is different. If so, we apply the new image throug our Asset loader (
		 * which applies an "image" on a prefab from a file located somewhere on the computer)
		 */
		if(mLastImage != cylinderSettings.ImageURL && !string.IsNullOrEmpty(cylinderSettings.ImageURL))
		{
			//We add a 4x4 texture to remap its UVS later
			if(GetComponent<Renderer>().material.mainTexture == null)
				GetComponent<Renderer>().material.mainTexture = new Texture2D(4, 4, TextureFormat.RGB24, false);
			
			//We need to put the proper color (especially transparent ones). If we don't do this line image can't be transparent
			Color lNewCol = GetComponent<Renderer>().material.color;
			lNewCol.a = cylinderSettings.Transparent ? 0.6f : 1.0f;
			GetComponent<Renderer>().material.color = lNewCol;

			AssetLoader.Instance.ApplyImageToTexture(cylinderSettings.ImageURL, this, RemapUVS);

            /**
             * We store the current image url for later use
             */
		    mLastImage = cylinderSettings.ImageURL;
            mHasImageAttached = true;
        }


        else if (string.IsNullOrEmpty(cylinderSettings.ImageURL))
		{
			GetComponent<Renderer>().material.mainTexture = null;
			mLastImage = "";
		}
        
        SettingsManager.Instance.InitSingleObject(gameObject, Settings);
	}

    /*
     * AdjustScale
     * Adjusts the scale of object zbased on set values
     */
    public void AdjustScale(float Diameter, float Height, Vector3 Position, bool Top)
    {
        CylinderSettingsParameter lSettings = (CylinderSettingsParameter)Settings;
        if (!lockSides) lockSides = true;
        Vector3 scale;
        
        if (Height == 0 && Diameter != 0 && Top)
        {
            Height = lSettings.Size;
            if (GlobalSettings.currentWorldUnits == EWorldUnit.Meter)
            {
                 scale = new Vector3(Diameter / mOriginalSize.x,
                                        Height / mOriginalSize.y,
                                        Diameter / mOriginalSize.z);
            }
            else
            {
                scale = new Vector3(Diameter / mOriginalSize.x,
                                    Height / mOriginalSize.y,
                                    Diameter / mOriginalSize.z);
            }
            lSettings.Radius = scale.x * mOriginalSize.x / 2f;
            lSettings.Size = scale.y * mOriginalSize.y;
        }
        else
        {
            if (Diameter == 0)
                Diameter = lSettings.Radius * 2;
            if (Height == 0)
                Height = lSettings.Size;

            if (GlobalSettings.currentWorldUnits == EWorldUnit.Meter)
            {
                scale = new Vector3(Diameter / mOriginalSize.x,
                                Height / mOriginalSize.y,
                                Diameter / mOriginalSize.z);
            }
            else
            {
                scale = new Vector3(Diameter / mOriginalSize.x,
                                    Height / mOriginalSize.y,
                                    Diameter / mOriginalSize.z);
            }
            lSettings.Radius = scale.x * mOriginalSize.x / 2f;
            lSettings.Size = scale.y * mOriginalSize.y;

            if (Position.x == 0)
                Position.x = UnitConversion.FeetToMeters(lSettings.X);
            if (Position.y == 0)
                Position.y = UnitConversion.FeetToMeters(lSettings.Y);
            if (Position.z == 0)
                Position.z = UnitConversion.FeetToMeters(lSettings.Z) * -1f;


            transform.localPosition = Position;
        }

        transform.localScale = scale;
        Vector3 lPosInMeters = transform.localPosition.ToFeet();
        lSettings.X = lPosInMeters.x;
        lSettings.Y = lPosInMeters.y;
        lSettings.Z = lPosInMeters.z * -1f;

        mObjectSettings = lSettings;
        mObjectBounds = ExtensionMethods.ComputeBounds(gameObject);
    }

	/*/! \brief Remaps uvs on a mesh in order to hve a correct image on all sides.*/
    private void RemapUVS()
    {
        UpdateImageShader();
		Mesh lMesh = GetComponent<MeshFilter>().mesh;
		Vector2[] lUVs = lMesh.uv;

        for (int i = 0; i < 10;++i)
		{
			lUVs[i].x = 0.05f * (i+1);
			lUVs[i+20].x = 0.05f * (i+1);
			lUVs[i+10].x = 0.05f * (i+2) + 0.45f;
			lUVs[i+30].x = 0.05f * (i+2) + 0.45f;
		}
		lUVs[42].x = 0.5f; lUVs[43].x = 0.5f; lUVs[44].x = 0.0f;
		lUVs[45].x = 0.05f; lUVs[46].x = 0.05f; lUVs[47].x = 0.0f;
		lMesh.uv = lUVs;
    }

	private void FetchOriginalSize()
	{
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		Vector3 lSize = GetComponent<Renderer>().bounds.size;
		mOriginalSize = new Vector3(lSize.x, lSize.y, lSize.z).ToFeet();
	}

    #endregion
}
