// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider, CapsuleCollider and MeshCollider (Unity engine): shapes kept as set, with world bounds; no collisions are computed.
using System;

namespace UnityEngine
{
    [Flags]
    public enum MeshColliderCookingOptions
    {
        None = 0,
        CookForFasterSimulation = 2,
        EnableMeshCleaning = 4,
        WeldColocatedVertices = 8,
        UseFastMidphase = 16
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // The mesh of the object's MeshFilter, which the engine sizes a new collider to.
        protected Mesh OwnMesh
        {
            get
            {
                MeshFilter lFilter = GetComponent<MeshFilter>();
                return lFilter == null ? null : lFilter.sharedMesh;
            }
        }

        protected virtual Bounds LocalBounds { get { return new Bounds(); } }

        /// <summary>
        /// Computed here even when the collider is disabled; Unity gives an empty box for a
        /// disabled collider or an inactive object.
        /// </summary>
        public Bounds bounds
        {
            get { return Renderer.TransformBounds(LocalBounds, transform.localToWorldMatrix); }
        }
    }

    public class BoxCollider : Collider
    {
        private bool mSized;
        private Vector3 mCenter;
        private Vector3 mSize;

        /// <summary>
        /// Fits to the MeshFilter's mesh on the first read or write of center or size, so a filter
        /// added after the collider still counts; Unity fits once, when the collider is added.
        /// </summary>
        private void Size()
        {
            if (!mSized)
            {
                mSized = true;
                Mesh lMesh = OwnMesh;
                mCenter = lMesh == null ? Vector3.zero : lMesh.bounds.center;
                mSize = lMesh == null ? Vector3.one : lMesh.bounds.size;
            }
        }

        public Vector3 center
        {
            get { Size(); return mCenter; }
            set { Size(); mCenter = value; }
        }

        public Vector3 size
        {
            get { Size(); return mSize; }
            set { Size(); mSize = value; }
        }

        protected override Bounds LocalBounds { get { return new Bounds(center, size); } }
    }

    public class SphereCollider : Collider
    {
        private bool mSized;
        private Vector3 mCenter;
        private float mRadius;

        private void Size()
        {
            if (!mSized)
            {
                mSized = true;
                Mesh lMesh = OwnMesh;
                mCenter = lMesh == null ? Vector3.zero : lMesh.bounds.center;
                mRadius = lMesh == null ? 0.5f : Mathf.Max(lMesh.bounds.extents.x, Mathf.Max(lMesh.bounds.extents.y, lMesh.bounds.extents.z));
            }
        }

        public Vector3 center
        {
            get { Size(); return mCenter; }
            set { Size(); mCenter = value; }
        }

        public float radius
        {
            get { Size(); return mRadius; }
            set { Size(); mRadius = value; }
        }

        protected override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * (2f * radius)); } }
    }

    public class CapsuleCollider : Collider
    {
        private bool mSized;
        private Vector3 mCenter;
        private float mRadius;
        private float mHeight;

        private void Size()
        {
            if (!mSized)
            {
                mSized = true;
                Mesh lMesh = OwnMesh;
                mCenter = lMesh == null ? Vector3.zero : lMesh.bounds.center;
                mRadius = lMesh == null ? 0.5f : Mathf.Max(lMesh.bounds.extents.x, lMesh.bounds.extents.z);
                mHeight = lMesh == null ? 2f : lMesh.bounds.size.y;
            }
        }

        public Vector3 center
        {
            get { Size(); return mCenter; }
            set { Size(); mCenter = value; }
        }

        public float radius
        {
            get { Size(); return mRadius; }
            set { Size(); mRadius = value; }
        }

        public float height
        {
            get { Size(); return mHeight; }
            set { Size(); mHeight = value; }
        }

        // 0, 1, 2: the capsule's axis is x, y, z.
        public int direction { get; set; } = 1;

        protected override Bounds LocalBounds
        {
            get
            {
                Vector3 lSize = Vector3.one * (2f * radius);
                lSize[direction] = Mathf.Max(height, 2f * radius);
                return new Bounds(center, lSize);
            }
        }
    }

    public class MeshCollider : Collider
    {
        private bool mMeshSet;
        private Mesh mSharedMesh;

        public Mesh sharedMesh
        {
            // Until set, follows whatever mesh the MeshFilter holds at each read; Unity takes the
            // filter's mesh once, when the collider is added.
            get { return mMeshSet ? mSharedMesh : OwnMesh; }
            set { mMeshSet = true; mSharedMesh = value; }
        }

        public bool convex { get; set; }
        public MeshColliderCookingOptions cookingOptions { get; set; } = MeshColliderCookingOptions.CookForFasterSimulation | MeshColliderCookingOptions.EnableMeshCleaning | MeshColliderCookingOptions.WeldColocatedVertices | MeshColliderCookingOptions.UseFastMidphase;

        protected override Bounds LocalBounds { get { return sharedMesh == null ? new Bounds() : sharedMesh.bounds; } }
    }
}
