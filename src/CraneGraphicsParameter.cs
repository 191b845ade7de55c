/*
 * Parameter holding a GraphicsSubClass reference; that class declares no members of its own.
 */
using UnityEngine;

public class CraneGraphicsParameter : AbstractParameter
{
    public GraphicsSubClass GraphicsData;
    public CraneGraphicsParameter()
    {
    }
}

public class GraphicsSubClass
{
    public GraphicsSubClass()
    {
    }
}
