// Stand-in for namespaces that src only names in using lines (RootMotion.FinalIK, CreativeSpore.SuperTilemapEditor, TPose, TranscriptHandler, ComponentBind): each is declared with an empty internal marker.
namespace RootMotion.FinalIK
{
    internal class NamespaceMarker
    {
    }
}

namespace CreativeSpore.SuperTilemapEditor
{
    internal class NamespaceMarker
    {
    }
}

namespace TPose
{
    internal class NamespaceMarker
    {
    }
}

namespace TranscriptHandler
{
    internal class NamespaceMarker
    {
    }
}

namespace ComponentBind
{
    internal class NamespaceMarker
    {
    }
}
