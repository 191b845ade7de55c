/*
 * A serializable record of four floats; box offsets read only X, Y and Z.
 */
using System;

[Serializable]
public class SerializableQuaternion
{
    public float X;
    public float Y;
    public float Z;
    public float MatrixNum;
}
