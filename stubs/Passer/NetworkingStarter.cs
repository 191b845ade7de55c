// Stand-in for Passer.NetworkingStarter (Humanoid Control networking): StartClient connects the Photon stand-in, joins the lobby and joins or creates the room.
using Photon.Pun;
using Photon.Realtime;

namespace Passer
{
    public class NetworkingStarter : MonoBehaviourPunCallbacks
    {
        public enum Role
        {
            Host
        }

        private bool mStarting;

        public Role role;
        public string roomName;
        public string lobbyName;

        public void StartClient()
        {
            mStarting = PhotonNetwork.ConnectUsingSettings();
        }

        public override void OnConnectedToMaster()
        {
            if (mStarting)
            {
                PhotonNetwork.JoinLobby(new TypedLobby(lobbyName, LobbyType.Default));
            }
        }

        public override void OnJoinedLobby()
        {
            if (mStarting)
            {
                PhotonNetwork.JoinOrCreateRoom(roomName, new RoomOptions(), new TypedLobby(lobbyName, LobbyType.Default));
            }
        }

        public override void OnJoinedRoom()
        {
            mStarting = false;
        }

        public override void OnDisconnected(DisconnectCause aCause)
        {
            mStarting = false;
        }
    }
}
