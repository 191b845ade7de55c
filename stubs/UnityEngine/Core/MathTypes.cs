// Stand-in for UnityEngine.Mathf, Color, Color32, Bounds, Rect, Ray, Plane and LayerMask (Unity engine): real math value types; layer names are the built-in ones and the project's.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = (float)(Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / Math.PI);
        public const float NegativeInfinity = float.NegativeInfinity;
        public static readonly float Epsilon = float.Epsilon;

        public static float Sin(float aF) { return (float)Math.Sin(aF); }
        public static float Cos(float aF) { return (float)Math.Cos(aF); }
        public static float Tan(float aF) { return (float)Math.Tan(aF); }
        public static float Asin(float aF) { return (float)Math.Asin(aF); }
        public static float Acos(float aF) { return (float)Math.Acos(aF); }
        public static float Atan(float aF) { return (float)Math.Atan(aF); }
        public static float Atan2(float aY, float aX) { return (float)Math.Atan2(aY, aX); }
        public static float Sqrt(float aF) { return (float)Math.Sqrt(aF); }
        public static float Abs(float aF) { return Math.Abs(aF); }
        public static int Abs(int aI) { return Math.Abs(aI); }
        public static float Min(float aA, float aB) { return aA < aB ? aA : aB; }
        public static int Min(int aA, int aB) { return aA < aB ? aA : aB; }
        /// <summary>
        /// An empty array throws IndexOutOfRangeException in this stub, unlike Unity, whose
        /// Mathf.Min returns 0 for no values.
        /// </summary>
        public static float Min(params float[] aValues) { float lR = aValues[0]; foreach (float lV in aValues) { if (lV < lR) lR = lV; } return lR; }
        public static float Max(float aA, float aB) { return aA > aB ? aA : aB; }
        public static int Max(int aA, int aB) { return aA > aB ? aA : aB; }
        /// <summary>
        /// An empty array throws IndexOutOfRangeException in this stub, unlike Unity, whose
        /// Mathf.Max returns 0 for no values.
        /// </summary>
        public static float Max(params float[] aValues) { float lR = aValues[0]; foreach (float lV in aValues) { if (lV > lR) lR = lV; } return lR; }
        public static float Pow(float aF, float aP) { return (float)Math.Pow(aF, aP); }
        public static float Exp(float aP) { return (float)Math.Exp(aP); }
        public static float Log(float aF) { return (float)Math.Log(aF); }
        public static float Log(float aF, float aP) { return (float)Math.Log(aF, aP); }
        public static float Log10(float aF) { return (float)Math.Log10(aF); }
        public static float Ceil(float aF) { return (float)Math.Ceiling(aF); }
        public static float Floor(float aF) { return (float)Math.Floor(aF); }
        public static float Round(float aF) { return (float)Math.Round(aF, MidpointRounding.ToEven); }
        public static int CeilToInt(float aF) { return (int)Math.Ceiling(aF); }
        public static int FloorToInt(float aF) { return (int)Math.Floor(aF); }
        public static int RoundToInt(float aF) { return (int)Math.Round(aF, MidpointRounding.ToEven); }
        public static float Sign(float aF) { return aF >= 0f ? 1f : -1f; }
        public static float Clamp(float aValue, float aMin, float aMax) { return aValue < aMin ? aMin : aValue > aMax ? aMax : aValue; }
        public static int Clamp(int aValue, int aMin, int aMax) { return aValue < aMin ? aMin : aValue > aMax ? aMax : aValue; }
        public static float Clamp01(float aValue) { return aValue < 0f ? 0f : aValue > 1f ? 1f : aValue; }
        public static float Lerp(float aA, float aB, float aT) { return aA + (aB - aA) * Clamp01(aT); }
        public static float LerpUnclamped(float aA, float aB, float aT) { return aA + (aB - aA) * aT; }
        public static float Repeat(float aT, float aLength) { return Clamp(aT - Floor(aT / aLength) * aLength, 0f, aLength); }

        public static bool Approximately(float aA, float aB)
        {
            return Math.Abs(aB - aA) < Math.Max(1E-06f * Math.Max(Math.Abs(aA), Math.Abs(aB)), Epsilon * 8f);
        }

        public static float MoveTowards(float aCurrent, float aTarget, float aMaxDelta)
        {
            return Math.Abs(aTarget - aCurrent) <= aMaxDelta ? aTarget : aCurrent + Sign(aTarget - aCurrent) * aMaxDelta;
        }

        public static float DeltaAngle(float aCurrent, float aTarget)
        {
            float lDelta = Repeat(aTarget - aCurrent, 360f);
            return lDelta > 180f ? lDelta - 360f : lDelta;
        }
    }

    [Serializable]
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float aR, float aG, float aB, float aA)
        {
            r = aR;
            g = aG;
            b = aB;
            a = aA;
        }

        public Color(float aR, float aG, float aB)
        {
            r = aR;
            g = aG;
            b = aB;
            a = 1f;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
        public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

        /// <summary>
        /// In this stub, any index other than 0, 1 or 2 reads or writes alpha. Unity's Color
        /// indexer throws IndexOutOfRangeException for an index outside 0 to 3.
        /// </summary>
        public float this[int aIndex]
        {
            get { return aIndex == 0 ? r : aIndex == 1 ? g : aIndex == 2 ? b : a; }
            set { if (aIndex == 0) r = value; else if (aIndex == 1) g = value; else if (aIndex == 2) b = value; else a = value; }
        }

        public static Color Lerp(Color aA, Color aB, float aT)
        {
            aT = Mathf.Clamp01(aT);
            return new Color(aA.r + (aB.r - aA.r) * aT, aA.g + (aB.g - aA.g) * aT, aA.b + (aB.b - aA.b) * aT, aA.a + (aB.a - aA.a) * aT);
        }

        public static Color operator +(Color aA, Color aB) { return new Color(aA.r + aB.r, aA.g + aB.g, aA.b + aB.b, aA.a + aB.a); }
        public static Color operator -(Color aA, Color aB) { return new Color(aA.r - aB.r, aA.g - aB.g, aA.b - aB.b, aA.a - aB.a); }
        public static Color operator *(Color aA, Color aB) { return new Color(aA.r * aB.r, aA.g * aB.g, aA.b * aB.b, aA.a * aB.a); }
        public static Color operator *(Color aA, float aB) { return new Color(aA.r * aB, aA.g * aB, aA.b * aB, aA.a * aB); }
        public static Color operator *(float aB, Color aA) { return new Color(aA.r * aB, aA.g * aB, aA.b * aB, aA.a * aB); }
        public static Color operator /(Color aA, float aB) { return new Color(aA.r / aB, aA.g / aB, aA.b / aB, aA.a / aB); }
        public static bool operator ==(Color aA, Color aB) { return new Vector4(aA.r - aB.r, aA.g - aB.g, aA.b - aB.b, aA.a - aB.a).magnitude < 1e-5f; }
        public static bool operator !=(Color aA, Color aB) { return !(aA == aB); }
        public static implicit operator Vector4(Color aC) { return new Vector4(aC.r, aC.g, aC.b, aC.a); }
        public static implicit operator Color(Vector4 aV) { return new Color(aV.x, aV.y, aV.z, aV.w); }

        public bool Equals(Color aOther) { return r.Equals(aOther.r) && g.Equals(aOther.g) && b.Equals(aOther.b) && a.Equals(aOther.a); }
        public override bool Equals(object aOther) { return aOther is Color lC && Equals(lC); }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
        public override string ToString() { return string.Format(Vector3.Culture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    [Serializable]
    public struct Color32 : IEquatable<Color32>
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte aR, byte aG, byte aB, byte aA)
        {
            r = aR;
            g = aG;
            b = aB;
            a = aA;
        }

        public static implicit operator Color(Color32 aC) { return new Color(aC.r / 255f, aC.g / 255f, aC.b / 255f, aC.a / 255f); }

        public static implicit operator Color32(Color aC)
        {
            return new Color32(ToByte(aC.r), ToByte(aC.g), ToByte(aC.b), ToByte(aC.a));
        }

        private static byte ToByte(float aF)
        {
            return (byte)Math.Round(Mathf.Clamp01(aF) * 255f);
        }

        public bool Equals(Color32 aOther) { return r == aOther.r && g == aOther.g && b == aOther.b && a == aOther.a; }
        public override bool Equals(object aOther) { return aOther is Color32 lC && Equals(lC); }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    [Serializable]
    public struct Bounds : IEquatable<Bounds>
    {
        private Vector3 mCenter;
        private Vector3 mExtents;

        public Bounds(Vector3 aCenter, Vector3 aSize)
        {
            mCenter = aCenter;
            mExtents = aSize * 0.5f;
        }

        public Vector3 center { get { return mCenter; } set { mCenter = value; } }
        public Vector3 extents { get { return mExtents; } set { mExtents = value; } }
        public Vector3 size { get { return mExtents * 2f; } set { mExtents = value * 0.5f; } }
        public Vector3 min { get { return mCenter - mExtents; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return mCenter + mExtents; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 aMin, Vector3 aMax)
        {
            mExtents = (aMax - aMin) * 0.5f;
            mCenter = aMin + mExtents;
        }

        public void Encapsulate(Vector3 aPoint)
        {
            SetMinMax(Vector3.Min(min, aPoint), Vector3.Max(max, aPoint));
        }

        public void Encapsulate(Bounds aBounds)
        {
            Encapsulate(aBounds.min);
            Encapsulate(aBounds.max);
        }

        public void Expand(float aAmount)
        {
            mExtents += new Vector3(aAmount, aAmount, aAmount) * 0.5f;
        }

        public void Expand(Vector3 aAmount)
        {
            mExtents += aAmount * 0.5f;
        }

        public bool Contains(Vector3 aPoint)
        {
            Vector3 lMin = min;
            Vector3 lMax = max;
            return aPoint.x >= lMin.x && aPoint.x <= lMax.x && aPoint.y >= lMin.y && aPoint.y <= lMax.y && aPoint.z >= lMin.z && aPoint.z <= lMax.z;
        }

        public bool Intersects(Bounds aOther)
        {
            Vector3 lMin = min, lMax = max, lOMin = aOther.min, lOMax = aOther.max;
            return lMin.x <= lOMax.x && lMax.x >= lOMin.x && lMin.y <= lOMax.y && lMax.y >= lOMin.y && lMin.z <= lOMax.z && lMax.z >= lOMin.z;
        }

        public Vector3 ClosestPoint(Vector3 aPoint)
        {
            return Vector3.Min(Vector3.Max(aPoint, min), max);
        }

        public static bool operator ==(Bounds aA, Bounds aB) { return aA.mCenter == aB.mCenter && aA.mExtents == aB.mExtents; }
        public static bool operator !=(Bounds aA, Bounds aB) { return !(aA == aB); }

        public bool Equals(Bounds aOther) { return mCenter.Equals(aOther.mCenter) && mExtents.Equals(aOther.mExtents); }
        public override bool Equals(object aOther) { return aOther is Bounds lB && Equals(lB); }
        public override int GetHashCode() { return HashCode.Combine(mCenter, mExtents); }
        public override string ToString() { return "Center: " + mCenter + ", Extents: " + mExtents; }
    }

    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        private float mX;
        private float mY;
        private float mWidth;
        private float mHeight;

        public Rect(float aX, float aY, float aWidth, float aHeight)
        {
            mX = aX;
            mY = aY;
            mWidth = aWidth;
            mHeight = aHeight;
        }

        public Rect(Vector2 aPosition, Vector2 aSize) : this(aPosition.x, aPosition.y, aSize.x, aSize.y)
        {
        }

        public static Rect zero { get { return new Rect(0f, 0f, 0f, 0f); } }

        public float x { get { return mX; } set { mX = value; } }
        public float y { get { return mY; } set { mY = value; } }
        public float width { get { return mWidth; } set { mWidth = value; } }
        public float height { get { return mHeight; } set { mHeight = value; } }
        public Vector2 position { get { return new Vector2(mX, mY); } set { mX = value.x; mY = value.y; } }
        public Vector2 size { get { return new Vector2(mWidth, mHeight); } set { mWidth = value.x; mHeight = value.y; } }
        public Vector2 center { get { return new Vector2(mX + mWidth / 2f, mY + mHeight / 2f); } set { mX = value.x - mWidth / 2f; mY = value.y - mHeight / 2f; } }
        public Vector2 min { get { return new Vector2(xMin, yMin); } }
        public Vector2 max { get { return new Vector2(xMax, yMax); } }
        /// <summary>
        /// For a negative width these edges differ from Unity. Here xMin and xMax give the smaller
        /// and the larger edge, while Unity's xMin is the stored x and its xMax is x plus width:
        /// with x 10 and width -4, this stub gives 6 and 10 and Unity gives 10 and 6. So the
        /// setters, which read the opposite edge, and Contains, which here accepts points in a rect
        /// of negative size while Unity's one-argument Contains rejects them, also behave
        /// differently. The same holds for y and height.
        /// </summary>
        public float xMin { get { return Math.Min(mX, mX + mWidth); } set { float lOld = xMax; mX = value; mWidth = lOld - mX; } }
        public float yMin { get { return Math.Min(mY, mY + mHeight); } set { float lOld = yMax; mY = value; mHeight = lOld - mY; } }
        public float xMax { get { return Math.Max(mX, mX + mWidth); } set { mWidth = value - mX; } }
        public float yMax { get { return Math.Max(mY, mY + mHeight); } set { mHeight = value - mY; } }

        public bool Contains(Vector2 aPoint)
        {
            return aPoint.x >= xMin && aPoint.x < xMax && aPoint.y >= yMin && aPoint.y < yMax;
        }

        public bool Contains(Vector3 aPoint)
        {
            return Contains(new Vector2(aPoint.x, aPoint.y));
        }

        public static bool operator ==(Rect aA, Rect aB) { return aA.Equals(aB); }
        public static bool operator !=(Rect aA, Rect aB) { return !aA.Equals(aB); }

        public bool Equals(Rect aOther) { return mX.Equals(aOther.mX) && mY.Equals(aOther.mY) && mWidth.Equals(aOther.mWidth) && mHeight.Equals(aOther.mHeight); }
        public override bool Equals(object aOther) { return aOther is Rect lR && Equals(lR); }
        public override int GetHashCode() { return HashCode.Combine(mX, mY, mWidth, mHeight); }
        public override string ToString() { return string.Format(Vector3.Culture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", mX, mY, mWidth, mHeight); }
    }

    public struct Ray
    {
        private Vector3 mOrigin;
        private Vector3 mDirection;

        public Ray(Vector3 aOrigin, Vector3 aDirection)
        {
            mOrigin = aOrigin;
            mDirection = aDirection.normalized;
        }

        public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
        public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }

        public Vector3 GetPoint(float aDistance)
        {
            return mOrigin + mDirection * aDistance;
        }

        public override string ToString() { return "Origin: " + mOrigin + ", Dir: " + mDirection; }
    }

    public struct Plane
    {
        private Vector3 mNormal;
        private float mDistance;

        public Plane(Vector3 aNormal, Vector3 aPoint)
        {
            mNormal = aNormal.normalized;
            mDistance = -Vector3.Dot(mNormal, aPoint);
        }

        public Plane(Vector3 aNormal, float aDistance)
        {
            mNormal = aNormal.normalized;
            mDistance = aDistance;
        }

        public Vector3 normal { get { return mNormal; } set { mNormal = value; } }
        public float distance { get { return mDistance; } set { mDistance = value; } }

        public float GetDistanceToPoint(Vector3 aPoint)
        {
            return Vector3.Dot(mNormal, aPoint) + mDistance;
        }

        public bool Raycast(Ray aRay, out float aEnter)
        {
            float lDen = Vector3.Dot(aRay.direction, mNormal);
            float lNum = -Vector3.Dot(aRay.origin, mNormal) - mDistance;
            if (Mathf.Approximately(lDen, 0f))
            {
                aEnter = 0f;
                return false;
            }
            aEnter = lNum / lDen;
            return aEnter > 0f;
        }
    }

    [Serializable]
    public struct LayerMask
    {
        // The built-in layers and the project's own (its tag manager's layers 9 and 28-30, as HumanoidBehaviours.LookAtLayers numbers them).
        private static readonly string[] sNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "Magnify",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "LOOK_AT_UI", "LOOK_AT_3D", "LOOK_AT_3D_CARDBOARD" };

        private int mMask;

        public int value { get { return mMask; } set { mMask = value; } }

        public static implicit operator int(LayerMask aMask) { return aMask.mMask; }
        public static implicit operator LayerMask(int aMask) { LayerMask lM = new LayerMask(); lM.mMask = aMask; return lM; }

        public static int NameToLayer(string aName)
        {
            return string.IsNullOrEmpty(aName) ? -1 : Array.IndexOf(sNames, aName);
        }
    }
}
