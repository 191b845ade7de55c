/*
 * Finds a box whose image URL marks it as a target and replaces it with a VRLoadTarget prefab from
 * Resources at the same spot. It then draws two guide lines from that target to activeLoad: one
 * vertical up to the load's height, and one horizontal across to the load. Init runs both steps in
 * order. While either end is missing, DrawLinesToLoad retries target creation instead of drawing,
 * so the lines only appear on a later call.
 */
using UnityEngine;

public class LoadDistanceManager : MonoBehaviour
{
    public GameObject loadTarget;
    public GameObject activeLoad;

    public GameObject loadLineHeight;
    public GameObject loadLineDistanceFromMid;

    GameObject load;

    public void Init()
    {
        CreateLoadTarget();
        DrawLinesToLoad();
    }

    public void CreateLoadTarget()
    {
        // Only the first box whose non-empty ImageURL contains "target" is used; once loadTarget
        // exists the loop creates no other, and the original box is hidden, not destroyed.
        BoxObjectLogic[] boxObjectLogicList = FindObjectsOfType<BoxObjectLogic>();

        for (int i = 0; i < boxObjectLogicList.Length; ++i)
        {
            BoxSettingsParameter boxSettings = (BoxSettingsParameter)boxObjectLogicList[i].Settings;
            
            if(loadTarget == null && boxSettings != null && 
                 !string.IsNullOrEmpty(boxSettings.ImageURL) && boxSettings.ImageURL.Contains("target"))
            {
                loadTarget = Instantiate(Resources.Load("VRLoadTarget") as GameObject);
                loadTarget.transform.position = boxObjectLogicList[i].gameObject.transform.position;
                boxObjectLogicList[i].gameObject.SetActive(false);
                return;
            }
        }
    }

    public void DrawLinesToLoad()
    {
        if (loadTarget != null && activeLoad != null)
        {
            loadLineHeight.SetActive(true);
            loadLineDistanceFromMid.SetActive(true);

            LineRenderer loadHeightRenderer = loadLineHeight.GetComponent<LineRenderer>();
            LineRenderer loadDistFromMidRenderer = loadLineDistanceFromMid.GetComponent<LineRenderer>();

            Vector3 targetPos = loadTarget.transform.position;
            Vector3 loadTagPos = activeLoad.transform.position;
            // The corner point takes the target's x and z and the load's y. For example, a target
            // at (2,0,3) and a load at (5,4,1) give a corner at (2,4,3), producing a vertical line
            // and then a horizontal one.
            Vector3 targetHeightToLoadHeight = new Vector3(targetPos.x, loadTagPos.y, targetPos.z);

            loadHeightRenderer.SetPositions(new Vector3[] { targetPos, targetHeightToLoadHeight });
            loadDistFromMidRenderer.SetPositions(new Vector3[] { targetHeightToLoadHeight, loadTagPos });
        }
        else
        {
            CreateLoadTarget();
        }
    }

    /// <summary>
    /// loadTarget may still be null before a target box is found, but both line objects must be
    /// assigned.
    /// </summary>
    public void SetActive(bool bActive)
    {
        if (loadTarget != null)
        {
            loadTarget.SetActive(bActive);
        }

        loadLineHeight.SetActive(bActive);
        loadLineDistanceFromMid.SetActive(bActive);
    }
}
