/*
 * In Cardboard mode, checks every frame whether keyboard walking input is active and shows the HUD
 * container only when it is not. Showing reparents the HUD under worldParent and resets the
 * humanoid to its default pose. Hiding puts back the parent, local position and rotation that the
 * base class recorded in Awake.
 */
using UnityEngine;

public class CardboadHudPositionManager : HudPositionManager
{
    //A Cardboard only script for controllerless mode options
    
    void Update()
    {
        if (IXTELIXSingleton<GlobalInputController>.Instance.IsCardboardMode)
        {
            SetActiveWalking(!IXTELIX_OvrInputUtility.hasKeyboardInputWalking);
        }
    }
    
    public void SetActiveWalking(bool _isActive)
    {
        // The activeSelf checks make each branch run once per change, so the pose reset is not
        // repeated every frame.
        if(_isActive && !container.activeSelf)
        {
            if (worldParent != null)
            {
                transform.parent = worldParent;
            }
            container.SetActive(true);
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();
        }
        
        else if(!_isActive && container.activeSelf)
        {
            transform.parent = StartParent;
            transform.localPosition = StartPos;
            transform.localEulerAngles = StartRotation;
            container.SetActive(false);
            
        }
    }
}
