/*
 * Builds a cube-shaped room from six wall objects that are sized and placed around this object's
 * local origin, and places a text panel inside it. The class runs in edit mode, so ticking
 * updateSize in the Inspector triggers one ResizeWall call on the next Update and then clears the
 * flag. This makes resizing happen once per request, both in the editor and in play mode.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class VRLoadingBox : MonoBehaviour
{
    public List<GameObject> walls;

    public float scale;
    public float ceilingHeightFactor = 4;
    public bool updateSize;

    public GameObject textContainer;

    public OculusCenteredCheck centerCheck;

    [HideInInspector]
    public bool destroyBox;

    private void Start()
    {

    }

    private void Update()
    {

        if (updateSize)
        {
            ResizeWall();
            updateSize = false;
        }

    }

    /// <summary>
    /// Expects at least six walls, ordered +z, -z, -x, +x, ceiling, floor; a shorter list throws.
    /// Example: scale 20 gives a half-size of 10, so the box sits at local y 0, the side walls at
    /// plus or minus 10, the floor at -10, and the ceiling at 10/4 = 2.5 with the default factor.
    /// </summary>
    public void ResizeWall()
    {
        float correctedScale = scale / 2;
        this.transform.localPosition = new Vector3(0, correctedScale - 10, 0);

        walls[0].transform.localScale = new Vector3(scale, scale, scale);
        walls[1].transform.localScale = new Vector3(scale, scale, scale);
        walls[2].transform.localScale = new Vector3(scale, scale, scale);
        walls[3].transform.localScale = new Vector3(scale, scale, scale);
        walls[4].transform.localScale = new Vector3(scale, scale, scale);
        walls[5].transform.localScale = new Vector3(scale, scale, scale);

        walls[0].transform.localPosition = new Vector3(0, 0, correctedScale);
        walls[1].transform.localPosition = new Vector3(0, 0, -correctedScale);
        walls[2].transform.localPosition = new Vector3(-correctedScale, 0, 0);
        walls[3].transform.localPosition = new Vector3(correctedScale, 0, 0);
        walls[4].transform.localPosition = new Vector3(0, correctedScale / ceilingHeightFactor, 0);
        walls[5].transform.localPosition = new Vector3(0, -correctedScale, 0);

        // The text height depends only on ceilingHeightFactor, not on scale: a factor of 4 puts it
        // at y -0.25, moved 0.1 toward -z.
        textContainer.transform.localPosition = new Vector3(0, -(1f/ ceilingHeightFactor), -0.1f);
    }

}
