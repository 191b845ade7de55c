/*
 * Moves a HUD between a world parent and its starting parent. Awake records the starting local
 * pose and parent. Showing reparents the HUD under worldParent and activates container, and hiding
 * restores the recorded pose.
 */
using UnityEngine;

public class HudPositionManager : MonoBehaviour
{
    public Vector3 StartPos { get; set; }
    public Vector3 StartRotation { get; set; }
    public Transform StartParent { get; set; }
    public Transform worldParent;
    public GameObject container;

    bool skipPosInit;

    public void Awake()
    {
        // skipPosInit is set only by FemaleSetup, so the start position it gives survives if Awake
        // runs after it.
        if(!skipPosInit)
        {
            StartPos = this.transform.localPosition;
        }
        
        StartRotation = this.transform.localEulerAngles;
        StartParent = this.transform.parent;

        
    }

    public void SetActive(bool _isActive)
    {
        if (_isActive)
        {
            if(worldParent != null)
            {
                // Assigning parent keeps the world pose, so the HUD stays where it is under
                // worldParent.
                transform.parent = worldParent;
            }
            container.SetActive(true);
        }
        else
        {
            transform.parent = StartParent;
            transform.localPosition = StartPos;
            transform.localEulerAngles = StartRotation;
            container.SetActive(false);
        }
    }

    public void FemaleSetup(Vector3 _localPos)
    {
        StartPos = _localPos;
        transform.localPosition = StartPos;
        skipPosInit = true;
    }
}
