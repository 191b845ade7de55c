// Stand-in for Passer.Humanoid.HumanoidControl (Humanoid Control): walking and turning move its transform; avatar, pose and settings keep their values.
using UnityEngine;

namespace Passer.Humanoid
{
    public class HumanoidControl : MonoBehaviour
    {
        private Vector3 mVelocity;
        private GameObject mAvatar;

        public bool useGravity = true;
        public bool animatorEnabled = true;
        public Pose pose;
        public GameObject remoteAvatar;

        public void Move(Vector3 aVelocity)
        {
            mVelocity = aVelocity;
        }

        public void Stop()
        {
            mVelocity = Vector3.zero;
        }

        public void Rotate(float aAngularSpeed)
        {
            transform.rotation = Quaternion.AngleAxis(aAngularSpeed * Time.deltaTime, Vector3.up) * transform.rotation;
        }

        public void ChangeAvatar(GameObject aAvatarPrefab)
        {
            if (mAvatar != null)
            {
                Destroy(mAvatar);
            }
            mAvatar = Instantiate(aAvatarPrefab, transform);
        }

        // Tracking is not simulated, so there is nothing to recalibrate.
        public void Calibrate()
        {
        }

        private void Update()
        {
            transform.position += transform.rotation * mVelocity * Time.deltaTime;
        }
    }
}
