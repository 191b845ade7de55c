// Stand-in for UnityEngine.Vector2, Vector3, Vector4 and Vector2Int (Unity engine): real vector math.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float aX, float aY)
        {
            x = aX;
            y = aY;
        }

        /// <summary>
        /// An index other than 0 reads and writes y in this stub, unlike Unity, which throws
        /// IndexOutOfRangeException for any index outside 0 and 1.
        /// </summary>
        public float this[int aIndex]
        {
            get { return aIndex == 0 ? x : y; }
            set { if (aIndex == 0) x = value; else y = value; }
        }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 one { get { return new Vector2(1f, 1f); } }
        public static Vector2 up { get { return new Vector2(0f, 1f); } }
        public static Vector2 down { get { return new Vector2(0f, -1f); } }
        public static Vector2 left { get { return new Vector2(-1f, 0f); } }
        public static Vector2 right { get { return new Vector2(1f, 0f); } }

        public float sqrMagnitude { get { return x * x + y * y; } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        public Vector2 normalized
        {
            get
            {
                float lMag = magnitude;
                return lMag > 1e-5f ? this / lMag : zero;
            }
        }

        public void Normalize()
        {
            this = normalized;
        }

        public void Set(float aX, float aY)
        {
            x = aX;
            y = aY;
        }

        public static float Distance(Vector2 aA, Vector2 aB) { return (aA - aB).magnitude; }
        public static float Dot(Vector2 aA, Vector2 aB) { return aA.x * aB.x + aA.y * aB.y; }
        public static Vector2 Lerp(Vector2 aA, Vector2 aB, float aT) { aT = Mathf.Clamp01(aT); return aA + (aB - aA) * aT; }
        public static Vector2 LerpUnclamped(Vector2 aA, Vector2 aB, float aT) { return aA + (aB - aA) * aT; }
        public static Vector2 Scale(Vector2 aA, Vector2 aB) { return new Vector2(aA.x * aB.x, aA.y * aB.y); }
        public static Vector2 Min(Vector2 aA, Vector2 aB) { return new Vector2(Math.Min(aA.x, aB.x), Math.Min(aA.y, aB.y)); }
        public static Vector2 Max(Vector2 aA, Vector2 aB) { return new Vector2(Math.Max(aA.x, aB.x), Math.Max(aA.y, aB.y)); }
        public static Vector2 ClampMagnitude(Vector2 aV, float aMax) { return aV.sqrMagnitude > aMax * aMax ? aV.normalized * aMax : aV; }

        public static Vector2 MoveTowards(Vector2 aCurrent, Vector2 aTarget, float aMaxDelta)
        {
            Vector2 lDelta = aTarget - aCurrent;
            float lMag = lDelta.magnitude;
            return lMag <= aMaxDelta || lMag == 0f ? aTarget : aCurrent + lDelta / lMag * aMaxDelta;
        }

        public static float Angle(Vector2 aFrom, Vector2 aTo)
        {
            float lDen = (float)Math.Sqrt(aFrom.sqrMagnitude * aTo.sqrMagnitude);
            if (lDen < 1e-15f)
            {
                return 0f;
            }
            return (float)Math.Acos(Mathf.Clamp(Dot(aFrom, aTo) / lDen, -1f, 1f)) * Mathf.Rad2Deg;
        }

        public static Vector2 operator +(Vector2 aA, Vector2 aB) { return new Vector2(aA.x + aB.x, aA.y + aB.y); }
        public static Vector2 operator -(Vector2 aA, Vector2 aB) { return new Vector2(aA.x - aB.x, aA.y - aB.y); }
        public static Vector2 operator -(Vector2 aA) { return new Vector2(-aA.x, -aA.y); }
        public static Vector2 operator *(Vector2 aA, float aD) { return new Vector2(aA.x * aD, aA.y * aD); }
        public static Vector2 operator *(float aD, Vector2 aA) { return new Vector2(aA.x * aD, aA.y * aD); }
        public static Vector2 operator *(Vector2 aA, Vector2 aB) { return new Vector2(aA.x * aB.x, aA.y * aB.y); }
        public static Vector2 operator /(Vector2 aA, float aD) { return new Vector2(aA.x / aD, aA.y / aD); }
        public static bool operator ==(Vector2 aA, Vector2 aB) { return (aA - aB).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector2 aA, Vector2 aB) { return !(aA == aB); }
        public static implicit operator Vector2(Vector3 aV) { return new Vector2(aV.x, aV.y); }
        public static implicit operator Vector3(Vector2 aV) { return new Vector3(aV.x, aV.y, 0f); }

        public bool Equals(Vector2 aOther) { return x.Equals(aOther.x) && y.Equals(aOther.y); }
        public override bool Equals(object aOther) { return aOther is Vector2 lV && Equals(lV); }
        public override int GetHashCode() { return HashCode.Combine(x, y); }
        public override string ToString() { return string.Format(Vector3.Culture, "({0:F2}, {1:F2})", x, y); }
        public string ToString(string aFormat) { return "(" + x.ToString(aFormat, Vector3.Culture) + ", " + y.ToString(aFormat, Vector3.Culture) + ")"; }
    }

    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
    {
        internal static readonly System.Globalization.CultureInfo Culture = System.Globalization.CultureInfo.InvariantCulture;

        public float x;
        public float y;
        public float z;

        public Vector3(float aX, float aY, float aZ)
        {
            x = aX;
            y = aY;
            z = aZ;
        }

        public Vector3(float aX, float aY)
        {
            x = aX;
            y = aY;
            z = 0f;
        }

        /// <summary>
        /// An index other than 0 or 1 reads and writes z in this stub, unlike Unity, which throws
        /// IndexOutOfRangeException for any index outside 0 to 2.
        /// </summary>
        public float this[int aIndex]
        {
            get { return aIndex == 0 ? x : aIndex == 1 ? y : z; }
            set { if (aIndex == 0) x = value; else if (aIndex == 1) y = value; else z = value; }
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public Vector3 normalized
        {
            get
            {
                float lMag = magnitude;
                return lMag > 1e-5f ? this / lMag : zero;
            }
        }

        public void Normalize()
        {
            this = normalized;
        }

        public void Set(float aX, float aY, float aZ)
        {
            x = aX;
            y = aY;
            z = aZ;
        }

        public void Scale(Vector3 aScale)
        {
            x *= aScale.x;
            y *= aScale.y;
            z *= aScale.z;
        }

        public static Vector3 Normalize(Vector3 aV) { return aV.normalized; }
        public static float Distance(Vector3 aA, Vector3 aB) { return (aA - aB).magnitude; }
        public static float Dot(Vector3 aA, Vector3 aB) { return aA.x * aB.x + aA.y * aB.y + aA.z * aB.z; }
        public static Vector3 Cross(Vector3 aA, Vector3 aB) { return new Vector3(aA.y * aB.z - aA.z * aB.y, aA.z * aB.x - aA.x * aB.z, aA.x * aB.y - aA.y * aB.x); }
        public static Vector3 Scale(Vector3 aA, Vector3 aB) { return new Vector3(aA.x * aB.x, aA.y * aB.y, aA.z * aB.z); }
        public static Vector3 Lerp(Vector3 aA, Vector3 aB, float aT) { aT = Mathf.Clamp01(aT); return aA + (aB - aA) * aT; }
        public static Vector3 LerpUnclamped(Vector3 aA, Vector3 aB, float aT) { return aA + (aB - aA) * aT; }
        public static Vector3 Min(Vector3 aA, Vector3 aB) { return new Vector3(Math.Min(aA.x, aB.x), Math.Min(aA.y, aB.y), Math.Min(aA.z, aB.z)); }
        public static Vector3 Max(Vector3 aA, Vector3 aB) { return new Vector3(Math.Max(aA.x, aB.x), Math.Max(aA.y, aB.y), Math.Max(aA.z, aB.z)); }
        public static Vector3 Project(Vector3 aV, Vector3 aNormal) { float lSq = aNormal.sqrMagnitude; return lSq < 1e-15f ? zero : aNormal * (Dot(aV, aNormal) / lSq); }
        public static Vector3 ClampMagnitude(Vector3 aV, float aMax) { return aV.sqrMagnitude > aMax * aMax ? aV.normalized * aMax : aV; }

        public static Vector3 MoveTowards(Vector3 aCurrent, Vector3 aTarget, float aMaxDelta)
        {
            Vector3 lDelta = aTarget - aCurrent;
            float lMag = lDelta.magnitude;
            return lMag <= aMaxDelta || lMag == 0f ? aTarget : aCurrent + lDelta / lMag * aMaxDelta;
        }

        public static float Angle(Vector3 aFrom, Vector3 aTo)
        {
            float lDen = (float)Math.Sqrt(aFrom.sqrMagnitude * aTo.sqrMagnitude);
            if (lDen < 1e-15f)
            {
                return 0f;
            }
            return (float)Math.Acos(Mathf.Clamp(Dot(aFrom, aTo) / lDen, -1f, 1f)) * Mathf.Rad2Deg;
        }

        public static Vector3 Slerp(Vector3 aA, Vector3 aB, float aT)
        {
            aT = Mathf.Clamp01(aT);
            float lMagA = aA.magnitude;
            float lMagB = aB.magnitude;
            if (lMagA < 1e-6f || lMagB < 1e-6f)
            {
                return LerpUnclamped(aA, aB, aT);
            }
            Quaternion lRot = Quaternion.FromToRotation(aA, aB);
            Quaternion lPart = Quaternion.SlerpUnclamped(Quaternion.identity, lRot, aT);
            return lPart * (aA / lMagA) * Mathf.Lerp(lMagA, lMagB, aT);
        }

        public static Vector3 operator +(Vector3 aA, Vector3 aB) { return new Vector3(aA.x + aB.x, aA.y + aB.y, aA.z + aB.z); }
        public static Vector3 operator -(Vector3 aA, Vector3 aB) { return new Vector3(aA.x - aB.x, aA.y - aB.y, aA.z - aB.z); }
        public static Vector3 operator -(Vector3 aA) { return new Vector3(-aA.x, -aA.y, -aA.z); }
        public static Vector3 operator *(Vector3 aA, float aD) { return new Vector3(aA.x * aD, aA.y * aD, aA.z * aD); }
        public static Vector3 operator *(float aD, Vector3 aA) { return new Vector3(aA.x * aD, aA.y * aD, aA.z * aD); }
        public static Vector3 operator /(Vector3 aA, float aD) { return new Vector3(aA.x / aD, aA.y / aD, aA.z / aD); }
        public static bool operator ==(Vector3 aA, Vector3 aB) { return (aA - aB).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector3 aA, Vector3 aB) { return !(aA == aB); }

        public bool Equals(Vector3 aOther) { return x.Equals(aOther.x) && y.Equals(aOther.y) && z.Equals(aOther.z); }
        public override bool Equals(object aOther) { return aOther is Vector3 lV && Equals(lV); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        public override string ToString() { return string.Format(Culture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
        public string ToString(string aFormat) { return "(" + x.ToString(aFormat, Culture) + ", " + y.ToString(aFormat, Culture) + ", " + z.ToString(aFormat, Culture) + ")"; }
    }

    [Serializable]
    public struct Vector4 : IEquatable<Vector4>
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float aX, float aY, float aZ, float aW)
        {
            x = aX;
            y = aY;
            z = aZ;
            w = aW;
        }

        /// <summary>
        /// An index other than 0, 1 or 2 reads and writes w in this stub, unlike Unity, which
        /// throws IndexOutOfRangeException for any index outside 0 to 3.
        /// </summary>
        public float this[int aIndex]
        {
            get { return aIndex == 0 ? x : aIndex == 1 ? y : aIndex == 2 ? z : w; }
            set { if (aIndex == 0) x = value; else if (aIndex == 1) y = value; else if (aIndex == 2) z = value; else w = value; }
        }

        public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }
        public static Vector4 one { get { return new Vector4(1f, 1f, 1f, 1f); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z + w * w); } }

        public static Vector4 operator +(Vector4 aA, Vector4 aB) { return new Vector4(aA.x + aB.x, aA.y + aB.y, aA.z + aB.z, aA.w + aB.w); }
        public static Vector4 operator -(Vector4 aA, Vector4 aB) { return new Vector4(aA.x - aB.x, aA.y - aB.y, aA.z - aB.z, aA.w - aB.w); }
        public static Vector4 operator *(Vector4 aA, float aD) { return new Vector4(aA.x * aD, aA.y * aD, aA.z * aD, aA.w * aD); }
        public static bool operator ==(Vector4 aA, Vector4 aB) { return (aA - aB).magnitude < 1e-5f; }
        public static bool operator !=(Vector4 aA, Vector4 aB) { return !(aA == aB); }
        public static implicit operator Vector4(Vector3 aV) { return new Vector4(aV.x, aV.y, aV.z, 0f); }
        public static implicit operator Vector3(Vector4 aV) { return new Vector3(aV.x, aV.y, aV.z); }

        public bool Equals(Vector4 aOther) { return x.Equals(aOther.x) && y.Equals(aOther.y) && z.Equals(aOther.z) && w.Equals(aOther.w); }
        public override bool Equals(object aOther) { return aOther is Vector4 lV && Equals(lV); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
        public override string ToString() { return string.Format(Vector3.Culture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w); }
    }

    [Serializable]
    public struct Vector2Int : IEquatable<Vector2Int>
    {
        public int x;
        public int y;

        public Vector2Int(int aX, int aY)
        {
            x = aX;
            y = aY;
        }

        public static Vector2Int zero { get { return new Vector2Int(0, 0); } }
        public static Vector2Int one { get { return new Vector2Int(1, 1); } }

        public static Vector2Int operator +(Vector2Int aA, Vector2Int aB) { return new Vector2Int(aA.x + aB.x, aA.y + aB.y); }
        public static Vector2Int operator -(Vector2Int aA, Vector2Int aB) { return new Vector2Int(aA.x - aB.x, aA.y - aB.y); }
        public static bool operator ==(Vector2Int aA, Vector2Int aB) { return aA.x == aB.x && aA.y == aB.y; }
        public static bool operator !=(Vector2Int aA, Vector2Int aB) { return !(aA == aB); }
        public static implicit operator Vector2(Vector2Int aV) { return new Vector2(aV.x, aV.y); }

        public bool Equals(Vector2Int aOther) { return this == aOther; }
        public override bool Equals(object aOther) { return aOther is Vector2Int lV && Equals(lV); }
        public override int GetHashCode() { return HashCode.Combine(x, y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }
}
