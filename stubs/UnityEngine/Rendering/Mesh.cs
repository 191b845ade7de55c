// Stand-in for UnityEngine.Mesh, MeshFilter and CombineInstance (Unity engine): vertex data with real bounds, normals, combining and the primitive shapes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class Mesh : Object
    {
        private Vector3[] mVertices = new Vector3[0];
        private Vector3[] mNormals = new Vector3[0];
        private Vector2[] mUv = new Vector2[0];
        private int[] mTriangles = new int[0];
        private Bounds mBounds;

        // The filter that made this mesh as its own copy (MeshFilter.mesh).
        internal MeshFilter mInstanceOf;

        public Vector3[] vertices
        {
            get { return (Vector3[])mVertices.Clone(); }
            set
            {
                mVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
                RecalculateBounds();
            }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])mNormals.Clone(); }
            // Any length is stored here; Unity rejects, with an error, a normals array whose
            // length differs from the vertex count.
            set { mNormals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])mUv.Clone(); }
            // As with normals, Unity wants one UV per vertex and reports an error otherwise; this
            // stub keeps an array of any length.
            set { mUv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        public int[] triangles
        {
            get { return (int[])mTriangles.Clone(); }
            // Indices are stored unchecked; Unity refuses a triangle array that refers to vertices
            // past the end of the vertex array.
            set { mTriangles = value == null ? new int[0] : (int[])value.Clone(); }
        }

        public Bounds bounds
        {
            get { return mBounds; }
            set { mBounds = value; }
        }

        public void RecalculateBounds()
        {
            if (mVertices.Length == 0)
            {
                mBounds = new Bounds();
                return;
            }
            Bounds lBounds = new Bounds(mVertices[0], Vector3.zero);
            foreach (Vector3 lVertex in mVertices)
            {
                lBounds.Encapsulate(lVertex);
            }
            mBounds = lBounds;
        }

        public void CombineMeshes(CombineInstance[] aCombine)
        {
            CombineMeshes(aCombine, true, true);
        }

        public void CombineMeshes(CombineInstance[] aCombine, bool aMergeSubMeshes)
        {
            CombineMeshes(aCombine, aMergeSubMeshes, true);
        }

        /// <summary>
        /// aMergeSubMeshes is ignored, and every part always lands in the single index list; Unity,
        /// when given false, keeps each part as its own submesh.
        /// </summary>
        public void CombineMeshes(CombineInstance[] aCombine, bool aMergeSubMeshes, bool aUseMatrices)
        {
            List<Vector3> lVertices = new List<Vector3>();
            List<Vector3> lNormals = new List<Vector3>();
            List<Vector2> lUv = new List<Vector2>();
            List<int> lTriangles = new List<int>();
            foreach (CombineInstance lPart in aCombine)
            {
                if (lPart.mesh == null)
                {
                    continue;
                }
                Mesh lMesh = lPart.mesh;
                Matrix4x4 lMatrix = aUseMatrices ? lPart.transform : Matrix4x4.identity;
                int lBase = lVertices.Count;
                for (int i = 0; i < lMesh.mVertices.Length; i++)
                {
                    lVertices.Add(lMatrix.MultiplyPoint3x4(lMesh.mVertices[i]));
                    lNormals.Add(i < lMesh.mNormals.Length ? lMatrix.MultiplyVector(lMesh.mNormals[i]).normalized : Vector3.zero);
                    lUv.Add(i < lMesh.mUv.Length ? lMesh.mUv[i] : Vector2.zero);
                }
                foreach (int lIndex in lMesh.mTriangles)
                {
                    lTriangles.Add(lBase + lIndex);
                }
            }
            mVertices = lVertices.ToArray();
            mNormals = lNormals.ToArray();
            mUv = lUv.ToArray();
            mTriangles = lTriangles.ToArray();
            RecalculateBounds();
        }

        // The engine's built-in shapes: cube 1 m, sphere diameter 1 m, cylinder and capsule 1 m wide and 2 m tall, plane 10 m, quad 1 m.
        internal static Mesh Primitive(PrimitiveType aType)
        {
            MeshBuilder lBuilder = new MeshBuilder();
            switch (aType)
            {
                case PrimitiveType.Cube:
                    lBuilder.Box();
                    break;
                case PrimitiveType.Sphere:
                    // The ring and segment counts are the builder's own, so the vertex and
                    // triangle counts of this sphere and the capsule below need not match Unity's
                    // meshes.
                    lBuilder.Sphere(0.5f, 0f);
                    break;
                case PrimitiveType.Capsule:
                    lBuilder.Sphere(0.5f, 0.5f);
                    break;
                case PrimitiveType.Cylinder:
                    lBuilder.Cylinder();
                    break;
                case PrimitiveType.Plane:
                    // Unity's plane is a 10 by 10 grid of 121 vertices, but this one is a single
                    // quad of four, so size and bounds agree while vertex count and layout do not.
                    lBuilder.Quad(Vector3.zero, new Vector3(10f, 0f, 0f), new Vector3(0f, 0f, 10f), Vector3.up);
                    break;
                default:
                    lBuilder.Quad(Vector3.zero, new Vector3(1f, 0f, 0f), new Vector3(0f, 1f, 0f), Vector3.back);
                    break;
            }
            Mesh lMesh = lBuilder.ToMesh();
            lMesh.name = aType.ToString();
            return lMesh;
        }

        private class MeshBuilder
        {
            private readonly List<Vector3> mV = new List<Vector3>();
            private readonly List<Vector3> mN = new List<Vector3>();
            private readonly List<Vector2> mUv = new List<Vector2>();
            private readonly List<int> mT = new List<int>();

            private int Add(Vector3 aVertex, Vector3 aNormal, Vector2 aUv)
            {
                mV.Add(aVertex);
                mN.Add(aNormal);
                mUv.Add(aUv);
                return mV.Count - 1;
            }

            // A flat rectangle centred on aCenter spanned by aU and aV, facing aNormal.
            public void Quad(Vector3 aCenter, Vector3 aU, Vector3 aV, Vector3 aNormal)
            {
                int a = Add(aCenter - aU * 0.5f - aV * 0.5f, aNormal, new Vector2(0f, 0f));
                int b = Add(aCenter + aU * 0.5f - aV * 0.5f, aNormal, new Vector2(1f, 0f));
                int c = Add(aCenter + aU * 0.5f + aV * 0.5f, aNormal, new Vector2(1f, 1f));
                int d = Add(aCenter - aU * 0.5f + aV * 0.5f, aNormal, new Vector2(0f, 1f));
                Face(a, b, c, aNormal);
                Face(a, c, d, aNormal);
            }

            // Adds the triangle wound so that it faces aNormal (clockwise seen from the front, as in the engine, so Cross(b - a, c - a) points out).
            private void Face(int a, int b, int c, Vector3 aNormal)
            {
                Vector3 lCross = Vector3.Cross(mV[b] - mV[a], mV[c] - mV[a]);
                mT.Add(a);
                if (Vector3.Dot(lCross, aNormal) >= 0f)
                {
                    mT.Add(b);
                    mT.Add(c);
                }
                else
                {
                    mT.Add(c);
                    mT.Add(b);
                }
            }

            public void Box()
            {
                Vector3[] lNormals = { Vector3.forward, Vector3.back, Vector3.up, Vector3.down, Vector3.right, Vector3.left };
                foreach (Vector3 lN in lNormals)
                {
                    Vector3 lU = Mathf.Abs(lN.y) > 0.5f ? Vector3.right : Vector3.Cross(Vector3.up, lN);
                    Vector3 lV = Vector3.Cross(lN, lU);
                    Quad(lN * 0.5f, lU, lV, lN);
                }
            }

            // 20 sides: side vertices first (bottom ring, top ring), then the two caps.
            public void Cylinder()
            {
                const int lSides = 20;
                for (int lRing = 0; lRing < 2; lRing++)
                {
                    for (int i = 0; i <= lSides; i++)
                    {
                        float lAngle = 2f * Mathf.PI * i / lSides;
                        Vector3 lOut = new Vector3(Mathf.Cos(lAngle), 0f, Mathf.Sin(lAngle));
                        Add(lOut * 0.5f + Vector3.up * (lRing == 0 ? -1f : 1f), lOut, new Vector2((float)i / lSides, lRing));
                    }
                }
                for (int i = 0; i < lSides; i++)
                {
                    int lBottom = i;
                    int lTop = i + lSides + 1;
                    Vector3 lOut = (mN[lBottom] + mN[lBottom + 1]).normalized;
                    Face(lBottom, lBottom + 1, lTop + 1, lOut);
                    Face(lBottom, lTop + 1, lTop, lOut);
                }
                foreach (float lY in new[] { -1f, 1f })
                {
                    Vector3 lNormal = new Vector3(0f, lY, 0f);
                    int lCenter = Add(lNormal, lNormal, new Vector2(0.5f, 0.5f));
                    for (int i = 0; i < lSides; i++)
                    {
                        float lAngle = 2f * Mathf.PI * i / lSides;
                        Vector2 lCs = new Vector2(Mathf.Cos(lAngle), Mathf.Sin(lAngle));
                        Add(new Vector3(lCs.x * 0.5f, lY, lCs.y * 0.5f), lNormal, lCs * 0.5f + new Vector2(0.5f, 0.5f));
                    }
                    for (int i = 0; i < lSides; i++)
                    {
                        Face(lCenter, lCenter + 1 + i, lCenter + 1 + (i + 1) % lSides, lNormal);
                    }
                }
            }

            // A UV sphere of radius aRadius whose halves are pulled apart by aStretch (a capsule when above zero).
            public void Sphere(float aRadius, float aStretch)
            {
                const int lRings = 12;
                const int lSegments = 24;
                for (int r = 0; r <= lRings; r++)
                {
                    float lPhi = Mathf.PI * r / lRings;
                    float lY = Mathf.Cos(lPhi);
                    float lShift = r < lRings / 2 ? aStretch : -aStretch;
                    for (int s = 0; s <= lSegments; s++)
                    {
                        float lTheta = 2f * Mathf.PI * s / lSegments;
                        Vector3 lN = new Vector3(Mathf.Sin(lPhi) * Mathf.Cos(lTheta), lY, Mathf.Sin(lPhi) * Mathf.Sin(lTheta));
                        Add(lN * aRadius + Vector3.up * lShift, lN, new Vector2((float)s / lSegments, 1f - (float)r / lRings));
                    }
                }
                for (int r = 0; r < lRings; r++)
                {
                    for (int s = 0; s < lSegments; s++)
                    {
                        int a = r * (lSegments + 1) + s;
                        int b = a + lSegments + 1;
                        Vector3 lOut = (mV[a] + mV[b + 1]).normalized;
                        if (r > 0)
                        {
                            Face(a, b, a + 1, lOut);
                        }
                        if (r < lRings - 1)
                        {
                            Face(a + 1, b, b + 1, lOut);
                        }
                    }
                }
            }

            public Mesh ToMesh()
            {
                Mesh lMesh = new Mesh();
                lMesh.mVertices = mV.ToArray();
                lMesh.mNormals = mN.ToArray();
                lMesh.mUv = mUv.ToArray();
                lMesh.mTriangles = mT.ToArray();
                lMesh.RecalculateBounds();
                return lMesh;
            }
        }
    }

    public class MeshFilter : Component
    {
        private Mesh mSharedMesh;

        public Mesh sharedMesh
        {
            get { return mSharedMesh; }
            set { mSharedMesh = value; }
        }

        // The mesh of this filter alone: a copy made on first use when the mesh is shared.
        public Mesh mesh
        {
            get
            {
                if (mSharedMesh != null && mSharedMesh.mInstanceOf != this)
                {
                    Mesh lCopy = Object.Instantiate(mSharedMesh);
                    lCopy.name = mSharedMesh.name + " Instance";
                    lCopy.mInstanceOf = this;
                    mSharedMesh = lCopy;
                }
                return mSharedMesh;
            }
            set
            {
                mSharedMesh = value;
                if (value != null)
                {
                    value.mInstanceOf = this;
                }
            }
        }
    }
}
