/*
 * A serializable pair of floats, with lower-case field names unlike the other records.
 */
using System;

[Serializable]
public class SerializableVector2
{
    public float x;
    public float y;
}
