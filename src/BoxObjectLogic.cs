using System;
using UnityEngine;

/// <summary>
/// Behavioural logic for box objects: size from Length/Depth/Width, rotation, edge offsets, image and glass.
/// </summary>
public class BoxObjectLogic : WidthHeightLengthObjectLogic
{
    protected Vector3 mOriginalSize; //The size of the unscaled mesh, in feet
    protected string mLastImage; //The last image applied; a different one is reapplied
    protected bool mFinishedLoading;
    protected bool mMappedUVS;

    private Vector3[] mOriginalVertices;

    protected override void ApplySettings()
    {
        base.ApplySettings();
        BoxSettingsParameter lSettings = (BoxSettingsParameter)mObjectSettings;
        Renderer lRenderer = GetComponent<Renderer>();

        if (mOriginalSize.magnitude == 0)
        {
            FetchOriginalSize();
        }
        transform.localScale = new Vector3(lSettings.Length / mOriginalSize.x, lSettings.Depth / mOriginalSize.y, lSettings.Width / mOriginalSize.z);
        transform.localRotation = Quaternion.Euler(lSettings.RotationX, lSettings.Rotation, lSettings.Angle);
        mDefaultRotation = Quaternion.Euler(GetRotation(lSettings.RotationX), GetRotation(lSettings.Rotation), GetRotation(lSettings.Angle));
        ApplyBoxOffsets(lSettings);

        if (mLastImage != lSettings.ImageURL && !string.IsNullOrEmpty(lSettings.ImageURL))
        {
            mFinishedLoading = false;
            if (lRenderer.material.mainTexture == null)
            {
                lRenderer.material.mainTexture = new Texture2D(4, 4, TextureFormat.RGB24, false);
            }
            AssetLoader.Instance.ApplyImageToTexture(lSettings.ImageURL, this, lSettings.ImageOnSides ? (Action)HandleSideOnly : RemapUVS);
            mLastImage = lSettings.ImageURL;
            mHasImageAttached = true;
        }
        else if (string.IsNullOrEmpty(lSettings.ImageURL))
        {
            lRenderer.material.mainTexture = null;
            mLastImage = "";
        }

        if (lSettings.IsGlass)
        {
            lRenderer.material.shader = Shader.Find("TDLP/LitAlpha");
            lRenderer.material.color = new Color(1, 1, 1, 0.4f);
        }
        SettingsManager.Instance.InitSingleObject(gameObject, Settings);
    }

    /// <summary>
    /// Measures the mesh at scale one and no rotation.
    /// </summary>
    protected void FetchOriginalSize()
    {
        transform.rotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        mOriginalSize = GetComponent<Renderer>().bounds.size.ToFeet();
    }

    /// <summary>
    /// Moves the mesh vertices of the top face and of each edge by that offset (feet, page axes).
    /// The sides of an offset are given as x (-1 left, 1 right), y (-1 bottom, 1 top), z (-1 front, 1 back), 0 for any.
    /// </summary>
    protected void ApplyBoxOffsets(BoxSettingsParameter aSettings)
    {
        SerializableQuaternion[] lOffsets = { aSettings.TopOffset, aSettings.FrontTopOffset, aSettings.FrontBottomOffset, aSettings.FrontRightOffset,
            aSettings.FrontLeftOffset, aSettings.BackTopOffset, aSettings.BackBottomOffset, aSettings.BackRightOffset, aSettings.BackLeftOffset,
            aSettings.TopRightOffset, aSettings.TopLeftOffset, aSettings.BottomRightOffset, aSettings.BottomLeftOffset };
        int[,] lSides = { { 0, 1, 0 }, { 0, 1, -1 }, { 0, -1, -1 }, { 1, 0, -1 }, { -1, 0, -1 }, { 0, 1, 1 }, { 0, -1, 1 }, { 1, 0, 1 }, { -1, 0, 1 },
            { 1, 1, 0 }, { -1, 1, 0 }, { 1, -1, 0 }, { -1, -1, 0 } };

        Mesh lMesh = GetComponent<MeshFilter>().mesh;
        if (mOriginalVertices == null)
        {
            mOriginalVertices = lMesh.vertices;
        }
        Vector3[] lVertices = (Vector3[])mOriginalVertices.Clone();

        for (int i = 0; i < lOffsets.Length; i++)
        {
            Vector3 lOffset = new Vector3(lOffsets[i].X, lOffsets[i].Y, -lOffsets[i].Z);
            if (lOffset == Vector3.zero)
            {
                continue;
            }
            lOffset = lOffset.ToMeters().DivideValuesBy(transform.localScale);
            for (int v = 0; v < lVertices.Length; v++)
            {
                Vector3 lVertex = mOriginalVertices[v];
                if (IsOnSide(lVertex.x, lSides[i, 0]) && IsOnSide(lVertex.y, lSides[i, 1]) && IsOnSide(lVertex.z, lSides[i, 2]))
                {
                    lVertices[v] += lOffset;
                }
            }
        }
        lMesh.vertices = lVertices;
        lMesh.RecalculateBounds();
    }

    /// <summary>
    /// Maps the image once, upright, on every face.
    /// </summary>
    protected void RemapUVS()
    {
        MapFaces(false);
        mMappedUVS = true;
    }

    /// <summary>
    /// Maps the image on the four sides only; top and bottom take a single texel.
    /// </summary>
    protected void HandleSideOnly()
    {
        MapFaces(true);
        mMappedUVS = false;
    }

    private void MapFaces(bool aSidesOnly)
    {
        UpdateImageShader();
        Mesh lMesh = GetComponent<MeshFilter>().mesh;
        Vector3[] lVertices = lMesh.vertices;
        Vector3[] lNormals = lMesh.normals;
        Vector2[] lUVs = new Vector2[lVertices.Length];

        for (int i = 0; i < lVertices.Length; i++)
        {
            Vector3 p = lVertices[i] + new Vector3(0.5f, 0.5f, 0.5f);
            Vector3 n = lNormals[i];
            if (Mathf.Abs(n.y) > 0.5f)
            {
                lUVs[i] = aSidesOnly ? Vector2.zero : new Vector2(p.x, n.y > 0 ? p.z : 1 - p.z);
            }
            else if (Mathf.Abs(n.x) > 0.5f)
            {
                lUVs[i] = new Vector2(n.x > 0 ? p.z : 1 - p.z, p.y);
            }
            else
            {
                lUVs[i] = new Vector2(n.z < 0 ? p.x : 1 - p.x, p.y);
            }
        }
        lMesh.uv = lUVs;
        mFinishedLoading = true;
    }

    private bool IsOnSide(float aCoordinate, int aSide)
    {
        return aSide == 0 || aCoordinate * aSide > 0;
    }
}
