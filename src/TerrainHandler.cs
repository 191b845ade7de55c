using UnityEngine;

/// <summary>
/// Holder for the terrain settings and assets
/// </summary>
public class TerrainHandler : MonoBehaviour, ISettingHolder {

    private enum TerrainTypes {
	    WHITE_GROUND,
	    CONCRETE,
        ASPHALT,
	    SAND,
	    DIRT,
	    GRASS,
	    WATER,
        STONE
    }

    public Material mEmptyMaterial;
	public Texture2D[] mPossibleTerrains;
    public Color[] mGridColorPerTerrain;
    public int mCurrentTerrainIndex;
    public GameObject mTerrain;
	public Camera cam;
	private Renderer mOccluderRender;

    public void SelectTexture(int aSelected)
    {
        mCurrentTerrainIndex = aSelected;
        ChangeTerrain();
    }

    private void ChangeTerrain()
    {
        mTerrain.GetComponent<Renderer>().material.mainTexture = mPossibleTerrains[mCurrentTerrainIndex];
    }

    #region ISettingHolder implementation

	/// <summary>
	/// delegate from settings manager to change attributes
	/// </summary>
	public void ChangeSettings (Settings aAppSettings)
	{
        SelectTexture(aAppSettings.Ground);
    }
	/// <summary>
	/// delegate from settings manager to get all attributes
	/// </summary>
	public void FetchSettings (ref Settings aAppSettings)
	{
        aAppSettings.Ground = mCurrentTerrainIndex;
    }
    #endregion
}
