// Stand-in for Photon.Pun.MonoBehaviourPunCallbacks (Photon PUN 2): the callbacks PhotonNetwork delivers to every enabled one in the scene.
using System.Collections.Generic;
using Photon.Realtime;

namespace Photon.Pun
{
    public class MonoBehaviourPunCallbacks : MonoBehaviourPun
    {
        public virtual void OnConnectedToMaster()
        {
        }

        public virtual void OnJoinedLobby()
        {
        }

        public virtual void OnRoomListUpdate(List<RoomInfo> aRoomList)
        {
        }

        public virtual void OnCreatedRoom()
        {
        }

        public virtual void OnJoinedRoom()
        {
        }

        public virtual void OnLeftRoom()
        {
        }

        public virtual void OnDisconnected(DisconnectCause aCause)
        {
        }
    }
}
