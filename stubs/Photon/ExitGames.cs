// Stand-in for the ExitGames.Client.Photon namespace (Photon client library): src only names it in using lines.
namespace ExitGames.Client.Photon
{
    internal class NamespaceMarker
    {
    }
}
