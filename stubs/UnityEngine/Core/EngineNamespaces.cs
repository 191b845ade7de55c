// Stand-in for the engine namespaces that src only names in using lines (UnityEngine.AI, UnityEngine.Assertions, Unity.Collections.LowLevel.Unsafe): each is declared with an empty internal marker.
namespace UnityEngine.AI
{
    internal class NamespaceMarker
    {
    }
}

namespace UnityEngine.Assertions
{
    internal class NamespaceMarker
    {
    }
}

namespace Unity.Collections.LowLevel.Unsafe
{
    internal class NamespaceMarker
    {
    }
}
