/*
 * On joining a Photon room, spawns the networked IXTELIXPlayer prefab at the origin unless the
 * humanoid manager already has a local player, and passes room list updates to GameStateManager.
 */
using Photon.Pun;
using Photon.Realtime;
using System.Collections.Generic;
using UnityEngine;

public class PunPlayerManager : MonoBehaviourPunCallbacks
{
	public GameObject player;

    bool isInit;

    #region Public Methods

    public void Init()
    {
        if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer() == null)
        {
            PhotonNetwork.Instantiate("IXTELIXPlayer", Vector3.zero, Quaternion.identity, 0);
            isInit = true;
        }
    }

    public override void OnJoinedRoom()
    {
        Init();
    }

    public override void OnRoomListUpdate(List<RoomInfo> roomList)
    {
        IXTELIXSingleton<GameStateManager>.Instance.roomList = roomList;
    }

    #endregion
}
