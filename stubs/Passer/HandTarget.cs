// Stand-in for Passer.Humanoid.HandTarget, PoseMixer, MixedPose, Pose and ArmAnimator (Humanoid Control): the hand's pose mixer and arm animator switch keep their values.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Passer.Humanoid
{
    public class Pose : ScriptableObject
    {
    }

    [Serializable]
    public class MixedPose
    {
        public Pose pose;
        public float value;
    }

    [Serializable]
    public class PoseMixer
    {
        public List<MixedPose> mixedPoses = new List<MixedPose>();

        public Pose detectedPose
        {
            get
            {
                MixedPose strongest = null;
                foreach (MixedPose mixedPose in mixedPoses)
                {
                    if (mixedPose.value > 0 && (strongest == null || mixedPose.value > strongest.value))
                    {
                        strongest = mixedPose;
                    }
                }
                return strongest == null ? null : strongest.pose;
            }
        }

        public void SetPoseValue(int aPoseIndex, float aValue)
        {
            for (int i = 0; i < mixedPoses.Count; i++)
            {
                if (i != aPoseIndex)
                {
                    mixedPoses[i].value *= 1 - aValue;
                }
            }
            mixedPoses[aPoseIndex].value = aValue;
        }
    }

    [Serializable]
    public class ArmAnimator
    {
        public bool enabled = true;
    }

    public class HandTarget : MonoBehaviour
    {
        public PoseMixer poseMixer = new PoseMixer();
        public ArmAnimator armAnimator = new ArmAnimator();
    }
}
