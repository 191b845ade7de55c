// Stand-in for Photon.Pun.PhotonNetwork (Photon PUN 2): one local player on a local stand-in server, where another client's objects can arrive; state changes and callbacks arrive on later frames.
using System;
using System.Collections.Generic;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    public static class PhotonNetwork
    {
        internal const int LocalActorNumber = 1;

        private static ClientState sState = ClientState.PeerCreated;
        private static Room sCurrentRoom;
        private static readonly List<Room> sRooms = new List<Room>();
        private static readonly List<GameObject> sInstantiated = new List<GameObject>();
        private static readonly List<KeyValuePair<int, Action>> sLater = new List<KeyValuePair<int, Action>>();
        private static int sLastViewNumber;
        private static PhotonRunner sRunner;

        public static ClientState NetworkClientState
        {
            get { return sState; }
        }

        public static bool IsConnected
        {
            get { return sState != ClientState.PeerCreated && sState != ClientState.Disconnected; }
        }

        public static bool IsConnectedAndReady
        {
            get
            {
                return sState == ClientState.ConnectedToMasterServer || sState == ClientState.JoinedLobby
                    || sState == ClientState.ConnectedToGameServer || sState == ClientState.Joined;
            }
        }

        public static Room CurrentRoom
        {
            get { return sCurrentRoom; }
        }

        public static bool ConnectUsingSettings()
        {
            if (sState != ClientState.PeerCreated && sState != ClientState.Disconnected)
            {
                Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while disconnected. Current state: " + sState);
                return false;
            }
            sState = ClientState.ConnectingToMasterServer;
            Later(() =>
            {
                if (sState == ClientState.ConnectingToMasterServer)
                {
                    sState = ClientState.ConnectedToMasterServer;
                    Callbacks(aTarget => aTarget.OnConnectedToMaster());
                }
            });
            return true;
        }

        public static bool JoinLobby(TypedLobby aLobby)
        {
            if (sState != ClientState.ConnectedToMasterServer)
            {
                Debug.LogWarning("JoinLobby() failed. Can only join a lobby when connected to the master server. Current state: " + sState);
                return false;
            }
            sState = ClientState.JoiningLobby;
            string lobbyName = aLobby == null ? "" : aLobby.Name;
            Later(() =>
            {
                if (sState == ClientState.JoiningLobby)
                {
                    sState = ClientState.JoinedLobby;
                    Callbacks(aTarget => aTarget.OnJoinedLobby());
                    List<RoomInfo> rooms = new List<RoomInfo>();
                    foreach (Room room in sRooms)
                    {
                        if (room.mLobbyName == lobbyName && room.IsVisible)
                        {
                            rooms.Add(new RoomInfo(room.Name, room.PlayerCount, room.IsVisible));
                        }
                    }
                    Callbacks(aTarget => aTarget.OnRoomListUpdate(rooms));
                }
            });
            return true;
        }

        /// <summary>
        /// Unlike PUN, an empty or null room name is not rejected here; PUN logs an error and
        /// returns false.
        /// </summary>
        public static bool JoinOrCreateRoom(string aRoomName, RoomOptions aRoomOptions, TypedLobby aLobby)
        {
            if (sState != ClientState.ConnectedToMasterServer && sState != ClientState.JoinedLobby)
            {
                Debug.LogWarning("JoinOrCreateRoom() failed. Client is not on the master server or in a lobby. Current state: " + sState);
                return false;
            }
            sState = ClientState.Joining;
            RoomOptions options = aRoomOptions ?? new RoomOptions();
            string lobbyName = aLobby == null ? "" : aLobby.Name;
            Later(() =>
            {
                if (sState != ClientState.Joining)
                {
                    return;
                }
                Room room = sRooms.Find(aRoom => aRoom.Name == aRoomName);
                bool created = room == null;
                if (created)
                {
                    room = new Room(aRoomName, options, lobbyName);
                    sRooms.Add(room);
                }
                room.AddPlayers(1);
                sCurrentRoom = room;
                sState = ClientState.Joined;
                if (created)
                {
                    Callbacks(aTarget => aTarget.OnCreatedRoom());
                }
                Callbacks(aTarget => aTarget.OnJoinedRoom());
            });
            return true;
        }

        /// <summary>
        /// aBecomeInactive is ignored and the player always leaves for good, while in PUN the
        /// player can stay in the room as inactive when the room keeps players for a while.
        /// </summary>
        public static bool LeaveRoom(bool aBecomeInactive = true)
        {
            if (sState != ClientState.Joined)
            {
                Debug.LogWarning("LeaveRoom() failed. Not in a room. Current state: " + sState);
                return false;
            }
            sState = ClientState.Leaving;
            Later(() =>
            {
                if (sState == ClientState.Leaving)
                {
                    LeaveCurrentRoom();
                    sState = ClientState.ConnectedToMasterServer;
                    Callbacks(aTarget => aTarget.OnLeftRoom());
                    Callbacks(aTarget => aTarget.OnConnectedToMaster());
                }
            });
            return true;
        }

        public static void Disconnect()
        {
            if (!IsConnected)
            {
                return;
            }
            sState = ClientState.Disconnecting;
            Later(() =>
            {
                if (sState != ClientState.Disconnecting)
                {
                    return;
                }
                bool wasInRoom = sCurrentRoom != null;
                LeaveCurrentRoom();
                sState = ClientState.Disconnected;
                if (wasInRoom)
                {
                    Callbacks(aTarget => aTarget.OnLeftRoom());
                }
                Callbacks(aTarget => aTarget.OnDisconnected(DisconnectCause.DisconnectByClientLogic));
            });
        }

        /// <summary>
        /// aGroup and aData are ignored; in PUN the data becomes the new object's
        /// PhotonView.InstantiationData and the view is put in that interest group.
        /// </summary>
        public static GameObject Instantiate(string aPrefabName, Vector3 aPosition, Quaternion aRotation, byte aGroup = 0, object[] aData = null)
        {
            return Spawn(LocalActorNumber, aPrefabName, aPosition, aRotation);
        }

        // Another client in the current room instantiates the prefab: its object arrives here as that client's (a remote one).
        public static GameObject InstantiateAsOtherClient(string aPrefabName, Vector3 aPosition, Quaternion aRotation)
        {
            return Spawn(LocalActorNumber + 1, aPrefabName, aPosition, aRotation);
        }

        private static GameObject Spawn(int aActorNumber, string aPrefabName, Vector3 aPosition, Quaternion aRotation)
        {
            if (sCurrentRoom == null)
            {
                Debug.LogError("PhotonNetwork.Instantiate() can only instantiate objects when in a room. Current state: " + sState);
                return null;
            }
            GameObject prefab = Resources.Load<GameObject>(aPrefabName);
            if (prefab == null)
            {
                Debug.LogError("PhotonNetwork.Instantiate() failed to find prefab \"" + aPrefabName + "\" in Resources.");
                return null;
            }
            // A prefab without a PhotonView gets one added, where PUN logs an error and returns
            // null.
            PhotonView prefabView = prefab.GetComponent<PhotonView>();
            if (prefabView == null)
            {
                prefabView = prefab.AddComponent<PhotonView>();
            }
            prefabView.ViewID = aActorNumber * 1000 + (++sLastViewNumber);
            GameObject go = UnityEngine.Object.Instantiate(prefab, aPosition, aRotation);
            prefabView.ViewID = 0;
            sInstantiated.Add(go);
            return go;
        }

        public static void Reset()
        {
            foreach (KeyValuePair<int, Action> item in sLater)
            {
                Engine.EndWork();
            }
            sLater.Clear();
            sState = ClientState.PeerCreated;
            sCurrentRoom = null;
            sRooms.Clear();
            sInstantiated.Clear();
            sLastViewNumber = 0;
            PhotonRunner runner = sRunner;
            sRunner = null;
            if (runner != null)
            {
                UnityEngine.Object.Destroy(runner.gameObject);
            }
        }

        /// <summary>
        /// Queues an action for a later frame. RunDue takes only entries stamped before the current
        /// frame, so an action never runs in the frame that queued it. This frame delay stands in
        /// for the server round trip that PUN waits on before its callbacks.
        /// </summary>
        internal static void Later(Action aAction)
        {
            if (sRunner == null)
            {
                GameObject runnerObject = new GameObject("PhotonMono");
                runnerObject.hideFlags = HideFlags.HideInHierarchy;
                UnityEngine.Object.DontDestroyOnLoad(runnerObject);
                sRunner = runnerObject.AddComponent<PhotonRunner>();
            }
            Engine.BeginWork();
            sLater.Add(new KeyValuePair<int, Action>(Time.frameCount, aAction));
        }

        internal static bool IsRunner(PhotonRunner aRunner)
        {
            return (object)sRunner == aRunner;
        }

        internal static void RunDue()
        {
            List<KeyValuePair<int, Action>> due = sLater.FindAll(aItem => aItem.Key < Time.frameCount);
            sLater.RemoveAll(aItem => aItem.Key < Time.frameCount);
            foreach (KeyValuePair<int, Action> item in due)
            {
                Engine.EndWork();
                item.Value();
            }
        }

        private static void LeaveCurrentRoom()
        {
            foreach (GameObject go in sInstantiated)
            {
                if (go != null)
                {
                    UnityEngine.Object.Destroy(go);
                }
            }
            sInstantiated.Clear();
            if (sCurrentRoom != null)
            {
                sCurrentRoom.AddPlayers(-1);
                sCurrentRoom = null;
            }
        }

        private static void Callbacks(Action<MonoBehaviourPunCallbacks> aCall)
        {
            foreach (MonoBehaviourPunCallbacks target in UnityEngine.Object.FindObjectsOfType<MonoBehaviourPunCallbacks>())
            {
                if (target.isActiveAndEnabled)
                {
                    try
                    {
                        aCall(target);
                    }
                    catch (Exception exception)
                    {
                        Debug.LogException(exception);
                    }
                }
            }
        }
    }

    internal class PhotonRunner : MonoBehaviour
    {
        private void Update()
        {
            PhotonNetwork.RunDue();
        }

        private void OnDestroy()
        {
            if (PhotonNetwork.IsRunner(this))
            {
                PhotonNetwork.Reset();
            }
        }
    }
}
