using UnityEngine;

public class ObjectFactory
{
    public ObjectFactory() { }
}
