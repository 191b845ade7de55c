/*
 * Singleton that signs in automatically and moves the local client between Photon rooms and the
 * voice room. Start sets a fixed company ID and loads the lobby through RoomLoader.
 * AutoJoinRoomFromLobby builds the room name from the current room, stores it in DoNotDestroyData,
 * and starts the networking client with the company ID as the lobby name. ChangeRoom leaves and
 * disconnects, waits for the old networked objects to go, then joins again. JoinAudioRoom waits
 * for the main connection and the local player before joining voice.
 */
using Photon.Pun;
using Photon.Realtime;
using Photon.Voice.PUN;
using Photon.Voice.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LogInOnPC : IXTELIXSingleton<LogInOnPC>
{
    [Header("PUN")]
    public PunPlayerManager punPlayerManager;
    public Passer.NetworkingStarter networkingStarter;
    public PhotonVoiceNetwork photonVoiceNetwork;

    private bool reconnecting = false;

    private void Start()
    {
        AutoSignIn();
    }

    private void AutoSignIn()
    {
        // The company ID set here becomes the lobby name in AutoJoinRoomFromLobby, so it must be
        // in place before any join.
        IXTELIXSingleton<DoNotDestroyData>.Instance.CompanyID = "EVVEVEX";
        IXTELIXSingleton<RoomLoader>.Instance.LoadNewRoom(RoomLoader.ROOMS.LOBBY);
    }

    public void AutoJoinRoomFromLobby()
    {
        networkingStarter.role = Passer.NetworkingStarter.Role.Host;
        // Example: in MEETING_ROOM with meetingRoomID 3 the name is "MEETING_ROOM3"; any other
        // room uses its enum name alone, so each meeting ID gets its own network room.
        string roomName = (IXTELIXSingleton<RoomLoader>.Instance.currentRoom != RoomLoader.ROOMS.MEETING_ROOM)
                        ? IXTELIXSingleton<RoomLoader>.Instance.currentRoom.ToString()
                        : IXTELIXSingleton<RoomLoader>.Instance.currentRoom.ToString() + IXTELIXSingleton<RoomLoader>.Instance.meetingRoomID;

        IXTELIXSingleton<DoNotDestroyData>.Instance.RoomName = roomName;

        networkingStarter.roomName = IXTELIXSingleton<DoNotDestroyData>.Instance.RoomName;
        networkingStarter.lobbyName = IXTELIXSingleton<DoNotDestroyData>.Instance.CompanyID;
        networkingStarter.StartClient();
    }

    public void ChangeRoom()
    {
        StartCoroutine(ChangeRoomCo());
    }

    private IEnumerator ChangeRoomCo()
    {
        // Only a connected client leaves and disconnects; otherwise the coroutine goes straight to
        // waiting out any Disconnecting state and rejoining.
        if (PhotonNetwork.IsConnected)
        {
            if (PhotonNetwork.NetworkClientState == ClientState.Joined)
            {
                yield return null;
                PhotonNetwork.LeaveRoom();
                Debug.Log("Leaving Room");
            }
            yield return null;
            yield return null;
            PhotonNetwork.Disconnect();
            Debug.Log("Disconnecting");
            // Polls once per frame until no PhotonView is left in the scene, so the old room's
            // networked objects are gone before rejoining.
            PhotonView g = FindObjectOfType<PhotonView>();
            while (g != null)
            {
                yield return null;
                g = FindObjectOfType<PhotonView>();
            }
        }
        // This also covers a client that was already disconnecting when ChangeRoom was called.
        while (PhotonNetwork.NetworkClientState == ClientState.Disconnecting)
        {
            yield return null;
        }
        yield return null;
        AutoJoinRoomFromLobby();
    }

    public void JoinAudioRoom()
    {
        StartCoroutine(ChangeAudioRoom());
    }
    private IEnumerator ChangeAudioRoom()
    {
        // Each wait polls once per frame, in this order: connected and ready, then in a room, then
        // in the Joined state.
        while (!PhotonNetwork.IsConnectedAndReady)
        {
            yield return null;
        }
        while (PhotonNetwork.CurrentRoom == null)
        {
            yield return null;
        }
        while (PhotonNetwork.NetworkClientState != ClientState.Joined)
        {
            yield return null;
        }
        // A voice client that is already joined is disconnected and waited on until Disconnected,
        // so the join below starts fresh.
        if (photonVoiceNetwork.ClientState == ClientState.Joined)
        {
            photonVoiceNetwork.Disconnect();
            while (photonVoiceNetwork.ClientState != ClientState.Disconnected)
            {
                yield return null;
            }

        }
        // Joined is checked again because the voice disconnect wait can span several frames.
        while (PhotonNetwork.NetworkClientState != ClientState.Joined)
        {
            yield return null;
        }
        // Voice joins only once the humanoid manager reports a local player.
        while (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer() == null)
        {
            yield return null;
        }
        photonVoiceNetwork.ConnectAndJoinRoom();
        Debug.Log("Audio Connecting");
    }
}
