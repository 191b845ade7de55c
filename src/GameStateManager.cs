/*
 * Holds the current GameState and drives Photon teardown. SetGamestate records every state, but
 * only START_GAME and RESET_GAME trigger work. START_GAME sets up the view manager, skybox and
 * camera. RESET_GAME leaves the room, disconnects and asks ChangeScene to reload the main scene.
 * The other states, including RESTART_GAME, are only stored.
 */
using Photon.Pun;
using Photon.Realtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This Class is a singleton persistent between all scenes
/// This class controls all the things regarding Photon Network State
/// Host Create, Client Join, Create/Join, Network states and etc...
/// This should be the only place that is required to reset our simulation
/// </summary>
public class GameStateManager : IXTELIXSingleton<GameStateManager>
{
    /// <summary>
    /// This list stores all the error codes the system may contain
    /// </summary>
    public enum LoginErrorCodes { NETWORK_UNAVAILABLE, ROOM_UNAVAILABLE, LIFTPLAN_UNAVAILABLE, NONE = -1 };
    /// <summary>
    /// NONE is -1, so the real error codes start at 0.
    /// </summary>
    public LoginErrorCodes loginErrorCode = LoginErrorCodes.NONE;
    public enum ServerStatus { LOADING_WORLD, SELECTING_ROLE, READY_TO_GO }
    public enum ClientType { MASTER_CLIENT, CLIENT }
    public GameState currentGameState = GameState.CREATE_OR_JOIN_GAME;

    /// <summary>
    /// This list tells us which role we have chosen.
    /// We should always have only 1 crane operator and many field workers
    /// </summary>
    public enum Roles { NONE = -1, CRANE_OPERATOR, FIELD_OPERATOR}
    public ClientType clientType;

    /// <summary>
    /// This States the the Current stage of the simulation at any moment
    /// </summary>
    public enum GameState { 
        ALIGNING_CAMERA,
        COMPANY_LOGIN, 
        CREATE_OR_JOIN_GAME, 
        HOST_LOGIN,
        CLIENT_LOGIN,
        LOADING_WORLD,
        START_GAME,
        RESET_GAME,
        RESTART_GAME }

    /// <summary>
    /// This list stores all the rooms that are currently active
    /// </summary>
    public List<RoomInfo> roomList = new List<RoomInfo>();

    [HideInInspector]
    public PunPlayer player;

    [HideInInspector]
    public bool bOperatorStartedSim = false;

    public void SetGamestate(GameState gameState)
    {
        // The state is stored before the switch, so unhandled states still become current.
        currentGameState = gameState;
        switch (currentGameState)
        {
            case GameState.START_GAME:

                DoNotDestroyData cameraSetUp = FindObjectOfType<DoNotDestroyData>();

                IXTELIX_OvrInputUtility.isHandButtonUIOnCooldown = false;


                ViewManager viewManager = FindObjectOfType<ViewManager>();
                // Assigned before Init so the view manager starts from the current main camera.
                viewManager.startCamera = Camera.main;
                viewManager.Init();

                IXTELIXSingleton<SkyboxHandler>.Instance.SetSkyBox(4, true);
                // -1 sets every layer bit, so the main camera renders all layers.
                Camera.main.cullingMask = -1;

                break;

            case GameState.RESET_GAME:
                ResetNetworkState();
                break;
        }


    }

    public void StartGame()
    {
        SetGamestate(GameState.START_GAME);
    }

    public void ResetNetworkState()
    {
        StartCoroutine(RestartSimCo());
    }

    IEnumerator RestartSimCo()
    {
        if (PhotonNetwork.IsConnected)
        {

            PhotonNetwork.LeaveRoom(true);

            // Disconnects only after the room has actually been left; this loop has no time limit.
            while (PhotonNetwork.CurrentRoom != null)
            {
                yield return null;
            }

            PhotonNetwork.Disconnect();

        }
        yield return null;
        IXTELIXSingleton<RoomLoader>.Instance.currentRoom = RoomLoader.ROOMS.ENTRANCE;



        // Runs whether or not Photon was connected, and needs a ChangeScene component on this same
        // object.
        gameObject.GetComponent<ChangeScene>().ResetMainScene();
    }



    public void CreateGame()
    {
        SetGamestate(GameState.HOST_LOGIN);
    }

    public void JoinGame()
    {
        SetGamestate(GameState.CLIENT_LOGIN);
    }

    void BeginOperationButton()
    {
        bOperatorStartedSim = true;

        // Hides the room from room listings once the operator starts; CurrentRoom must exist when
        // this runs.
        PhotonNetwork.CurrentRoom.IsVisible = false;

        IXTELIX_OvrInputUtility.isHandButtonUILocked = false;
    }

}
