// Stand-in for UnityEngine.Rigidbody, joints, Collision, ContactPoint, RaycastHit and Physics (Unity engine): values kept as set; no physics engine; a ray meets the enabled colliders' world bounds on the layers of its mask, but not one the ray starts inside (Raycast: the nearest).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1,
        Collide = 2
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezePosition = 14,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }
        public RigidbodyConstraints constraints { get; set; }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 anchor { get; set; }
        public Vector3 axis { get; set; } = Vector3.right;
    }

    public class FixedJoint : Joint
    {
    }

    public class CharacterJoint : Joint
    {
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Collider otherCollider { get; set; }
    }

    public class Collision
    {
        public Collider collider { get; set; }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        private static readonly HashSet<(Collider, Collider)> mIgnored = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 aOrigin, Vector3 aDirection, out RaycastHit aHit, float aMaxDistance = float.PositiveInfinity, int aLayerMask = DefaultRaycastLayers, QueryTriggerInteraction aQuery = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(new Ray(aOrigin, aDirection), out aHit, aMaxDistance, aLayerMask);
        }

        // The nearest of the hits RaycastAll finds.
        public static bool Raycast(Ray aRay, out RaycastHit aHit, float aMaxDistance = float.PositiveInfinity, int aLayerMask = DefaultRaycastLayers, QueryTriggerInteraction aQuery = QueryTriggerInteraction.UseGlobal)
        {
            aHit = new RaycastHit();
            foreach (RaycastHit lHit in RaycastAll(aRay, aMaxDistance, aLayerMask))
            {
                if (aHit.collider == null || lHit.distance < aHit.distance)
                {
                    aHit = lHit;
                }
            }
            return aHit.collider != null;
        }

        public static RaycastHit[] RaycastAll(Ray aRay, float aMaxDistance = float.PositiveInfinity, int aLayerMask = DefaultRaycastLayers, QueryTriggerInteraction aQuery = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> lHits = new List<RaycastHit>();
            foreach (Collider lCollider in Object.FindObjectsOfType<Collider>())
            {
                if (lCollider.enabled && (aLayerMask & (1 << lCollider.gameObject.layer)) != 0 && HitBounds(aRay, lCollider.bounds, out float lDistance) && lDistance <= aMaxDistance)
                {
                    lHits.Add(new RaycastHit { collider = lCollider, distance = lDistance, point = aRay.GetPoint(lDistance) });
                }
            }
            return lHits.ToArray();
        }

        // Slab test of the ray against axis-aligned world bounds; the distance is where the ray enters them.
        private static bool HitBounds(Ray aRay, Bounds aBounds, out float aDistance)
        {
            float lNear = 0f;
            float lFar = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float lOrigin = aRay.origin[i];
                float lDirection = aRay.direction[i];
                if (Mathf.Abs(lDirection) < 1e-8f)
                {
                    if (lOrigin < aBounds.min[i] || lOrigin > aBounds.max[i])
                    {
                        lFar = -1f;
                    }
                    continue;
                }
                float lFirst = (aBounds.min[i] - lOrigin) / lDirection;
                float lSecond = (aBounds.max[i] - lOrigin) / lDirection;
                lNear = Mathf.Max(lNear, Mathf.Min(lFirst, lSecond));
                lFar = Mathf.Min(lFar, Mathf.Max(lFirst, lSecond));
            }
            aDistance = lNear;
            // As in the engine, a collider the ray starts inside is not met.
            return lNear <= lFar && !aBounds.Contains(aRay.origin);
        }

        public static void IgnoreCollision(Collider aFirst, Collider aSecond, bool aIgnore = true)
        {
            lock (mIgnored)
            {
                if (aIgnore)
                {
                    mIgnored.Add((aFirst, aSecond));
                }
                else
                {
                    mIgnored.Remove((aFirst, aSecond));
                    mIgnored.Remove((aSecond, aFirst));
                }
            }
        }
    }
}
