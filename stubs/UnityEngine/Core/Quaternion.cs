// Stand-in for UnityEngine.Quaternion and Matrix4x4 (Unity engine): real rotation math, left-handed, Euler order Z then X then Y.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float aX, float aY, float aZ, float aW)
        {
            x = aX;
            y = aY;
            z = aZ;
            w = aW;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public Vector3 eulerAngles
        {
            get { return ToEuler(this); }
            set { this = Euler(value); }
        }

        public Quaternion normalized { get { return Normalize(this); } }

        public void Set(float aX, float aY, float aZ, float aW)
        {
            x = aX;
            y = aY;
            z = aZ;
            w = aW;
        }

        public void SetLookRotation(Vector3 aForward, Vector3 aUp)
        {
            this = LookRotation(aForward, aUp);
        }

        public void SetLookRotation(Vector3 aForward)
        {
            this = LookRotation(aForward, Vector3.up);
        }

        public static Quaternion Normalize(Quaternion aQ)
        {
            float lMag = (float)Math.Sqrt(Dot(aQ, aQ));
            if (lMag < 1e-12f)
            {
                return identity;
            }
            return new Quaternion(aQ.x / lMag, aQ.y / lMag, aQ.z / lMag, aQ.w / lMag);
        }

        public static float Dot(Quaternion aA, Quaternion aB)
        {
            return aA.x * aB.x + aA.y * aB.y + aA.z * aB.z + aA.w * aB.w;
        }

        public static Quaternion AngleAxis(float aAngle, Vector3 aAxis)
        {
            Vector3 lAxis = aAxis.normalized;
            double lHalf = aAngle * Mathf.Deg2Rad * 0.5;
            float lS = (float)Math.Sin(lHalf);
            return new Quaternion(lAxis.x * lS, lAxis.y * lS, lAxis.z * lS, (float)Math.Cos(lHalf));
        }

        public static Quaternion Euler(float aX, float aY, float aZ)
        {
            return AngleAxis(aY, Vector3.up) * AngleAxis(aX, Vector3.right) * AngleAxis(aZ, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 aEuler)
        {
            return Euler(aEuler.x, aEuler.y, aEuler.z);
        }

        private static Vector3 ToEuler(Quaternion aQ)
        {
            Quaternion lQ = Normalize(aQ);
            float lX = lQ.x, lY = lQ.y, lZ = lQ.z, lW = lQ.w;
            float lM12 = 2f * (lY * lZ - lX * lW);
            float lM02 = 2f * (lX * lZ + lY * lW);
            float lM22 = 1f - 2f * (lX * lX + lY * lY);
            float lM10 = 2f * (lX * lY + lZ * lW);
            float lM11 = 1f - 2f * (lX * lX + lZ * lZ);
            float lM00 = 1f - 2f * (lY * lY + lZ * lZ);
            float lM20 = 2f * (lX * lZ - lY * lW);
            double lEx, lEy, lEz;
            if (Math.Abs(lM12) < 0.99999f)
            {
                lEx = Math.Asin(-lM12);
                lEy = Math.Atan2(lM02, lM22);
                lEz = Math.Atan2(lM10, lM11);
            }
            else
            {
                lEx = lM12 < 0f ? Math.PI * 0.5 : -Math.PI * 0.5;
                lEy = Math.Atan2(-lM20, lM00);
                lEz = 0.0;
            }
            return new Vector3(Wrap(lEx), Wrap(lEy), Wrap(lEz));
        }

        private static float Wrap(double aRad)
        {
            double lDeg = aRad * (180.0 / Math.PI);
            lDeg %= 360.0;
            if (lDeg < 0.0)
            {
                lDeg += 360.0;
            }
            float lResult = (float)lDeg;
            return lResult > 359.9999f ? 0f : lResult;
        }

        internal static Quaternion FromBasis(Vector3 aRight, Vector3 aUp, Vector3 aForward)
        {
            float lM00 = aRight.x, lM10 = aRight.y, lM20 = aRight.z;
            float lM01 = aUp.x, lM11 = aUp.y, lM21 = aUp.z;
            float lM02 = aForward.x, lM12 = aForward.y, lM22 = aForward.z;
            float lTrace = lM00 + lM11 + lM22;
            Quaternion lQ;
            if (lTrace > 0f)
            {
                float lS = (float)Math.Sqrt(lTrace + 1f) * 2f;
                lQ = new Quaternion((lM21 - lM12) / lS, (lM02 - lM20) / lS, (lM10 - lM01) / lS, 0.25f * lS);
            }
            else if (lM00 > lM11 && lM00 > lM22)
            {
                float lS = (float)Math.Sqrt(1f + lM00 - lM11 - lM22) * 2f;
                lQ = new Quaternion(0.25f * lS, (lM01 + lM10) / lS, (lM02 + lM20) / lS, (lM21 - lM12) / lS);
            }
            else if (lM11 > lM22)
            {
                float lS = (float)Math.Sqrt(1f + lM11 - lM00 - lM22) * 2f;
                lQ = new Quaternion((lM01 + lM10) / lS, 0.25f * lS, (lM12 + lM21) / lS, (lM02 - lM20) / lS);
            }
            else
            {
                float lS = (float)Math.Sqrt(1f + lM22 - lM00 - lM11) * 2f;
                lQ = new Quaternion((lM02 + lM20) / lS, (lM12 + lM21) / lS, 0.25f * lS, (lM10 - lM01) / lS);
            }
            return Normalize(lQ);
        }

        public static Quaternion LookRotation(Vector3 aForward, Vector3 aUp)
        {
            Vector3 lForward = aForward.normalized;
            // A zero forward gives identity silently here. Unity also returns identity but logs
            // that the look rotation viewing vector is zero.
            if (lForward.sqrMagnitude < 1e-10f)
            {
                return identity;
            }
            Vector3 lRight = Vector3.Cross(aUp, lForward);
            if (lRight.sqrMagnitude < 1e-10f)
            {
                return FromToRotation(Vector3.forward, lForward);
            }
            lRight = lRight.normalized;
            Vector3 lUp = Vector3.Cross(lForward, lRight);
            return FromBasis(lRight, lUp, lForward);
        }

        public static Quaternion LookRotation(Vector3 aForward)
        {
            return LookRotation(aForward, Vector3.up);
        }

        public static Quaternion FromToRotation(Vector3 aFrom, Vector3 aTo)
        {
            Vector3 lFrom = aFrom.normalized;
            Vector3 lTo = aTo.normalized;
            float lDot = Mathf.Clamp(Vector3.Dot(lFrom, lTo), -1f, 1f);
            if (lDot > 0.999999f)
            {
                return identity;
            }
            if (lDot < -0.999999f)
            {
                Vector3 lAxis = Vector3.Cross(Vector3.right, lFrom);
                if (lAxis.sqrMagnitude < 1e-6f)
                {
                    lAxis = Vector3.Cross(Vector3.up, lFrom);
                }
                return AngleAxis(180f, lAxis);
            }
            return AngleAxis((float)Math.Acos(lDot) * Mathf.Rad2Deg, Vector3.Cross(lFrom, lTo));
        }

        public static Quaternion Inverse(Quaternion aQ)
        {
            float lSq = Dot(aQ, aQ);
            if (lSq < 1e-12f)
            {
                return identity;
            }
            return new Quaternion(-aQ.x / lSq, -aQ.y / lSq, -aQ.z / lSq, aQ.w / lSq);
        }

        public static float Angle(Quaternion aA, Quaternion aB)
        {
            // Both inputs are normalized first in this stub, while Unity's Angle takes the dot of
            // the raw values, so the two give different results for quaternions that are not unit
            // length.
            float lDot = Math.Min(Math.Abs(Dot(Normalize(aA), Normalize(aB))), 1f);
            return lDot > 0.999999f ? 0f : (float)Math.Acos(lDot) * 2f * Mathf.Rad2Deg;
        }

        public static Quaternion LerpUnclamped(Quaternion aA, Quaternion aB, float aT)
        {
            if (Dot(aA, aB) < 0f)
            {
                aB = new Quaternion(-aB.x, -aB.y, -aB.z, -aB.w);
            }
            return Normalize(new Quaternion(aA.x + (aB.x - aA.x) * aT, aA.y + (aB.y - aA.y) * aT, aA.z + (aB.z - aA.z) * aT, aA.w + (aB.w - aA.w) * aT));
        }

        public static Quaternion Lerp(Quaternion aA, Quaternion aB, float aT)
        {
            return LerpUnclamped(aA, aB, Mathf.Clamp01(aT));
        }

        public static Quaternion SlerpUnclamped(Quaternion aA, Quaternion aB, float aT)
        {
            aA = Normalize(aA);
            aB = Normalize(aB);
            float lDot = Dot(aA, aB);
            if (lDot < 0f)
            {
                aB = new Quaternion(-aB.x, -aB.y, -aB.z, -aB.w);
                lDot = -lDot;
            }
            if (lDot > 0.9995f)
            {
                return LerpUnclamped(aA, aB, aT);
            }
            double lTheta = Math.Acos(lDot);
            double lSin = Math.Sin(lTheta);
            float lWa = (float)(Math.Sin((1.0 - aT) * lTheta) / lSin);
            float lWb = (float)(Math.Sin(aT * lTheta) / lSin);
            return new Quaternion(aA.x * lWa + aB.x * lWb, aA.y * lWa + aB.y * lWb, aA.z * lWa + aB.z * lWb, aA.w * lWa + aB.w * lWb);
        }

        public static Quaternion Slerp(Quaternion aA, Quaternion aB, float aT)
        {
            return SlerpUnclamped(aA, aB, Mathf.Clamp01(aT));
        }

        public static Quaternion operator *(Quaternion aA, Quaternion aB)
        {
            return new Quaternion(
                aA.w * aB.x + aA.x * aB.w + aA.y * aB.z - aA.z * aB.y,
                aA.w * aB.y + aA.y * aB.w + aA.z * aB.x - aA.x * aB.z,
                aA.w * aB.z + aA.z * aB.w + aA.x * aB.y - aA.y * aB.x,
                aA.w * aB.w - aA.x * aB.x - aA.y * aB.y - aA.z * aB.z);
        }

        public static Vector3 operator *(Quaternion aQ, Vector3 aV)
        {
            Vector3 lU = new Vector3(aQ.x, aQ.y, aQ.z);
            Vector3 lT = 2f * Vector3.Cross(lU, aV);
            return aV + aQ.w * lT + Vector3.Cross(lU, lT);
        }

        public static bool operator ==(Quaternion aA, Quaternion aB) { return Dot(aA, aB) > 0.999999f; }
        public static bool operator !=(Quaternion aA, Quaternion aB) { return !(aA == aB); }

        public bool Equals(Quaternion aOther) { return x.Equals(aOther.x) && y.Equals(aOther.y) && z.Equals(aOther.z) && w.Equals(aOther.w); }
        public override bool Equals(object aOther) { return aOther is Quaternion lQ && Equals(lQ); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
        public override string ToString() { return string.Format(Vector3.Culture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w); }
    }

    [Serializable]
    public struct Matrix4x4 : IEquatable<Matrix4x4>
    {
        public float m00, m10, m20, m30;
        public float m01, m11, m21, m31;
        public float m02, m12, m22, m32;
        public float m03, m13, m23, m33;

        public static Matrix4x4 identity
        {
            get
            {
                Matrix4x4 lM = new Matrix4x4();
                lM.m00 = lM.m11 = lM.m22 = lM.m33 = 1f;
                return lM;
            }
        }

        public static Matrix4x4 zero { get { return new Matrix4x4(); } }

        public float this[int aRow, int aColumn]
        {
            get { return this[aRow + aColumn * 4]; }
            set { this[aRow + aColumn * 4] = value; }
        }

        /// <summary>
        /// In this stub, any index outside 0 to 14, negative ones included, reads m33, and the
        /// setter writes m33. Unity's Matrix4x4 indexer throws IndexOutOfRangeException outside 0
        /// to 15.
        /// </summary>
        public float this[int aIndex]
        {
            get
            {
                switch (aIndex)
                {
                    case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
                    case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
                    case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
                    case 12: return m03; case 13: return m13; case 14: return m23; default: return m33;
                }
            }
            set
            {
                switch (aIndex)
                {
                    case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
                    case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
                    case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
                    case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; default: m33 = value; break;
                }
            }
        }

        public Vector4 GetColumn(int aIndex) { return new Vector4(this[0, aIndex], this[1, aIndex], this[2, aIndex], this[3, aIndex]); }
        public Vector4 GetRow(int aIndex) { return new Vector4(this[aIndex, 0], this[aIndex, 1], this[aIndex, 2], this[aIndex, 3]); }

        public static Matrix4x4 TRS(Vector3 aPos, Quaternion aRot, Vector3 aScale)
        {
            Vector3 lX = aRot * new Vector3(aScale.x, 0f, 0f);
            Vector3 lY = aRot * new Vector3(0f, aScale.y, 0f);
            Vector3 lZ = aRot * new Vector3(0f, 0f, aScale.z);
            Matrix4x4 lM = new Matrix4x4();
            lM.m00 = lX.x; lM.m10 = lX.y; lM.m20 = lX.z;
            lM.m01 = lY.x; lM.m11 = lY.y; lM.m21 = lY.z;
            lM.m02 = lZ.x; lM.m12 = lZ.y; lM.m22 = lZ.z;
            lM.m03 = aPos.x; lM.m13 = aPos.y; lM.m23 = aPos.z;
            lM.m33 = 1f;
            return lM;
        }

        public static Matrix4x4 Translate(Vector3 aPos) { return TRS(aPos, Quaternion.identity, Vector3.one); }
        public static Matrix4x4 Rotate(Quaternion aRot) { return TRS(Vector3.zero, aRot, Vector3.one); }
        public static Matrix4x4 Scale(Vector3 aScale) { return TRS(Vector3.zero, Quaternion.identity, aScale); }

        public Vector3 MultiplyPoint3x4(Vector3 aP)
        {
            return new Vector3(
                m00 * aP.x + m01 * aP.y + m02 * aP.z + m03,
                m10 * aP.x + m11 * aP.y + m12 * aP.z + m13,
                m20 * aP.x + m21 * aP.y + m22 * aP.z + m23);
        }

        public Vector3 MultiplyVector(Vector3 aV)
        {
            return new Vector3(
                m00 * aV.x + m01 * aV.y + m02 * aV.z,
                m10 * aV.x + m11 * aV.y + m12 * aV.z,
                m20 * aV.x + m21 * aV.y + m22 * aV.z);
        }

        public Matrix4x4 transpose
        {
            get
            {
                Matrix4x4 lR = new Matrix4x4();
                for (int lRow = 0; lRow < 4; lRow++)
                {
                    for (int lCol = 0; lCol < 4; lCol++)
                    {
                        lR[lRow, lCol] = this[lCol, lRow];
                    }
                }
                return lR;
            }
        }

        public Matrix4x4 inverse
        {
            get
            {
                double[,] lA = new double[4, 8];
                for (int lRow = 0; lRow < 4; lRow++)
                {
                    for (int lCol = 0; lCol < 4; lCol++)
                    {
                        lA[lRow, lCol] = this[lRow, lCol];
                    }
                    lA[lRow, lRow + 4] = 1.0;
                }
                for (int lCol = 0; lCol < 4; lCol++)
                {
                    int lPivot = lCol;
                    for (int lRow = lCol + 1; lRow < 4; lRow++)
                    {
                        if (Math.Abs(lA[lRow, lCol]) > Math.Abs(lA[lPivot, lCol]))
                        {
                            lPivot = lRow;
                        }
                    }
                    if (Math.Abs(lA[lPivot, lCol]) < 1e-12)
                    {
                        return zero;
                    }
                    for (int lK = 0; lK < 8; lK++)
                    {
                        double lTmp = lA[lCol, lK];
                        lA[lCol, lK] = lA[lPivot, lK];
                        lA[lPivot, lK] = lTmp;
                    }
                    double lDiv = lA[lCol, lCol];
                    for (int lK = 0; lK < 8; lK++)
                    {
                        lA[lCol, lK] /= lDiv;
                    }
                    for (int lRow = 0; lRow < 4; lRow++)
                    {
                        if (lRow != lCol)
                        {
                            double lF = lA[lRow, lCol];
                            for (int lK = 0; lK < 8; lK++)
                            {
                                lA[lRow, lK] -= lF * lA[lCol, lK];
                            }
                        }
                    }
                }
                Matrix4x4 lR = new Matrix4x4();
                for (int lRow = 0; lRow < 4; lRow++)
                {
                    for (int lCol = 0; lCol < 4; lCol++)
                    {
                        lR[lRow, lCol] = (float)lA[lRow, lCol + 4];
                    }
                }
                return lR;
            }
        }

        public static Matrix4x4 operator *(Matrix4x4 aA, Matrix4x4 aB)
        {
            Matrix4x4 lR = new Matrix4x4();
            for (int lRow = 0; lRow < 4; lRow++)
            {
                for (int lCol = 0; lCol < 4; lCol++)
                {
                    float lSum = 0f;
                    for (int lK = 0; lK < 4; lK++)
                    {
                        lSum += aA[lRow, lK] * aB[lK, lCol];
                    }
                    lR[lRow, lCol] = lSum;
                }
            }
            return lR;
        }

        public static Vector4 operator *(Matrix4x4 aM, Vector4 aV)
        {
            return new Vector4(
                aM.m00 * aV.x + aM.m01 * aV.y + aM.m02 * aV.z + aM.m03 * aV.w,
                aM.m10 * aV.x + aM.m11 * aV.y + aM.m12 * aV.z + aM.m13 * aV.w,
                aM.m20 * aV.x + aM.m21 * aV.y + aM.m22 * aV.z + aM.m23 * aV.w,
                aM.m30 * aV.x + aM.m31 * aV.y + aM.m32 * aV.z + aM.m33 * aV.w);
        }

        /// <summary>
        /// In this stub, == compares all 16 elements exactly. Unity's == compares the four columns
        /// as Vector4 values with its small tolerance, so two matrices that differ only by rounding
        /// are equal there but unequal here.
        /// </summary>
        public static bool operator ==(Matrix4x4 aA, Matrix4x4 aB) { return aA.Equals(aB); }
        public static bool operator !=(Matrix4x4 aA, Matrix4x4 aB) { return !aA.Equals(aB); }

        public bool Equals(Matrix4x4 aOther)
        {
            for (int lI = 0; lI < 16; lI++)
            {
                if (!this[lI].Equals(aOther[lI]))
                {
                    return false;
                }
            }
            return true;
        }

        public override bool Equals(object aOther) { return aOther is Matrix4x4 lM && Equals(lM); }
        public override int GetHashCode() { return HashCode.Combine(GetColumn(0), GetColumn(1), GetColumn(2), GetColumn(3)); }
        public override string ToString() { return GetRow(0) + "\n" + GetRow(1) + "\n" + GetRow(2) + "\n" + GetRow(3); }
    }
}
