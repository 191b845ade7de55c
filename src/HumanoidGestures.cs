/*
 * Poses the avatar's hands for a small set of gestures. Each gesture places the right hand target,
 * and in DefaultPose also the left one, at fixed local positions and rotations, then blends a hand
 * pose in fully. The values are chosen by Gender, 0 or any other value, and by whether
 * humanoidBehaviours.isInSeat is set. The right arm animator is switched off while a gesture holds
 * the hand and switched back on by DefaultPose, which Start applies first.
 */
using Passer.Humanoid;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public class HumanoidGestures : MonoBehaviour
{
    public enum ActiveGesture
    {
        DEFAULT_POSE,
        WAVE,
        HAND_SHAKE,
        POINTING,
        FIST_BUMP
    }
    /// <summary>
    /// Set by each gesture method before the hand is moved.
    /// </summary>
    public ActiveGesture activeGesture;

    /// <summary>
    /// Cast to int, a Pose is passed to poseMixer.SetPoseValue as an index. The order of these
    /// names therefore stands for pose indices in the hand's mixer, and reordering them changes
    /// which pose each name selects.
    /// </summary>
    public enum Pose
    {
        HAND_CLOSED,
        HAND_OPEN,
        HAND_POINTING,
        HAND_CLOSED_FEMALE,
        HAND_OPEN_FEMALE,
        HAND_POINTING_FEMALE
    }

    private void Start()
    {
        DefaultPose();
    }

    /// <summary>
    /// Returns both hands to rest and re-enables the right arm animator that the gestures turn off.
    /// Only this method moves the left hand.
    /// </summary>
    public void DefaultPose()
    {
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.gameObject.GetComponent<HandTarget>().armAnimator.enabled = true;
        activeGesture = ActiveGesture.DEFAULT_POSE;
        // Gender 0 takes the first pair of sets. Any other value takes the second, which uses the
        // _FEMALE poses.
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.Gender == 0)
        {
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat)
            {
                SetRightHandPosition(new Vector3(0.1849f, 0.715f, 0.05f), new Vector3(-120.907f, 85.937f, -175.265f), Pose.HAND_OPEN);
                SetLeftHandPosition(new Vector3(-0.1849f, 0.715f, 0.05f), new Vector3(-74.332f, 104.002f, 0f), Pose.HAND_OPEN);
            }
            else
            {
                SetRightHandPosition(new Vector3(0.2632f, 1f, -0.11f), new Vector3(-25f, 0.003f, -90f), Pose.HAND_OPEN);
                SetLeftHandPosition(new Vector3(-0.2632f, 1f, -0.11f), new Vector3(-25f, 0.003f, 90f), Pose.HAND_OPEN);
            }
        }
        else
        {
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat)
            {
                // Angles above 180 are the same as the negative angles used for Gender 0. For
                // example, 334.999 below is about -25, as in the standing Gender 0 set.
                SetRightHandPosition(new Vector3(0.169f, 0.6f, 0.055f), new Vector3(300.907f, 265.937f, 4.735f), Pose.HAND_OPEN_FEMALE);
                SetLeftHandPosition(new Vector3(-0.185f, 0.715f, 0.05f), new Vector3(285.668f, 104.002f, 0f), Pose.HAND_OPEN_FEMALE);
            }
            else
            {
                SetRightHandPosition(new Vector3(0.238f, 0.897f, 0.134f), new Vector3(334.999f, 0.004f, 269.999f), Pose.HAND_OPEN_FEMALE);
                SetLeftHandPosition(new Vector3(-0.263f, 0.887f, 0.073f), new Vector3(335f, 0.003f, 90f), Pose.HAND_OPEN_FEMALE);
            }
        }
    }

    /// <summary>
    /// Raises the right hand only. The seated variants pass true, which turns the hand collider on;
    /// every other call here turns it off.
    /// </summary>
    public void Wave()
    {
        activeGesture = ActiveGesture.WAVE;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.gameObject.GetComponent<HandTarget>().armAnimator.enabled = false;
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.Gender == 0)
        {
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat)
            {
                SetRightHandPosition(new Vector3(0.178f, 1.164f, 0.249f), new Vector3(10f, 250f, 80f), Pose.HAND_OPEN, true);
            }
            else
            {
                SetRightHandPosition(new Vector3(0.192f, 1.566f, 0.243f), new Vector3(10f, 250f, 80f), Pose.HAND_OPEN);
            }
        }
        else
        {
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat)
            {
                SetRightHandPosition(new Vector3(0.206f, 1.265f, 0.193f), new Vector3(5.58f, 257.493f, 81.461f), Pose.HAND_OPEN_FEMALE, true);
            }
            else
            {
                SetRightHandPosition(new Vector3(0.205f, 1.506f, 0.302f), new Vector3(6.138f, 250.504f, 72.849f), Pose.HAND_OPEN_FEMALE);
            }
        }
    }

    /// <summary>
    /// The standing variants sit about 0.5 higher in local y than the seated ones, e.g. 1.503
    /// against 1.003.
    /// </summary>
    public void HandShake()
    {
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.gameObject.GetComponent<HandTarget>().armAnimator.enabled = false;
        activeGesture = ActiveGesture.HAND_SHAKE;
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.Gender == 0)
        {
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat)
            {
                SetRightHandPosition(new Vector3(0.201f, 1.003f, 0.359f), new Vector3(-94.9f, 0f, -90f), Pose.HAND_OPEN);
            }
            else
            {
                SetRightHandPosition(new Vector3(0.201f, 1.503f, 0.3159f), new Vector3(-94.9f, 0f, -90f), Pose.HAND_OPEN);
            }
        }
        else
        {
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat)
            {
                SetRightHandPosition(new Vector3(0.197f, 1.059f, 0.341f), new Vector3(277.054f, 151.287f, 120.405f), Pose.HAND_OPEN_FEMALE);
            }
            else
            {
                SetRightHandPosition(new Vector3(0.137f, 1.428f, 0.462f), new Vector3(280.971f, 118.292f, 154.771f), Pose.HAND_OPEN_FEMALE);
            }
        }
    }

    /// <summary>
    /// For Gender other than 0, these placements match HandShake and FistBump; only the pose
    /// differs.
    /// </summary>
    public void Point()
    {
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.gameObject.GetComponent<HandTarget>().armAnimator.enabled = false;
        activeGesture = ActiveGesture.POINTING;
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.Gender == 0)
        {
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat)
            {
                SetRightHandPosition(new Vector3(0.141f, 1.003f, 0.359f), new Vector3(-94.9f, 0f, -90f), Pose.HAND_POINTING);
            }
            else
            {
                SetRightHandPosition(new Vector3(0.141f, 1.506f, 0.3629f), new Vector3(-94.9f, 0f, -90f), Pose.HAND_POINTING);
            }
        }
        else
        {
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat)
            {
                SetRightHandPosition(new Vector3(0.197f, 1.059f, 0.341f), new Vector3(277.054f, 151.287f, 120.405f), Pose.HAND_POINTING_FEMALE);
            }
            else
            {
                SetRightHandPosition(new Vector3(0.137f, 1.428f, 0.462f), new Vector3(280.971f, 118.292f, 154.771f), Pose.HAND_POINTING_FEMALE);
            }
        }
    }

    /// <summary>
    /// Uses the same placements as Point; only the hand pose changes, closed instead of pointing.
    /// </summary>
    public void FistBump()
    {
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.gameObject.GetComponent<HandTarget>().armAnimator.enabled = false;
        activeGesture = ActiveGesture.FIST_BUMP;
        if(IXTELIXSingleton<DoNotDestroyData>.Instance.Gender == 0)
        {
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat)
            {
                SetRightHandPosition(new Vector3(0.141f, 1.003f, 0.359f), new Vector3(-94.9f, 0f, -90f), Pose.HAND_CLOSED);
            }
            else
            {
                SetRightHandPosition(new Vector3(0.141f, 1.506f, 0.3629f), new Vector3(-94.9f, 0f, -90f), Pose.HAND_CLOSED);
            }
        }
        else
        {
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat)
            {
                SetRightHandPosition(new Vector3(0.197f, 1.059f, 0.341f), new Vector3(277.054f, 151.287f, 120.405f), Pose.HAND_CLOSED_FEMALE);
            }
            else
            {
                SetRightHandPosition(new Vector3(0.137f, 1.428f, 0.462f), new Vector3(280.971f, 118.292f, 154.771f), Pose.HAND_CLOSED_FEMALE);
            }
        }
    }

    /// <summary>
    /// Sets the target's local transform, so the values are relative to its parent. The chosen pose
    /// is then driven to full weight 1.
    /// </summary>
    private void SetRightHandPosition(Vector3 localPosition, Vector3 localEulers, Pose pose, bool enableHandCollider = false)
    {
        var rightHand = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget;
        rightHand.localPosition = localPosition;
        rightHand.localEulerAngles = localEulers;
        rightHand.gameObject.GetComponent<HandTarget>().poseMixer.SetPoseValue((int)pose, 1f);
        // Every call sets the hand collider, so the last Set call in a gesture decides its state.
        // In DefaultPose, the left-hand call leaves it off.
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.EnableHandCollider(enableHandCollider);
    }

    private void SetLeftHandPosition(Vector3 localPosition, Vector3 localEulers, Pose pose, bool enableHandCollider = false)
    {
        var leftHand = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.leftHandTarget;
        leftHand.localPosition = localPosition;
        leftHand.localEulerAngles = localEulers;
        leftHand.gameObject.GetComponent<HandTarget>().poseMixer.SetPoseValue((int)pose, 1f);
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.EnableHandCollider(enableHandCollider);
    }
}
