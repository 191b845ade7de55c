// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer and LineRenderer (Unity engine): materials with per-renderer instances and world bounds from the mesh and transform; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        // Shared with a clone made by Instantiate until either one changes a slot.
        private Material[] mMaterials;

        public bool enabled { get; set; } = true;

        // A renderer that was given no material draws with the default one.
        private Material[] Slots
        {
            get
            {
                if (mMaterials == null)
                {
                    Material lDefault = new Material(Shader.Find("Standard"));
                    lDefault.name = "Default-Material";
                    mMaterials = new Material[] { lDefault };
                }
                return mMaterials;
            }
        }

        public Material sharedMaterial
        {
            get { return Slots.Length > 0 ? Slots[0] : null; }
            set { SetSlot(0, value); }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])Slots.Clone(); }
            set { mMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // This renderer's own copy of its first material, made on first use.
        public Material material
        {
            get { return Slots.Length > 0 ? OwnSlot(0) : null; }
            set { SetSlot(0, value); }
        }

        public Material[] materials
        {
            get
            {
                Material[] lResult = new Material[Slots.Length];
                for (int i = 0; i < lResult.Length; i++)
                {
                    lResult[i] = OwnSlot(i);
                }
                return lResult;
            }
            set { sharedMaterials = value; }
        }

        private Material OwnSlot(int aIndex)
        {
            Material lMaterial = Slots[aIndex];
            if (lMaterial != null && lMaterial.mInstanceOf != this)
            {
                Material lCopy = new Material(lMaterial);
                lCopy.name = lMaterial.name + " (Instance)";
                lCopy.mInstanceOf = this;
                SetSlot(aIndex, lCopy);
                lMaterial = lCopy;
            }
            return lMaterial;
        }

        private void SetSlot(int aIndex, Material aMaterial)
        {
            List<Material> lSlots = new List<Material>(Slots);
            while (lSlots.Count <= aIndex)
            {
                lSlots.Add(null);
            }
            lSlots[aIndex] = aMaterial;
            mMaterials = lSlots.ToArray();
        }

        protected virtual Mesh BoundsMesh
        {
            get
            {
                MeshFilter lFilter = GetComponent<MeshFilter>();
                return lFilter == null ? null : lFilter.sharedMesh;
            }
        }

        // The world-space box around the mesh; a point at the object's position when there is no mesh.
        public virtual Bounds bounds
        {
            get
            {
                Mesh lMesh = BoundsMesh;
                if (lMesh == null)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                return TransformBounds(lMesh.bounds, transform.localToWorldMatrix);
            }
        }

        internal static Bounds TransformBounds(Bounds aLocal, Matrix4x4 aMatrix)
        {
            Vector3 lMin = aLocal.min;
            Vector3 lMax = aLocal.max;
            Bounds lResult = new Bounds(aMatrix.MultiplyPoint3x4(lMin), Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 lCorner = new Vector3((i & 1) != 0 ? lMax.x : lMin.x, (i & 2) != 0 ? lMax.y : lMin.y, (i & 4) != 0 ? lMax.z : lMin.z);
                lResult.Encapsulate(aMatrix.MultiplyPoint3x4(lCorner));
            }
            return lResult;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        /// <summary>
        /// Bounds come from the shared mesh through the transform; Unity takes a skinned renderer's
        /// bounds from its localBounds around the root bone instead.
        /// </summary>
        protected override Mesh BoundsMesh { get { return sharedMesh; } }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] mPositions = new Vector3[] { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public bool useWorldSpace { get; set; } = true;

        public int positionCount
        {
            get { return mPositions.Length; }
            set
            {
                Vector3[] lPositions = new Vector3[value];
                System.Array.Copy(mPositions, lPositions, System.Math.Min(value, mPositions.Length));
                mPositions = lPositions;
            }
        }

        public Vector3 GetPosition(int aIndex)
        {
            return mPositions[aIndex];
        }

        public void SetPosition(int aIndex, Vector3 aPosition)
        {
            Vector3[] lPositions = (Vector3[])mPositions.Clone();
            lPositions[aIndex] = aPosition;
            mPositions = lPositions;
        }

        public void SetPositions(Vector3[] aPositions)
        {
            mPositions = (Vector3[])aPositions.Clone();
        }

        public override Bounds bounds
        {
            get
            {
                // Only the points count here; Unity's line bounds also grow by the line's width,
                // which this stub does not keep.
                if (mPositions.Length == 0)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                Matrix4x4 lMatrix = useWorldSpace ? Matrix4x4.identity : transform.localToWorldMatrix;
                Bounds lResult = new Bounds(lMatrix.MultiplyPoint3x4(mPositions[0]), Vector3.zero);
                foreach (Vector3 lPoint in mPositions)
                {
                    lResult.Encapsulate(lMatrix.MultiplyPoint3x4(lPoint));
                }
                return lResult;
            }
        }
    }
}
