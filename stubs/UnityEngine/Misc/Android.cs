// Stand-in for the UnityEngine.Android namespace (Unity engine), which src only names in a using line.
namespace UnityEngine.Android
{
    internal class NamespaceMarker
    {
    }
}
