/*
 * Tracks which room the player is in and moves between rooms by unloading the current scene and
 * loading one named after the target enum value. After a load the coroutine makes that scene
 * active, places the humanoid at a spawn point and, in the lobby, attaches DoorMessenger
 * components to objects tagged with room names. previousRoom and currentRoom are shared by every
 * step: the spawn logic reads previousRoom and may rewrite currentRoom, and Transition updates
 * both without loading. CreateDoorAssignments separately tags and configures door objects under a
 * given parent.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Unity.Collections.LowLevel.Unsafe;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoomLoader : IXTELIXSingleton<RoomLoader>
{
    /// <summary>
    /// Each name doubles as a scene name, a GameObject tag and, with a Spawn suffix, a spawn-point
    /// object name, so renaming a value changes all three lookups.
    /// </summary>
    public enum ROOMS
    {
        ENTRANCE,
        LOBBY,
        EXPO_HALL,
        MEETING_ROOM,
        COMMITTEE_MEETING,
        COCKTAIL_LOUNGE,
        PRACTICE_ROOM,
        EXPO_HALL_AREA1,
        EXPO_HALL_AREA2,
        EXPO_HALL_AREA3,
        EXPO_HALL_AREA4,
        LOBBY_DOORS,
        LOBBY_SITTING
    }

    public enum SessionType
    {
        EDUCATIONAL,
        KEYNOTE,
        SPONSOR_TIP
    }

    ///Variables///
    public ROOMS previousRoom;
    /// <summary>
    /// Defaults to ENTRANCE, the zero value, unless set in the Inspector; while it is ENTRANCE,
    /// LoadNewRoom unloads nothing.
    /// </summary>
    public ROOMS currentRoom;

    public SessionType sessionType;

    public int meetingRoomID;
    public string meetingRoomVideoURL = "";
    public ScheduleItem meetingRoomScheduleItem;
    public List<BoothConfig> boothConfigs = new List<BoothConfig>();


    public void LoadNewRoom(ROOMS newRoom)
    {
        // Area and sub-room values share a parent scene, so the name is collapsed before
        // unloading: EXPO_HALL_AREA2 becomes EXPO_HALL and LOBBY_DOORS becomes LOBBY.
        if (currentRoom != ROOMS.ENTRANCE)
        {
            string name = currentRoom.ToString();
            name = name.Contains("EXPO_HALL") ? "EXPO_HALL" : name;
            name = name.Contains("LOBBY") ? "LOBBY" : name;

            SceneManager.UnloadSceneAsync(name);
        }

        if (newRoom != currentRoom)
        {
            // previousRoom is recorded before currentRoom changes because SetHumanoidPosition
            // reads it after the load to choose a spawn point.
            previousRoom = currentRoom;
            currentRoom = newRoom;

            StartCoroutine(LoadYourAsyncScene());
        }
    }

    /// <summary>
    /// Loads in single mode, which closes all other open scenes, then waits for completion plus one
    /// frame, frees unreferenced assets and waits another frame before activating and populating
    /// the scene.
    /// </summary>
    IEnumerator LoadYourAsyncScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(currentRoom.ToString(), LoadSceneMode.Single);

        while (!asyncLoad.isDone)
        {
            yield return null;
        }

        yield return null;

        Resources.UnloadUnusedAssets();
        yield return null;

        // The scene is looked up by currentRoom before SetHumanoidPosition can change it from
        // LOBBY to LOBBY_DOORS, so it matches the scene just loaded.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(currentRoom.ToString()));
        SetHumanoidPosition();
        LogInOnPC.Instance.ChangeRoom();

        // LOBBY_DOORS is checked too because SetHumanoidPosition switches currentRoom to it when
        // the player arrives at a room's spawn point.
        if (currentRoom == ROOMS.LOBBY || currentRoom == ROOMS.LOBBY_DOORS)
        {
            CreateLocalDoorAssignments();
        }
    }

    /// <summary>
    /// Walks the hierarchy under parent once per enum name in declaration order, and each name must
    /// exist as a project tag. A child whose name holds EXPO_HALL_AREA1 matches both EXPO_HALL and
    /// EXPO_HALL_AREA1: the later name sets the final tag, while the DoorMessenger, added only on
    /// the first match, keeps EXPO_HALL.
    /// </summary>
    public void CreateDoorAssignments(Transform parent)
    {
        foreach (string room in System.Enum.GetNames(typeof(ROOMS)))
        {
            AssignRooms(parent, room);
        }
    }

    /// <summary>
    /// Depth-first over every descendant, since the recursive call sits outside the name check and
    /// runs whether or not the child matched.
    /// </summary>
    void AssignRooms(Transform parent, string _room)
    {
        foreach (Transform child in parent)
        {
            if (child.name.Contains(_room))
            {
                child.gameObject.tag = _room;

                if (child.gameObject.GetComponent<DoorMessenger>() == null)
                {
                    // ENTRANCE objects get no DoorMessenger, only the collider and kinematic body
                    // set below.
                    if (_room != ROOMS.ENTRANCE.ToString())
                    {
                        child.gameObject.AddComponent<DoorMessenger>().room = (ROOMS)System.Enum.Parse(typeof(ROOMS), _room);
                    }
                }

                BoxCollider coll = child.gameObject.GetComponent<BoxCollider>();
                if (coll == null)
                {
                    coll = child.gameObject.AddComponent<BoxCollider>();
                }

                // Meeting-room doors get a collider 3 units wide on x, a massless kinematic
                // Rigidbody without gravity, and the HumanoidCollidable tag, which replaces the
                // room tag set above.
                if (_room == ROOMS.MEETING_ROOM.ToString())
                {
                    coll.size = new Vector3(3, coll.size.y, coll.size.z);

                    Rigidbody rb = child.gameObject.AddComponent<Rigidbody>();
                    rb.mass = 0;
                    rb.drag = 0;
                    rb.angularDrag = 0;
                    rb.useGravity = false;
                    rb.isKinematic = true;

                    child.gameObject.tag = "HumanoidCollidable";
                }

                if (_room == ROOMS.ENTRANCE.ToString())
                {
                    Rigidbody rb = child.gameObject.AddComponent<Rigidbody>();
                    rb.mass = 0;
                    rb.drag = 0;
                    rb.angularDrag = 0;
                    rb.useGravity = false;
                    rb.isKinematic = true;

                    child.gameObject.tag = "HumanoidCollidable";
                }
            }

            AssignRooms(child, _room);
        }
    }

    /// <summary>
    /// Skips ENTRANCE and each name containing EXPO_HALL_ or LOBBY_, leaving LOBBY, EXPO_HALL,
    /// MEETING_ROOM, COMMITTEE_MEETING, COCKTAIL_LOUNGE and PRACTICE_ROOM.
    /// </summary>
    void CreateLocalDoorAssignments()
    {
        foreach (string room in System.Enum.GetNames(typeof(ROOMS)))
        {
            if (room != ROOMS.ENTRANCE.ToString() && !room.Contains("EXPO_HALL_") && !room.Contains("LOBBY_"))
            {
                AddDoorMesseger(room);
            }
        }
    }

    void AddDoorMesseger(string _room)
    {
        // FindGameObjectsWithTag returns only active objects, so inactive doors receive no
        // messenger.
        GameObject.FindGameObjectsWithTag(_room).ToList().ForEach(x =>
        {
            x.AddComponent<DoorMessenger>().room = (ROOMS)System.Enum.Parse(typeof(ROOMS), _room);
        });
    }

    private void SetHumanoidPosition()
    {
        GameObject humanoid = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid();
        // EntranceSpawn, found in the newly loaded scene, is the spawn for EXPO_HALL,
        // MEETING_ROOM, COCKTAIL_LOUNGE and PRACTICE_ROOM; ENTRANCE and any other room leave the
        // humanoid where it is.
        GameObject spawnPoint = GameObject.Find("EntranceSpawn");

        switch (currentRoom)
        {
            case ROOMS.ENTRANCE:
                break;

            case ROOMS.LOBBY:
                if (previousRoom == ROOMS.ENTRANCE)
                {
                    humanoid.transform.position = spawnPoint.transform.position;
                    humanoid.transform.localEulerAngles = spawnPoint.transform.localEulerAngles;
                }
                else
                {
                    // Returning from another room, the lobby spawns at the object named
                    // previousRoom plus Spawn, e.g. MEETING_ROOMSpawn after MEETING_ROOM, and
                    // records LOBBY_DOORS; without that object it falls back to EntranceSpawn and
                    // stays LOBBY.
                    spawnPoint = GameObject.Find(previousRoom.ToString() + "Spawn");

                    if (spawnPoint == null)
                    {
                        spawnPoint = GameObject.Find("EntranceSpawn");
                        humanoid.transform.position = spawnPoint.transform.position;
                        humanoid.transform.localEulerAngles = spawnPoint.transform.localEulerAngles;
                        currentRoom = ROOMS.LOBBY;
                    }
                    else
                    {
                        humanoid.transform.position = spawnPoint.transform.position;
                        humanoid.transform.localEulerAngles = spawnPoint.transform.localEulerAngles;
                        currentRoom = ROOMS.LOBBY_DOORS;
                    }
                }
                break;

            case ROOMS.EXPO_HALL:
                humanoid.transform.position = spawnPoint.transform.position;
                humanoid.transform.localEulerAngles = spawnPoint.transform.localEulerAngles;
                break;

            case ROOMS.MEETING_ROOM:
                humanoid.transform.position = spawnPoint.transform.position;
                humanoid.transform.localEulerAngles = spawnPoint.transform.localEulerAngles;
                break;
            case ROOMS.COCKTAIL_LOUNGE:
                humanoid.transform.position = spawnPoint.transform.position;
                humanoid.transform.localEulerAngles = spawnPoint.transform.localEulerAngles;
                break;
            case ROOMS.PRACTICE_ROOM:
                humanoid.transform.position = spawnPoint.transform.position;
                humanoid.transform.localEulerAngles = spawnPoint.transform.localEulerAngles;
                break;

            default:
                break;
        }

        // Runs for every room, ENTRANCE included, after any repositioning.
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.EnableAllWakingDirections();
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Calibrate();

        IXTELIX_OvrInputUtility.isChangingRoom = true;
    }

    /// <summary>
    /// zoneName is not used; both zone methods only notify LogInOnPC of a room change.
    /// </summary>
    public void EnterRoomZone(string zoneName)
    {
        LogInOnPC.Instance.ChangeRoom();
    }

    public void ExitRoomZone()
    {
        LogInOnPC.Instance.ChangeRoom();
    }


    /// <summary>
    /// Changes the recorded room without loading or unloading any scene.
    /// </summary>
    public void Transition(ROOMS newRoom)
    {
        previousRoom = currentRoom;
        currentRoom = newRoom;

        LogInOnPC.Instance.ChangeRoom();
    }

    /// <summary>
    /// True for EXPO_HALL and all four EXPO_HALL_AREA values.
    /// </summary>
    public bool AllowMap()
    {
        return currentRoom.ToString().Contains("EXPO_HALL");
    }
}
