/*
 * A serializable three-float record with public X, Y and Z fields.
 */
using System;

[Serializable]
public class SerializableVector3
{
    public float X;
    public float Y;
    public float Z;
}
