/*
 * Watches the Humanoid Control pose mixer on this object's HandTarget and maps the pose it detects
 * to a HandState value, recomputed only when the detected pose changes. The two public Set methods
 * toggle a per-hand joystick flag in IXTELIX_OvrInputUtility. They then replace the list of poses
 * the mixer chooses from, limiting a hand on the joystick to the closed and open poses.
 */
using System.Collections.Generic;
using UnityEngine;
using Passer.Humanoid;
public class IXTELIXHumanoidGestures : MonoBehaviour
{
    public enum HandState
    {
        NONE,
        HAND_CLOSED,
        POINTING,
        HANDGUN,
        THUMBSUP,
        HAND_OPEN,
    };

    public HandState currentHandState;

    [Header("Mixed Poses")]
    public MixedPose mixedHandClosed;
    public MixedPose mixedGunPose;
    public MixedPose mixedHandOpen;
    public MixedPose mixedPointerPose;
    public MixedPose mixedThumbsUpPose;
    Passer.Humanoid.Pose currentPose;
    Passer.Humanoid.Pose previousPose;
    Passer.Humanoid.HandTarget handTarget;

    void Awake()
    {
        handTarget = GetComponent<Passer.Humanoid.HandTarget>();
    }

    // Update is called once per frame
    void Update()
    {
        // Comparing against the last seen pose makes OnGestureChange and the log run once per
        // change rather than every frame; previousPose keeps the pose that came before.
        if(handTarget.poseMixer.detectedPose != currentPose)
        {
            previousPose = currentPose;
            currentPose = handTarget.poseMixer.detectedPose;
            OnGestureChange();
            print("Current Pose = " + currentHandState);
        }

       
    }

    /// <summary>
    /// Branches are tested in a fixed order, so if two mixed poses share a pose the earlier branch
    /// wins. Any unmatched pose, including no pose, falls back to HAND_OPEN, so this method never
    /// assigns NONE.
    /// </summary>
    void OnGestureChange()
    {
        if(currentPose == mixedHandClosed.pose)
        {
            currentHandState = HandState.HAND_CLOSED;
        }
        else if(currentPose == mixedGunPose.pose)
        {
            currentHandState = HandState.HANDGUN;
        }
        else if(currentPose == mixedHandOpen.pose)
        {
            currentHandState = HandState.HAND_OPEN;
        }
        else if(currentPose == mixedPointerPose.pose)
        {
            currentHandState = HandState.POINTING;
        }
        else if(currentPose == mixedThumbsUpPose.pose)
        {
            currentHandState = HandState.THUMBSUP;
        }
        else
        {
            currentHandState = HandState.HAND_OPEN;
        }
    }

    /// <summary>
    /// Replaces the mixer's list on each call. On the joystick only the closed and open poses
    /// remain; off it the pointer pose is added back. The gun and thumbs-up poses are in neither
    /// list.
    /// </summary>
    void HandOnJoystick(bool isOn)
    {
        if(isOn)
        {
            handTarget.poseMixer.mixedPoses = new List<MixedPose>() { mixedHandClosed, mixedHandOpen};
        }
        else
        {
            handTarget.poseMixer.mixedPoses = new List<MixedPose>() { mixedHandClosed, mixedHandOpen, mixedPointerPose};
        }
    }

    public void SetLeftHandJoystickActive()
    {
        // Toggles rather than sets, so each call flips the state and two calls restore the
        // original pose list.
        IXTELIX_OvrInputUtility.isLeftHandJoystickActive = !(IXTELIX_OvrInputUtility.isLeftHandJoystickActive);
        HandOnJoystick(IXTELIX_OvrInputUtility.isLeftHandJoystickActive);
    }

    public void SetRightHandJoystickActive()
    {
        IXTELIX_OvrInputUtility.isRightHandJoystickActive = !(IXTELIX_OvrInputUtility.isRightHandJoystickActive);
        HandOnJoystick(IXTELIX_OvrInputUtility.isRightHandJoystickActive);
    }
  
}
