// Builds in code the scenes the scripts expect (objects named as the code looks them up, with the inspector fields set), and parts of Resources prefabs.
using System.Collections.Generic;
using System.Reflection;
using Passer;
using Passer.Humanoid;
using Photon.Voice.PUN;
using Photon.Voice.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes in code the objects each scene and prefab needs, when the engine asks for them: Host sets
/// Build as the scene builder and BuildPrefab as the prefab builder. Every object comes from Obj,
/// which leaves new roots inactive and lists them in mRoots, and Build switches the list on only
/// after the whole scene, including BuildConferenceRoomParts, is wired, so Awake sees every field
/// set. The main scene first makes the kept objects under PERSISTENT_ROOT when no DoNotDestroyData
/// exists yet, and later scenes reach them by type or by name. Many objects are found by name at
/// run time (CommLineIn, HostLogin, SponsorBoard, ExpoHallPathing, Humanoid), so names here must
/// match those lookups.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// The scene Host loads at start. Build makes the viewer for it, and BuildConferenceRoomParts
    /// leaves the humanoid's camera untagged only in this scene.
    /// </summary>
    public const string MAIN_SCENE = "VirtualLiftPlan";
    /// <summary>
    /// Name of the kept root; the avatar option messengers address it by this name.
    /// </summary>
    public const string PERSISTENT_ROOT = "IXTELIX";
    // The expo hall's aisle nodes per row, and the map's booth buttons per row.
    private const int EXPO_ROW_NODES = 3;

    /// <summary>
    /// Roots waiting to be switched on at the end of Build; Obj adds each active parentless object
    /// here.
    /// </summary>
    private static List<GameObject> mRoots = new List<GameObject>();

    public static void Build(string aScene)
    {
        // Starts empty so only this scene's roots are switched on.
        mRoots.Clear();
        switch (aScene)
        {
            case MAIN_SCENE:
                BuildMainScene();
                break;
            case "LOBBY":
                BuildRoom<LobbyRoomLoader>("LobbyRoomLoader");
                Obj("ConferenceServerLoader").AddComponent<ConferenceServerLoader>();
                Obj("EXPO_HALLSpawn").transform.position = new Vector3(-15, 0, 17);
                break;
            case "EXPO_HALL":
                // Zones has no parent and is made inactive, so it stays out of mRoots and is still
                // inactive after Build; the expo hall loader gets it that way.
                GameObject zones = Obj("Zones", null, false);
                BuildRoom<ExpoHallRoomLoader>("ExpoHallRoomLoader").zones = zones;
                // An aisle's zone: crossing it moves the player to that area's Photon room.
                GameObject area = Obj("EXPO_HALL_AREA1_Zone", zones);
                area.AddComponent<BoxCollider>().isTrigger = true;
                area.AddComponent<PunRoomZone>().room = RoomLoader.ROOMS.EXPO_HALL_AREA1;
                break;
            case "MEETING_ROOM":
                BuildMeetingRoomMedia(Obj("MeetingVideoPlayer").AddComponent<UnityEngine.Video.VideoPlayer>());
                // The live stream player starts inactive inside its container.
                Obj("LiveStreamPlayer", Obj("LiveStreamPlayerContainer"), false);
                BuildRoom<MeetingRoomLoader>("MeetingRoomLoader");
                break;
            case "COCKTAIL_LOUNGE":
                BuildRoom<CocktailLoungeLoader>("CocktailLoungeLoader");
                BuildLoungeMusic();
                break;
            case "PRACTICE_ROOM":
                BuildRoom<PracticeRoomLoader>("PracticeRoomLoader");
                BuildGazeUi();
                break;
            default:
                // An unknown scene still gets BuildConferenceRoomParts and the activation step.
                Debug.Log("host: scene " + aScene + " has no objects");
                break;
        }
        // Runs for every scene, the main one too, while the roots are still inactive. It needs the
        // humanoid manager from BuildPersistentObjects, so the main scene must have been built
        // once before any room.
        BuildConferenceRoomParts(aScene);
        // Roots are switched on in the order they were made, so their Awake calls come in that
        // order too.
        foreach (GameObject root in mRoots)
        {
            root.SetActive(true);
        }
        // Cleared again so the list holds none of this scene's objects.
        mRoots.Clear();
    }

    /// <summary>
    /// Adds the parts a named resource prefab needs to the given object; a name with no case leaves
    /// the object as it is. Children come from Obj with the prefab as parent, so none of them enter
    /// mRoots.
    /// </summary>
    public static void BuildPrefab(string aName, GameObject aPrefab)
    {
        switch (aName)
        {
            case "ToolTipMenu":
                Ui<Image>("Background", aPrefab);
                Ui<TextMeshProUGUI>("Text", aPrefab);
                break;
            // The gaze buttons' fill: a filled image that starts empty.
            case "FillerBox":
                // RectTransform goes on first, so the Image sits on a UI object.
                aPrefab.AddComponent<RectTransform>();
                Image filler = aPrefab.AddComponent<Image>();
                filler.type = Image.Type.Filled;
                filler.fillAmount = 0;
                break;
            case "CylinderLine":
                aPrefab.AddComponent<MeshFilter>();
                aPrefab.AddComponent<MeshRenderer>().material = NewMaterial(aName);
                break;
            // Room doors: RoomLoader.CreateDoorAssignments gives each child named after a room its DoorMessenger.
            case "Lobby":
                // AddDoors puts the four doors 10 apart on z = 20, at x = -15, -5, 5 and 15, named
                // EXPO_HALL_Door and so on; the meeting door is then found by that name, so
                // AddDoors must come first.
                AddDoors(aPrefab, "EXPO_HALL", "MEETING_ROOM", "COCKTAIL_LOUNGE", "PRACTICE_ROOM");
                DoorMessenger meetingDoor = aPrefab.transform.Find("MEETING_ROOM_Door").gameObject.AddComponent<DoorMessenger>();
                meetingDoor.room = RoomLoader.ROOMS.MEETING_ROOM;
                meetingDoor.sessionType = RoomLoader.SessionType.EDUCATIONAL;
                meetingDoor.videoURL = "https://media.example/Content/Conference/1/Meeting/session.mp4";
                // The schedule gets the door too, to put its own ScheduleItem on it.
                BuildMeetingSchedule(aPrefab, meetingDoor);
                AddParts(aPrefab, "Lobby_Chair01", "Lobby_Chair02", "Lobby_Sofa01", "Lobby_Wall_North", "Lobby_Wall_South", "LobbyCarpet");
                GameObject meetingHud = Obj("MeetingRoomHud", aPrefab);
                meetingHud.AddComponent<HudPositionManager>().container = Obj("MeetingRoomHudContainer", meetingHud, false);
                break;
            // Booth slots, found by name (Utilities.GetBooth): Booth_Reference000 to Booth_Reference060.
            case "Conference_Hall_Footprints":
                // 61 slots, i from 0 to 60: the name pads i to two digits after
                // "Booth_Reference0", so i = 7 gives Booth_Reference007. They lie in rows of ten,
                // 8 apart in x and 10 apart in z, so i = 23 sits at (24, 0, 20).
                for (int i = 0; i <= 60; i++)
                {
                    GameObject slot = Obj("Booth_Reference0" + i.ToString("00"), aPrefab);
                    slot.transform.localPosition = new Vector3(i % 10 * 8, 0, i / 10 * 10);
                }
                break;
            case "Expo_Hall":
            case "Meeting_Room":
            case "Cocktail_Lounge":
            case "Practice_Room":
                // Each of these rooms has a single door back, LOBBY_Door at (-15, 0, 20), then its
                // room's parts.
                AddDoors(aPrefab, "LOBBY");
                AddRoomParts(aName, aPrefab);
                break;
            // Booths: the local one and the booth-type bundles (AssetBundle placeholders named after the file).
            case "Booth_Generic":
            case "booth_type1":
            case "booth_type2":
                // Nine parts on AddParts' five-wide grid, each with an Anchor child.
                AddParts(aPrefab, "Booth_Backdrop_Large", "Booth_Backdrop_Small1", "Booth_Table", "Booth_Stand", "Booth_Monitor", "TV_Stand", "TV", "Booth_Pamphlet_Rack", "Booth_Curtains");
                break;
            case "Viewers/BoothMonitorViewer":
            case "Viewers/BoothMonitorViewer 1":
            case "Viewers/BoothMonitorViewer 2":
            case "Viewers/BoothTVViewer":
                // Each viewer gets a Screen child with its own named material and a VideoPlayer.
                GameObject screen = Obj("Screen", aPrefab);
                screen.AddComponent<MeshRenderer>().material = NewMaterial(aName);
                screen.AddComponent<UnityEngine.Video.VideoPlayer>();
                break;
            case "Viewers/BoothTriggerZone":
                GameObject videoZone = Obj("VideoZone", aPrefab);
                // A trigger box, so crossing into the zone raises trigger events rather than a
                // collision.
                videoZone.AddComponent<BoxCollider>().isTrigger = true;
                videoZone.AddComponent<BoothVideo>();
                break;
            case "Viewers/PamphletViewer":
                // The rack component is added first, because BuildPamphletRack reads it with
                // GetComponent.
                aPrefab.AddComponent<PamphletRack>();
                BuildPamphletRack(aPrefab);
                break;
            case "Viewers/PamphletBooklet":
                BuildPamphletBooklet(aPrefab);
                break;
            case "BoothAudioZone":
                GameObject audioZone = Obj("AudioZone", aPrefab);
                audioZone.AddComponent<BoxCollider>().isTrigger = true;
                audioZone.AddComponent<InterestGroupTrigger>();
                break;
            // The networked player PunPlayerManager spawns (PhotonNetwork.Instantiate adds its PhotonView).
            case "IXTELIXPlayer":
                // A kinematic rigidbody lets the player's colliders raise trigger events without
                // physics moving the player.
                aPrefab.AddComponent<Rigidbody>().isKinematic = true;
                aPrefab.AddComponent<SphereCollider>();
                aPrefab.AddComponent<PointersController>();
                PunPlayer punPlayer = aPrefab.AddComponent<PunPlayer>();
                punPlayer.centerCollider = Obj("IXTELIXPlayerCenterCollider", aPrefab).transform;
                punPlayer.centerCollider.gameObject.AddComponent<SphereCollider>();
                punPlayer.centerCollider.tag = "RemoteHumanoid";
                punPlayer.handCollider = Obj("HandCollider", aPrefab).transform;
                punPlayer.remoteFaceCamera = Obj("RemoteFaceCamera", aPrefab);
                punPlayer.globalSpeakingTextObj = Obj("GlobalSpeakingText", aPrefab, false);
                punPlayer.globalSpeakingIndicator = Obj("GlobalSpeakingIndicator", aPrefab, false);
                // Needs the PointersController added above, since AddPlayerPointers reads it with
                // GetComponent.
                AddPlayerPointers(aPrefab, punPlayer);
                break;
            // The seats' teleport targets (HumanoidBehaviours.TeleportToSeat / TeleportToPodium read the seat's first child).
            case "TeleportToSeat":
            case "TeleportToSofa":
            case "TeleportToPodium":
                aPrefab.AddComponent<TeleportTarget>();
                break;
            // A saved-account or room button: HostLogin, CompanyID and ClientLogin write the name in its first child.
            // Pressing it selects the account or room named on it.
            case "LoginButton":
                aPrefab.AddComponent<RectTransform>().sizeDelta = new Vector2(160, 30);
                HandButtonUI loginHand = aPrefab.AddComponent<HandButtonUI>();
                // bSendString, targetName and functionName are also what LoginButtonClick reads,
                // so a mouse click and a finger press both send the button's string to
                // AccountNameSelected on HostLogin.
                loginHand.bSendString = true;
                loginHand.targetName = "HostLogin";
                loginHand.functionName = "AccountNameSelected";
                aPrefab.AddComponent<Button>();
                aPrefab.AddComponent<LoginButtonClick>();
                // Text is made before the hand zones, so it is the first child, the one the login
                // lists write the name in.
                Ui<TextMeshProUGUI>("Text", aPrefab);
                // Its finger zones; the button is a centimetre a pixel, as on the world-space sign-in panel.
                AddHandZones(loginHand);
                aPrefab.transform.localScale = Vector3.one * 0.01f;
                break;
        }
    }

    // Seats (a chair, sofa or podium holds its seat as first child), walls and floor pieces, named as the Add*Command look them up.
    private static void AddRoomParts(string aRoom, GameObject aPrefab)
    {
        // Lays out each room's named parts with AddParts; a name with no case gets nothing.
        switch (aRoom)
        {
            case "Expo_Hall":
                AddParts(aPrefab, "Expo_Sofa01", "Expo_Wall_North", "Expo_Wall_South", "Ceiling_Tile01", "Floor_Tile01");
                break;
            case "Meeting_Room":
                // The first three chairs come from AddParts' grid, not from the row layout below.
                AddParts(aPrefab, "Meeting_Chair001", "Meeting_Chair002", "Meeting_Chair003", "Meeting_Podium", "Wall_Long1", "Wall_Short1",
                    "Stage_Platform", "Sponsor_ImageL1", "Sponsor_ImageR1", "Meeting_Ceiling");
                // Must follow AddParts, since it finds the sponsor images by name.
                AddSponsorLinks(aPrefab);
                // The podium at the front, before the seats (seated users face it).
                aPrefab.transform.Find("Meeting_Podium").localPosition = new Vector3(-10, 0, 3);
                // The rest of the front row pair (15 seats left, 15 right) that MeetingRoomLoader.FindAChairToSitIn walks.
                for (int i = 4; i <= 30; i++)
                {
                    // Names pad i to three digits, Meeting_Chair004 to Meeting_Chair030; x runs -7
                    // to 7 within a row of 15 and z is 2 or 4: i = 4 sits at (-4, 0, 2), i = 16 at
                    // (-7, 0, 4), i = 30 at (7, 0, 4).
                    GameObject chair = Obj("Meeting_Chair" + i.ToString("000"), aPrefab);
                    chair.transform.localPosition = new Vector3((i - 1) % 15 - 7, 0, (i - 1) / 15 * 2 + 2);
                    // Anchor is the chair's first child, its seat.
                    Obj("Anchor", chair);
                }
                break;
            case "Cocktail_Lounge":
                AddParts(aPrefab, "Lounge_Chair01", "Lounge_Sofa01", "Lounge_Wall_North", "Lounge_Carpet", "Wall_Sconce01");
                break;
            case "Practice_Room":
                AddParts(aPrefab, "Practice_Chair01", "Practice_Wall_North", "Floor_Tile01");
                break;
        }
    }

    // The player's mute icons over a remote avatar, its voice speaker's audio source, and the body a Shift-click
    // (PunPlayerInteraction) lands on; its collider is switched on a second after the spawn.
    private static void AddPlayerPointers(GameObject aPrefab, PunPlayer aPunPlayer)
    {
        // Reads the PointersController that the player case added before calling this.
        PointersController pointers = aPrefab.GetComponent<PointersController>();
        pointers.muteIcon = Obj("MuteIcon", aPrefab);
        pointers.boothMuteIcon = Obj("BoothMuteIcon", aPrefab, false);
        aPunPlayer.pointersController = pointers;
        // The AudioSource sits on the player root itself.
        aPrefab.AddComponent<AudioSource>();
        PunPlayerInteraction interaction = Obj("PlayerInteraction", aPrefab).AddComponent<PunPlayerInteraction>();
        interaction.punPlayer = aPunPlayer;
        // The body capsule is 1.6 tall with its centre 0.9 below the interaction object, spanning
        // local y -1.7 to -0.1, and starts disabled.
        CapsuleCollider body = interaction.gameObject.AddComponent<CapsuleCollider>();
        body.center = new Vector3(0, -0.9f, 0);
        body.height = 1.6f;
        body.radius = 0.3f;
        body.enabled = false;
    }

    // The booth's pamphlet rack opens its booklet when clicked or gazed at.
    private static void BuildPamphletRack(GameObject aPrefab)
    {
        // The booklet is loaded by the same resource name that BuildPrefab's PamphletBooklet case
        // fills.
        aPrefab.GetComponent<PamphletRack>().pamphletBookletPrefab = Resources.Load<GameObject>("Viewers/PamphletBooklet");
        aPrefab.AddComponent<BoxCollider>();
        // The look-at button sends ShowPamhplet to the rack object itself; the BoxCollider above
        // gives the rack a collider.
        CHWorldLookAtButton3D open = aPrefab.AddComponent<CHWorldLookAtButton3D>();
        open.target = aPrefab;
        open.functionName = "ShowPamhplet";
    }

    // The booklet the rack opens: its two pages (named as PamphletRack textures them) and the page-turning buttons.
    private static void BuildPamphletBooklet(GameObject aPrefab)
    {
        PamphletBooklet booklet = aPrefab.AddComponent<PamphletBooklet>();
        // Page 1 starts active and page 2 inactive; both go into pages in that order.
        for (int i = 1; i <= 2; i++)
        {
            GameObject page = Obj("Booth_Pamphlet_Page" + i, aPrefab, i == 1);
            page.AddComponent<MeshRenderer>().material = NewMaterial(page.name);
            booklet.pages.Add(page);
        }
        // Left turns at x -0.3 and right at 0.3, each sending TurnPageLeft or TurnPageRight to the
        // booklet root.
        foreach (string side in new[] { "Left", "Right" })
        {
            GameObject turn = Obj("TurnPage" + side + "Button", aPrefab);
            turn.transform.localPosition = new Vector3(side == "Left" ? -0.3f : 0.3f, 0, 0);
            turn.transform.localScale = Vector3.one * 0.1f;
            turn.AddComponent<BoxCollider>();
            CHWorldLookAtButton3D button = turn.AddComponent<CHWorldLookAtButton3D>();
            button.target = aPrefab;
            button.functionName = "TurnPage" + side;
        }
    }

    // The meeting room's video follows the session's schedule; the sponsor images open their sponsor's page.
    private static void BuildMeetingRoomMedia(UnityEngine.Video.VideoPlayer aVideo)
    {
        aVideo.gameObject.AddComponent<VideoManager>().followSchedule = true;
        Obj("SponsorBoard").AddComponent<SponsorBoardManager>();
    }

    private static void AddSponsorLinks(GameObject aPrefab)
    {
        // Each pair names a sponsor image part and the last piece of its page address. The button
        // sends LaunchWebpage with that address to the object named SponsorBoard, which Build
        // makes only for the meeting room.
        foreach (string[] link in new[] { new[] { "Sponsor_ImageL1", "lift_systems_inc" }, new[] { "Sponsor_ImageR1", "rigging_gear_sales" } })
        {
            GameObject sponsor = aPrefab.transform.Find(link[0]).gameObject;
            sponsor.AddComponent<BoxCollider>();
            CHWorldLookAtButton3D button = sponsor.AddComponent<CHWorldLookAtButton3D>();
            button.targetName = "SponsorBoard";
            button.functionName = "LaunchWebpage";
            button.bSendString = true;
            button.stringValue = "https://www.events.example/Sponsors/" + link[1];
        }
    }

    // The lobby's meeting schedule by the meeting-room door: each session is a button that enters the meeting room
    // (DoorMessenger) with its schedule (ScheduleItem); ScheduleManager enables the sessions that have started.
    // The door itself carries its session's schedule too.
    private static void BuildMeetingSchedule(GameObject aLobby, DoorMessenger aDoor)
    {
        aDoor.gameObject.AddComponent<ScheduleItem>();
        GameObject board = Obj("MeetingSchedule", aLobby);
        // The board sits at (-8, 2, 19.5) at a hundredth scale, beside the meeting door that
        // AddDoors put at (-5, 0, 20).
        board.transform.localPosition = new Vector3(-8, 2, 19.5f);
        board.transform.localScale = Vector3.one * 0.01f;
        ScheduleManager schedule = board.AddComponent<ScheduleManager>();
        string[] sessions = { "session", "keynote" };
        for (int i = 0; i < sessions.Length; i++)
        {
            // Session entries are named Session1, Session2 and stack 40 units down each; each
            // carries the look-at button, the door into the meeting room with its session type and
            // video, and its ScheduleItem, which ScheduleManager gets in order.
            Image image = Ui<Image>("Session" + (i + 1), board);
            image.GetComponent<RectTransform>().sizeDelta = new Vector2(160, 30);
            image.transform.localPosition = new Vector3(0, -40 * i, 0);
            CHWorldLookAtButton button = image.gameObject.AddComponent<CHWorldLookAtButton>();
            button.functionName = "EnterRoom";
            button.activeColor = Color.white;
            button.inactiveColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            DoorMessenger session = image.gameObject.AddComponent<DoorMessenger>();
            session.room = RoomLoader.ROOMS.MEETING_ROOM;
            // The first session is EDUCATIONAL, the rest KEYNOTE.
            session.sessionType = i == 0 ? RoomLoader.SessionType.EDUCATIONAL : RoomLoader.SessionType.KEYNOTE;
            session.videoURL = "https://media.example/Content/Conference/1/Meeting/" + sessions[i] + ".mp4";
            ScheduleItem item = image.gameObject.AddComponent<ScheduleItem>();
            // The first session has started; the second starts on the last minute of the year.
            if (i > 0)
            {
                item.month = item.playVideoMonth = 12;
                item.day = item.playVideoDay = 31;
                item.hour = item.playVideoHour = 23;
                item.minute = item.playVideoMinute = 59;
            }
            schedule.scheduleItems.Add(item);
        }
    }

    // The cocktail lounge's two songs, which AudioLibrary plays in turn.
    private static void BuildLoungeMusic()
    {
        AudioLibrary library = Obj("AudioLibrary").AddComponent<AudioLibrary>();
        library.loungeSong1 = LoungeSong(library.gameObject, "LoungeSong1");
        library.loungeSong2 = LoungeSong(library.gameObject, "LoungeSong2");
    }

    private static AudioSource LoungeSong(GameObject aParent, string aName)
    {
        AudioSource song = Obj(aName, aParent).AddComponent<AudioSource>();
        // playOnAwake is off, so no song starts when the scene comes on; the clip carries only its
        // name.
        song.playOnAwake = false;
        song.clip = new AudioClip();
        song.clip.name = aName;
        return song;
    }

    // The Join Audio button: the voice joins the Photon room's audio once the player is in a room.
    private static void BuildJoinAudioButton(LogInOnPC aLogIn)
    {
        Button join = Ui<Button>("JoinAudioButton", aLogIn.gameObject);
        Ui<Text>("Text", join.gameObject).text = "Join Audio";
        join.onClick.AddListener(aLogIn.JoinAudioRoom);
    }

    private static void AddParts(GameObject aParent, params string[] aNames)
    {
        // Parts go on a grid five wide and 3 apart, starting at (-6, 0, -6): index 0 sits at (-6,
        // 0, -6), 4 at (6, 0, -6), 5 at (-6, 0, -3). Each gets a material named after it and an
        // Anchor as its first child.
        for (int i = 0; i < aNames.Length; i++)
        {
            GameObject part = Obj(aNames[i], aParent);
            part.transform.localPosition = new Vector3(i % 5 * 3 - 6, 0, i / 5 * 3 - 6);
            part.AddComponent<MeshRenderer>().material = NewMaterial(aNames[i]);
            Obj("Anchor", part);
        }
    }

    private static void AddDoors(GameObject aRoom, params string[] aRooms)
    {
        // Door i is named after its room with _Door added and sits at x = -15 + 10i on z = 20.
        for (int i = 0; i < aRooms.Length; i++)
        {
            GameObject door = Obj(aRooms[i] + "_Door", aRoom);
            door.transform.localPosition = new Vector3(-15 + 10 * i, 0, 20);
        }
    }

    /// <summary>
    /// Every room scene gets an entrance spawn, an EventSystem, its Jobsite and a loader object of
    /// the given name; the loader component is returned for the caller to finish.
    /// </summary>
    private static T BuildRoom<T>(string aLoaderName) where T : MonoBehaviour
    {
        Obj("EntranceSpawn");
        Obj("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
        AddJobsite();
        return Obj(aLoaderName).AddComponent<T>();
    }

    // The scene's Jobsite; the kept IXTELIXSceneManager's jobsite field points at it.
    private static GameObject AddJobsite()
    {
        GameObject jobsite = Obj("Jobsite");
        jobsite.AddComponent<Jobsite>();
        // Inactive scene managers are included, so the kept one is pointed at the new Jobsite even
        // while its root is not yet on; when none exists yet, the Jobsite is only created.
        foreach (IXTELIXSceneManager sceneManager in Object.FindObjectsOfType<IXTELIXSceneManager>(true))
        {
            sceneManager.jobsite = jobsite;
        }
        return jobsite;
    }

    private static void BuildMainScene()
    {
        // The kept objects are made only the first time; coming back to the main scene finds the
        // existing DoNotDestroyData and reuses them.
        if (Object.FindObjectOfType<DoNotDestroyData>() == null)
        {
            BuildPersistentObjects();
        }

        // After the kept objects, so the new scene manager gets this Jobsite.
        AddJobsite();

        GameObject target = Obj("CameraTarget");
        // The spin view turns RotateCam, which carries the main camera around the origin.
        GameObject rotateCam = Obj("RotateCam");
        rotateCam.tag = "RotateCam";
        rotateCam.AddComponent<RotateCamAround>().enabled = false;
        GameObject camera = Obj("MainCamera", rotateCam);
        camera.tag = "MainCamera";
        // The camera starts 20 up and 40 back, pitched 25 degrees down.
        camera.transform.position = new Vector3(0, 20, -40);
        camera.transform.eulerAngles = new Vector3(25, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<Skybox>();
        camera.AddComponent<PerspectiveSwitcher>();
        camera.AddComponent<ScreenShotCamera>().useForScreenshot = true;
        camera.AddComponent<TdlpCamera>().target = target.transform;
        // The overlay camera is the main camera's child; WorldGizmo goes under it below, and
        // BuildViewerControls finds it there by the path OverlayCamera/WorldGizmo.
        GameObject overlay = Obj("OverlayCamera", camera);
        Camera overlayCamera = overlay.AddComponent<Camera>();

        GameObject sun = Obj("Sun_LightObject");
        sun.transform.eulerAngles = new Vector3(50, -30, 0);
        sun.AddComponent<Light>().type = LightType.Directional;

        GameObject views = Obj("ViewManager");
        Obj("Target", views);
        GameObject cabView = Obj("CabView");
        cabView.tag = "CabView";
        cabView.transform.position = new Vector3(0, 15, -10);
        cabView.transform.eulerAngles = new Vector3(20, 0, 0);
        Obj("GroundTarget").tag = "GroundTarget";
        GameObject positions = Obj("ViewPositions");
        // Seven views, each an object named after the view plus View with its euler angles; Front
        // and Ground share (0, 0, 0).
        AddViewPosition(positions, "Spin", new Vector3(30, 45, 0));
        AddViewPosition(positions, "Ground", new Vector3(0, 0, 0));
        AddViewPosition(positions, "Top", new Vector3(90, 0, 0));
        AddViewPosition(positions, "Front", new Vector3(0, 0, 0));
        AddViewPosition(positions, "Back", new Vector3(0, 180, 0));
        AddViewPosition(positions, "Left", new Vector3(0, 90, 0));
        AddViewPosition(positions, "Right", new Vector3(0, 270, 0));
        ViewManager viewManager = views.AddComponent<ViewManager>();
        viewManager.startCamera = camera.GetComponent<Camera>();
        viewManager.overlayCamera = overlayCamera;

        GameObject holders = Obj("SettingHolders");
        holders.AddComponent<CustomSettings>();
        holders.AddComponent<DimensionSettings>();
        holders.AddComponent<FontsHandler>();
        holders.AddComponent<ShadowSettings>();
        SkyboxHandler skybox = holders.AddComponent<SkyboxHandler>();
        skybox.skyboxMaterials = new List<Material>();
        // Thirteen skybox materials, Skybox0 to Skybox12.
        for (int i = 0; i < 13; i++)
        {
            skybox.skyboxMaterials.Add(NewMaterial("Skybox" + i));
        }
        TerrainHandler terrain = holders.AddComponent<TerrainHandler>();
        terrain.mTerrain = Obj("Terrain", holders);
        terrain.mTerrain.AddComponent<MeshRenderer>().material = NewMaterial("Terrain");
        // Eight terrain textures and eight grid colours, matched by index.
        terrain.mPossibleTerrains = new Texture2D[8];
        terrain.mGridColorPerTerrain = new Color[8];
        for (int i = 0; i < 8; i++)
        {
            terrain.mPossibleTerrains[i] = new Texture2D(2, 2);
            terrain.mGridColorPerTerrain[i] = Color.white;
        }
        terrain.mEmptyMaterial = NewMaterial("Empty");
        terrain.cam = camera.GetComponent<Camera>();
        JobSiteOriginSettings origin = holders.AddComponent<JobSiteOriginSettings>();
        GameObject originObject = Obj("JobsiteOrigin", holders);
        // The X and Z pieces go in originPiece and the Y piece on its own.
        origin.originPiece = new[] { Obj("OriginX", originObject), Obj("OriginZ", originObject) };
        origin.YOriginPiece = Obj("OriginY", originObject);
        WorldGizmoSettingsHandler gizmo = holders.AddComponent<WorldGizmoSettingsHandler>();
        gizmo.worldGizmo = Obj("WorldGizmo", overlay);
        // Comes after the gizmo object exists, since BuildViewerControls adds the WorldGizmo
        // component to it.
        BuildViewerControls(camera);
        // The main scene's start event: the viewer runs in the START_GAME state.
        Obj("SceneStart").AddComponent<SceneStart>().onStart.AddListener(() => IXTELIXSingleton<GameStateManager>.Instance.StartGame());
        // The converter's Awake reads commands.txt from the working folder; it is held when there is one to convert.
        if (System.IO.File.Exists("Assets/IXTELIX/Resources/commands.txt"))
        {
            Obj("CommandLineConverter").AddComponent<CommandLineConverter>();
        }
        // BuildSignIn needs a DoNotDestroyData, which exists by now from this or an earlier main
        // scene build.
        BuildAvatarOptions();
        BuildSignIn();
        BuildOculusCheck();
    }

    // The viewer's canvas: view dropdown, camera buttons, settings panel with its tabs, section, slider and tool tip.
    private static void BuildViewerControls(GameObject aCamera)
    {
        GameObject controls = Obj("ViewerControls");
        Dropdown views = Ui<Dropdown>("ViewModeDropdown", controls);
        views.AddOptions(new List<string> { "Spin", "Top", "Front", "Back", "Left", "Right", "Ground", "Cab", "Origin", "2D Top", "2D Ground" });
        views.gameObject.AddComponent<IXTELIXViewModeDropDownController>();
        CameraButton<IXTELIXZoomButton>("ZoomInButton", controls).zoomValue = -25;
        CameraButton<IXTELIXZoomButton>("ZoomOutButton", controls).zoomValue = 25;
        IXTELIXLockCamera lockCamera = CameraButton<IXTELIXLockCamera>("LockCameraButton", controls);
        lockCamera.mCamera = aCamera.GetComponent<TdlpCamera>();
        lockCamera.locked = NewSprite("Locked");
        lockCamera.unlocked = NewSprite("Unlocked");
        IXTELIXViewMode viewMode = CameraButton<IXTELIXViewMode>("ViewModeButton", controls);
        viewMode.perspectiveSwitcher = aCamera.GetComponent<PerspectiveSwitcher>();
        viewMode._2dMode = NewSprite("2DMode");
        viewMode._3dMode = NewSprite("3DMode");
        IXTELIXToggleShadows shadows = CameraButton<IXTELIXToggleShadows>("ToggleShadowsButton", controls);
        shadows.shadowsOn = NewSprite("ShadowsOn");
        shadows.shadowsOff = NewSprite("ShadowsOff");
        Ui<TextMeshProUGUI>("MouseCoordinates", controls).gameObject.AddComponent<MouseCoordinateTracker>().cam = aCamera.GetComponent<Camera>();
        Obj("BaseTerrain").AddComponent<BoxCollider>().size = new Vector3(2000, 0.01f, 2000);
        GameObject compass = Obj("CompassLabel");
        // The compass label N stands 30 ahead of the origin and 5 up, turning to face the camera.
        compass.transform.position = new Vector3(0, 5, 30);
        compass.AddComponent<FaceCamera>();
        compass.AddComponent<TextMeshPro>().text = "N";
        compass.AddComponent<SettingsDrivenText>();
        Obj("FreeCamera").AddComponent<CameraMovement>().camereMode = Ui<Toggle>("CameraModeToggle", controls);
        // Found by path under the camera, so BuildMainScene must make OverlayCamera and its
        // WorldGizmo first; the gizmo's uiCamera is the overlay camera's transform.
        GameObject gizmoObject = aCamera.transform.Find("OverlayCamera/WorldGizmo").gameObject;
        WorldGizmo worldGizmo = gizmoObject.AddComponent<WorldGizmo>();
        worldGizmo.uiCamera = gizmoObject.transform.parent;
        // Front, top and side labels: the front one sits one unit along z, the side one one unit
        // along x, and the top one stays at the gizmo's centre.
        worldGizmo.texts = new[] { Obj("GizmoFront", gizmoObject).transform, Obj("GizmoTop", gizmoObject).transform, Obj("GizmoSide", gizmoObject).transform };
        worldGizmo.texts[0].localPosition = new Vector3(0, 0, 1);
        worldGizmo.texts[2].localPosition = new Vector3(1, 0, 0);

        GameObject panel = Obj("SettingsPanel", controls);
        SubMenuManager tabs = panel.AddComponent<SubMenuManager>();
        // General starts active, Display and Quality inactive; the tab dropdown lists them in the
        // same order.
        tabs.menus = new List<GameObject> { Obj("GeneralSettings", panel), Obj("DisplaySettings", panel, false), Obj("QualityOptions", panel, false) };
        TMP_Dropdown tabDropdown = Ui<TMP_Dropdown>("SettingsTabs", panel);
        tabDropdown.options.AddRange(new[] { new TMP_Dropdown.OptionData("General"), new TMP_Dropdown.OptionData("Display"), new TMP_Dropdown.OptionData("Quality") });
        ToggleMenu tabMenu = tabDropdown.gameObject.AddComponent<ToggleMenu>();
        tabMenu.menuType = ToggleMenu.Type.TMP_DROP_DOWN;
        tabMenu.menuParent = tabs;
        // The Display tab button points straight at menus[1], DisplaySettings.
        ToggleMenu displayTab = Ui<Button>("DisplayTab", panel).gameObject.AddComponent<ToggleMenu>();
        displayTab.menuParent = tabs;
        displayTab.menu = tabs.menus[1];
        ToggleSection section = Obj("ViewSection", panel).AddComponent<ToggleSection>();
        section.parentLayout = section.gameObject.AddComponent<LayoutElement>();
        section.parentLayout.minHeight = 120;
        section.collapseSize = 30;
        section.objectsToToggle = new[] { Obj("ViewSectionContent", section.gameObject) };
        section.arrowGO = Obj("ViewSectionArrow", section.gameObject);
        PanelSlider slider = Ui<Image>("SlidingPanel", controls).gameObject.AddComponent<PanelSlider>();
        slider.button = Ui<Button>("SlideButton", slider.gameObject);
        slider.slideTime = 0.1f;
        ToolTip tip = Ui<Button>("HelpButton", controls).gameObject.AddComponent<ToolTip>();
        tip.message = "Camera help";
        IXTELIXSetActiveInactive help = Ui<Button>("HelpToggle", controls).gameObject.AddComponent<IXTELIXSetActiveInactive>();
        help.objToToggle = Obj("HelpPanel", controls, false);
        help.buttons.Add(Ui<Button>("HelpCloseButton", help.objToToggle));
        help.textObj = Ui<TextMeshProUGUI>("HelpToggleText", help.gameObject);
        // The label starts as "Show help" while the panel is inactive; the two listeners run in
        // the order added, toggling the panel and then the text.
        help.activeText = help.textObj.text = "Show help";
        help.inActiveText = "Hide help";
        help.GetComponent<Button>().onClick.AddListener(help.ToggleActive);
        help.GetComponent<Button>().onClick.AddListener(help.ToggleActiveText);
        GameObject gridButton = Obj("GridButton", controls);
        gridButton.AddComponent<Image>().sprite = NewSprite("GridOn");
        gridButton.AddComponent<Button>();
        IXTELIXButtonSwapButtomImage swap = gridButton.AddComponent<IXTELIXButtonSwapButtomImage>();
        // The default sprite is taken from the Image just set, so the swap flips between GridOn
        // and GridOff.
        swap.defaultSprite = gridButton.GetComponent<Image>().sprite;
        swap.toggleSprite = NewSprite("GridOff");
    }

    private static void BuildPersistentObjects()
    {
        // Everything the viewer keeps across scenes hangs under this root, which carries
        // DoNotDestroyData; BuildMainScene calls this only when none is found.
        GameObject root = Obj(PERSISTENT_ROOT);
        DoNotDestroyData data = root.AddComponent<DoNotDestroyData>();

        // The kept Commander: one made by Commander.Instance in a room scene would go with that scene.
        Obj("CommLineIn", root).AddComponent<CommLineIn>().gameObject.AddComponent<Commander>();

        SettingsManager settings = Obj("SettingsManager", root).AddComponent<SettingsManager>();
        // Shaders are found by their built-in names.
        settings.diffuse = Shader.Find("Legacy Shaders/Diffuse");
        settings.transDiffuse = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        settings.otherShader = Shader.Find("Standard");
        settings.unlitTextured = Shader.Find("Unlit/Texture");

        AssetLoader assets = Obj("AssetLoader", root).AddComponent<AssetLoader>();
        assets.loadedTexture256 = new Texture2D(256, 256);
        assets.loadedTexture512 = new Texture2D(512, 512);
        assets.loadedTexture1024 = new Texture2D(1024, 1024);
        assets.loadedTexture2048 = new Texture2D(2048, 2048);
        assets.placeHolderTexture = new Texture2D(2, 2);

        Obj("SceneSerializer", root).AddComponent<SceneSerializer>();
        Obj("FunctionDelayer", root).AddComponent<FunctionDelayer>();
        Obj("UserModeHandler", root).AddComponent<UserModeHandler>().startUserMode = EUserModes.Normal;

        GameObject shots = Obj("ScreenShot", root);
        ScreenShot screenShot = shots.AddComponent<ScreenShot>();
        // Two tester objects, only the first with a renderer.
        screenShot.mTester = Obj("ScreenShotTester", shots);
        screenShot.mTester.AddComponent<MeshRenderer>().sharedMaterial = NewMaterial("ScreenShotTester");
        screenShot.mTesterTwo = Obj("ScreenShotTesterTwo", shots);
        shots.AddComponent<CaptureScreenShot>();

        Obj("SupportLinesManager", root).AddComponent<SupportLinesManager>();
        BuildMenus(root);

        GameObject states = Obj("GameStateManager", root);
        states.AddComponent<GameStateManager>();
        // GameStateManager and ChangeScene share one object.
        states.AddComponent<ChangeScene>();
        // The input controller is also held on DoNotDestroyData.
        data.gIC = Obj("GlobalInputController", root).AddComponent<GlobalInputController>();

        GameObject sceneManagerObject = Obj("IXTELIXSceneManager", root);
        IXTELIXSceneManager sceneManager = sceneManagerObject.AddComponent<IXTELIXSceneManager>();
        QualitySettingsManager quality = sceneManagerObject.AddComponent<QualitySettingsManager>();
        quality.antiAliasingDropDown = Ui<TMP_Dropdown>("AntiAliasingDropdown", sceneManagerObject);
        quality.textureQualityDropDown = Ui<TMP_Dropdown>("TextureQualityDropdown", sceneManagerObject);
        // Both dropdowns get four options in one pass: anti-aliasing Off, 2x, 4x, 8x and texture
        // quality Full, 1/2, 1/4, 1/8; "4x" trims to "4" and gives "1/4".
        foreach (string option in new[] { "Off", "2x", "4x", "8x" })
        {
            quality.antiAliasingDropDown.options.Add(new TMP_Dropdown.OptionData(option));
            quality.textureQualityDropDown.options.Add(new TMP_Dropdown.OptionData(option == "Off" ? "Full" : "1/" + option.TrimEnd('x')));
        }
        // The web base comes from the environment variable named by WebStandIn.UrlVariable, with a
        // local default when it is unset; the get and post paths are added to it.
        string web = System.Environment.GetEnvironmentVariable(WebStandIn.UrlVariable) ?? "http://127.0.0.1";
        sceneManager.getURL = web + "/liftplan/get";
        sceneManager.postURL = web + "/liftplan/post";
        // The version warning and loading screen start inactive; the loading animation is the
        // loading screen's child.
        sceneManager.versionWarning = Obj("VersionWarning", sceneManagerObject, false);
        sceneManager.coporateAccountBlockers = new List<GameObject>();
        sceneManager.coporateAccountBlockerMessages = new List<GameObject>();
        sceneManager.loadingScreen = Obj("LoadingScreen", sceneManagerObject, false);
        sceneManager.loadingAnimation = Obj("LoadingAnimation", sceneManager.loadingScreen).transform;
        sceneManager.spinRate = 360;

        Obj("RoomLoader", root).AddComponent<RoomLoader>();

        GameObject voiceObject = Obj("VoiceManager", root);
        VoiceManager voice = voiceObject.AddComponent<VoiceManager>();
        // Recorder and voice connection sit on the VoiceManager object; LogInOnPC below gets the
        // same connection cast to PhotonVoiceNetwork.
        voice.recorder = voiceObject.AddComponent<Recorder>();
        voice.voiceConnection = voiceObject.AddComponent<PhotonVoiceNetwork>();

        GameObject login = Obj("LogInOnPC", root);
        LogInOnPC logInOnPC = login.AddComponent<LogInOnPC>();
        // The PC auto sign-in is the conference's start; the viewer starts without it (send LogInOnPC AutoSignIn starts it).
        logInOnPC.enabled = false;
        // The player manager and networking starter share the LogInOnPC object.
        logInOnPC.punPlayerManager = login.AddComponent<PunPlayerManager>();
        logInOnPC.networkingStarter = login.AddComponent<NetworkingStarter>();
        logInOnPC.photonVoiceNetwork = (PhotonVoiceNetwork)voice.voiceConnection;
        BuildJoinAudioButton(logInOnPC);

        // BuildHumanoidParts finds the humanoid manager and MobileHUD by name under the root, so
        // it comes after both.
        BuildHumanoid(root);
        BuildMobileHUD(root);
        BuildHumanoidParts(root);
    }

    private static void BuildMenus(GameObject aRoot)
    {
        GameObject menusObject = Obj("QuickActivateMenus", aRoot);
        QuickActivateMenus menus = menusObject.AddComponent<QuickActivateMenus>();
        menus.mainMenu = Obj("MainMenu", menusObject);
        menus.toggleMainMenu = Obj("ToggleMainMenu", menusObject);
        menus.dropdownMenu = Obj("MenuDropdown", menus.mainMenu).AddComponent<TMP_Dropdown>();
        menus.submenus = new List<GameObject>();
        // One inactive submenu per menu enum name except MAX, in declaration order, with the same
        // names as dropdown options, so option i and submenus[i] are the same menu.
        foreach (string name in System.Enum.GetNames(typeof(QuickActivateMenus.Menus)))
        {
            if (name != "MAX")
            {
                menus.submenus.Add(Obj(name, menus.mainMenu, false));
                menus.dropdownMenu.options.Add(new TMP_Dropdown.OptionData(name));
            }
        }
        menus.controlPanel = Obj("ControlPanel", menusObject);
        menus.controlPanelButton = Obj("ControlPanelButton", menusObject);
        menus.mousePanel = Obj("MousePanel", menusObject);
        CHMenuManager fieldOperator = Obj("FieldOperatorMenus", menusObject).AddComponent<CHMenuManager>();
        // The field operator menus start hidden, with empty tab and menu lists.
        fieldOperator.menusContainer = Obj("FieldOperatorMenusContainer", fieldOperator.gameObject, false);
        fieldOperator.fieldOperatorMenuTabs = new List<GameObject>();
        fieldOperator.fieldOperatorMenus = new List<GameObject>();
        vrButtonToolTip vrToolTip = Obj("VRButtonToolTip", menusObject).AddComponent<vrButtonToolTip>();
        vrToolTip.primaryButton = Obj("PrimaryButton", vrToolTip.gameObject);
        // The command list starts hidden.
        vrToolTip.commandListContainer = Obj("CommandList", vrToolTip.gameObject, false);
    }

    private static void BuildHumanoid(GameObject aRoot)
    {
        // The manager and the humanoid container are separate children of the kept root; the
        // humanoid and its walking target go under the container.
        GameObject managerObject = Obj("IXTELIXHumanoidManger", aRoot);
        IXTELIXHumanoidManger manager = managerObject.AddComponent<IXTELIXHumanoidManger>();
        GameObject container = Obj("HumanoidContainer", aRoot);
        manager.humanoidContainer = container.transform;
        GameObject humanoid = Obj("Humanoid", container);
        manager.humanoidControl = humanoid.AddComponent<HumanoidControl>();
        manager.avatar = Obj("Avatar", humanoid).transform;
        manager.headTarget = Obj("HeadTarget", humanoid).transform;
        // The head target sits 1.7 up and the hip target 1 up; the hand targets stay at the
        // humanoid's origin.
        manager.headTarget.localPosition = new Vector3(0, 1.7f, 0);
        manager.leftHandTarget = Obj("LeftHandTarget", humanoid).transform;
        AddHand(manager.leftHandTarget.gameObject);
        manager.rightHandTarget = Obj("RightHandTarget", humanoid).transform;
        AddHand(manager.rightHandTarget.gameObject);
        manager.hipTarget = Obj("HipTarget", humanoid).transform;
        manager.hipTarget.localPosition = new Vector3(0, 1, 0);
        // The first-person camera rides on the head target, and its reticle child starts inactive.
        GameObject firstPerson = Obj("FirstPersonCamera", manager.headTarget.gameObject);
        firstPerson.AddComponent<Camera>();
        manager.firstPersonCamera = firstPerson.transform;
        manager.fpcNotifications = Obj("FpcNotifications", firstPerson).AddComponent<TextMeshProUGUI>();

        manager.humanoidBehaviours = humanoid.AddComponent<HumanoidBehaviours>();
        manager.humanoidBehaviours.thirdPersonCamera = Obj("ThirdPersonCamera", humanoid).AddComponent<Camera>();
        // The third-person camera starts disabled.
        manager.humanoidBehaviours.thirdPersonCamera.enabled = false;
        manager.humanoidBehaviours.reticle = Obj("Reticle", firstPerson, false);
        manager.humanoidMovement = humanoid.AddComponent<HumanoidMovement>();
        manager.humanoidMovement.walkingHUDCardboard = Obj("WalkingHUDCardboard", humanoid, false);
        manager.humanoidMovement.walkingTarget = Obj("WalkingTarget", container);
        manager.humanoidMovement.walkingDirectionsContainer = Obj("WalkingDirections", humanoid);
        // Walking values: 1.5 forward, 1 sideways, 60 turning and 90 as the most mouse turning.
        manager.humanoidMovement.walkSpeed = 1.5f;
        manager.humanoidMovement.sidewardSpeed = 1f;
        manager.humanoidMovement.turnSpeed = 60f;
        manager.humanoidMovement.mouseTurnMaxSpeed = 90f;
        manager.humanoidGestures = humanoid.AddComponent<HumanoidGestures>();
    }

    private static void AddHand(GameObject aTarget)
    {
        HandTarget hand = aTarget.AddComponent<HandTarget>();
        // One mixed pose per Pose name, in declaration order, so AddHandGestures can take a pose
        // by (int)Pose only while the enum's values run 0, 1, 2 and on in that order.
        foreach (string pose in System.Enum.GetNames(typeof(HumanoidGestures.Pose)))
        {
            hand.poseMixer.mixedPoses.Add(NewMixedPose(pose));
        }
    }

    private static void BuildMobileHUD(GameObject aRoot)
    {
        GameObject hudObject = Obj("MobileHUD", aRoot);
        MobileHUD hud = hudObject.AddComponent<MobileHUD>();
        // debugText is a non-public field, set by name through SetSerialized; its text sits inside
        // a DebugPanel child.
        SetSerialized(hud, "debugText", Ui<Text>("DebugText", Obj("DebugPanel", hudObject)));
        hud.debugTextOutput1 = Ui<TextMeshProUGUI>("DebugTextOutput1", hudObject);
        hud.debugTextOutput2 = Ui<TextMeshProUGUI>("DebugTextOutput2", hudObject);
        hud.pointIMG = Ui<Image>("PointIMG", hudObject);
        hud.waveIMG = Ui<Image>("WaveIMG", hudObject);
        hud.fistBumpIMG = Ui<Image>("FistBumpIMG", hudObject);
        hud.shakeHandIMG = Ui<Image>("ShakeHandIMG", hudObject);
        hud.gestureIconIMG = Ui<Image>("GestureIconIMG", hudObject);
        hud.helpIMG = Ui<Image>("HelpIMG", hudObject);
        hud.helpKeyboardIMG = Ui<Image>("HelpKeyboardIMG", hudObject);
        hud.saveIMG = Ui<Image>("SaveIMG", hudObject);
        hud.LeftJoystick = Obj("LeftJoystick", hudObject);
        hud.RightJoystick = Obj("RightJoystick", hudObject);
        MobileJoystick joysticks = hudObject.AddComponent<MobileJoystick>();
        // Each joystick object is also a HUD field and holds its Joystick.
        joysticks.LeftStick = hud.LeftJoystick.AddComponent<Joystick>();
        joysticks.RightStick = hud.RightJoystick.AddComponent<Joystick>();
        joysticks.debugTextOutput = hud.debugTextOutput2;
        hud.joystickIconIMG = Ui<Image>("JoystickIconIMG", hudObject);
        hud.LeftPanel = Obj("LeftPanel", hudObject);
        hud.RightPanel = Obj("RightPanel", hudObject);
        hud.leftButtonContainer = Obj("LeftButtonContainer", hud.LeftPanel);
        hud.rightButtonContainer = Obj("RightButtonContainer", hud.RightPanel);
        hud.mapIMG = Ui<Image>("MapIMG", hud.leftButtonContainer);
        hud.crosshairIMG = Ui<Image>("CrosshairIMG", hud.leftButtonContainer);
        hud.cameraIMG = Ui<Image>("CameraIMG", hud.leftButtonContainer);
        hud.lookJoystickIMG = Ui<Image>("LookJoystickIMG", hud.leftButtonContainer);
        hud.CardboardUI = Obj("CardboardUI", hudObject);
        hud.closeButton = Ui<Button>("CloseButton", hud.CardboardUI);
        hud.switchVRButton = Ui<Button>("SwitchVRButton", hud.CardboardUI);
        hud.scanQRButton = Ui<Button>("ScanQRButton", hud.CardboardUI);
        hud.cardboardCamera = Obj("CardboardCamera", hudObject).transform;
        // The joysticks and the HUD share one cardboard camera transform.
        joysticks.cardboardCamera = hud.cardboardCamera;
        hud.fpcCamera = Obj("FpcCamera", hudObject);
        hud.ReturnHomeButton = Obj("ReturnHomeButton", hud.rightButtonContainer);
        hud.ToggleMapButton = Obj("ToggleMapButton", hud.rightButtonContainer);
        hud.ToggleCardboardButton = Obj("ToggleCardboardButton", hud.rightButtonContainer);
        hud.ToggleJoysticksButton = Obj("ToggleJoysticksButton", hud.rightButtonContainer);
        hud.TogglePhoneLookButton = Obj("TogglePhoneLookButton", hud.rightButtonContainer);
        hud.LookUI = Obj("LookUI", hudObject);
        // Empty for now; BuildHumanoidParts replaces it with the expo map's buttons.
        hud.mapNodes = new CHWorldLookAtButton[0];
        hud.pushToTalkIMG = Ui<Image>("PushToTalkIMG", hudObject);
        hud.pushToTalk_IsTalkingIMG = Ui<Image>("PushToTalkIsTalkingIMG", hud.pushToTalkIMG.gameObject);
        // The HUD's icon buttons whose handlers take a bool: the scene's onClick passes false.
        hud.gestureIconIMG.gameObject.AddComponent<Button>().onClick.AddListener(() => hud.ToggleGestures(false));
        hud.cameraIMG.gameObject.AddComponent<Button>().onClick.AddListener(() => hud.ToggleThirdPersonCamera(false));
        // The other icon buttons, joined as the inspector joins them.
        GameObject[] icons = { hud.waveIMG.gameObject, hud.shakeHandIMG.gameObject, hud.pointIMG.gameObject, hud.fistBumpIMG.gameObject,
            hud.helpIMG.gameObject, hud.saveIMG.gameObject, hud.crosshairIMG.gameObject, hud.pushToTalkIMG.gameObject, hud.ReturnHomeButton,
            hud.ToggleCardboardButton, hud.ToggleJoysticksButton, hud.TogglePhoneLookButton };
        // icons and calls pair by index, twelve each, so both lists must keep the same order: the
        // wave image calls Wave and ReturnHomeButton calls TeleportHome.
        UnityEngine.Events.UnityAction[] calls = { hud.Wave, hud.ShakeHand, hud.Point, hud.FistBump, hud.HelpButton, hud.ExecuteSaveButton,
            hud.ToggleCrosshair, hud.PushToTalk, hud.TeleportHome, hud.ToggleCardboardView, hud.ToggleJoysticks, hud.ToggleLookJoystick };
        for (int i = 0; i < icons.Length; i++)
        {
            // Each icon gets a new Button whose onClick calls its action.
            icons[i].AddComponent<Button>().onClick.AddListener(calls[i]);
        }
    }

    // A camera button: its click sends OnButtonDown to the button's script (IXTELIXButtonMessenger, as the scene's buttons do).
    private static T CameraButton<T>(string aName, GameObject aParent) where T : Component
    {
        // The behaviour T is added last, on the object that holds the Button and messenger, and is
        // returned so its fields can be set.
        GameObject button = Ui<Image>(aName, aParent).gameObject;
        button.AddComponent<Button>();
        IXTELIXButtonMessenger messenger = button.AddComponent<IXTELIXButtonMessenger>();
        messenger.target = button;
        messenger.functionName = "OnButtonDown";
        return button.AddComponent<T>();
    }

    // The parts the conference rooms hold for the humanoid. The humanoid's first-person camera is the main camera
    // in the conference rooms; in the main scene the viewer's camera is.
    private static void BuildConferenceRoomParts(string aScene)
    {
        // Takes the first humanoid manager, inactive ones included; one must exist.
        IXTELIXHumanoidManger manager = Object.FindObjectsOfType<IXTELIXHumanoidManger>(true)[0];
        manager.firstPersonCamera.tag = aScene == MAIN_SCENE ? "Untagged" : "MainCamera";
        switch (aScene)
        {
            case "LOBBY":
                BuildHumanoidGender(manager);
                // The sitting area: the local player's crossing moves it between the lobby's and the sitting area's Photon rooms.
                GameObject sitting = Obj("LobbySittingZone");
                sitting.transform.position = new Vector3(-3, 0, -3);
                // The sitting zone is a trigger 10 wide, 3 high and 1 deep at (-3, 0, -3), tagged
                // HumanoidCollidable; entering asks for LOBBY_SITTING and leaving for LOBBY.
                sitting.tag = "HumanoidCollidable";
                BoxCollider sittingArea = sitting.AddComponent<BoxCollider>();
                sittingArea.isTrigger = true;
                sittingArea.size = new Vector3(10, 3, 1);
                RoomZone zone = sitting.AddComponent<RoomZone>();
                zone.enterRoom = RoomLoader.ROOMS.LOBBY_SITTING;
                zone.exitRoom = RoomLoader.ROOMS.LOBBY;
                break;
            case "EXPO_HALL":
                BuildExpoHallPathing();
                break;
            case "MEETING_ROOM":
                // The room's start event seats the arriving user in the first free aisle chair.
                Obj("MeetingRoomStart").AddComponent<SceneStart>().onStart.AddListener(Object.FindObjectsOfType<MeetingRoomLoader>(true)[0].FindAChairToSitIn);
                break;
            case "PRACTICE_ROOM":
                // A debug label: shows the pressed controller button; clicked, it seats the humanoid at its target.
                GameObject label = Obj("DebugLabel");
                label.transform.position = new Vector3(0, 1.5f, 6);
                label.AddComponent<TextMeshProUGUI>();
                label.AddComponent<BoxCollider>();
                label.AddComponent<DebuggerScript>();
                GameObject seat = Obj("Target", label);
                // The target sits 1.5 below and 1 behind the label, at (0, 0, 5) in the world.
                seat.transform.localPosition = new Vector3(0, -1.5f, -1);
                seat.AddComponent<TeleportTarget>();
                break;
        }
    }

    // The lobby's HumanoidGender and the avatar models it puts on the humanoid (prefab assets, kept in an inactive holder).
    private static void BuildHumanoidGender(IXTELIXHumanoidManger aManager)
    {
        GameObject genderObject = Obj("HumanoidGender");
        HumanoidGender gender = genderObject.AddComponent<HumanoidGender>();
        // The models sit under an inactive holder, so they stay hidden there.
        GameObject models = Obj("AvatarModels", genderObject, false);
        // One male model with five meshes and four female models with six meshes each.
        gender.maleModel = AvatarModel(models, "Avatar_MakeHuman_medium_TP", "MakeHuman_simpleTshirt_longsleeves_gameMesh", "MakeHuman_simpleJeans_GameMesh",
            "MakeHuman_simpleascottkMesh", "MakeHuman_simpleClassicShoes_gameMesh");
        gender.femaleModels = new List<GameObject>
        {
            AvatarModel(models, "female001", "low-polyMesh", "braid01Mesh", "female01Mesh", "elvs_basic_flatshoe2aMesh", "female_elegantsuit01Mesh"),
            AvatarModel(models, "female002", "low-polyMesh", "braid01Mesh", "female01Mesh", "elvs_basic_flatshoe2aMesh", "female_casualsuit01Mesh"),
            AvatarModel(models, "female003", "low-polyMesh", "cornrowsofelv5Mesh", "female003Mesh", "elvs_basic_flatshoe2aMesh", "female_elegantsuit01Mesh"),
            AvatarModel(models, "female004", "low-polyMesh", "afro01Mesh", "female004Mesh", "elvs_basic_flatshoe2aMesh", "female_casualsuit01Mesh")
        };
        // Colliders is the child BuildHumanoidParts made under the kept humanoid, so it exists by
        // the time the lobby is built.
        gender.colliders = aManager.humanoidControl.transform.Find("Colliders");
    }

    private static GameObject AvatarModel(GameObject aHolder, string aName, params string[] aMeshes)
    {
        // Each mesh name becomes a child with a skinned renderer and a material of that name.
        GameObject model = Obj(aName, aHolder);
        foreach (string mesh in aMeshes)
        {
            Obj(mesh, model).AddComponent<SkinnedMeshRenderer>().material = NewMaterial(mesh);
        }
        return model;
    }

    // The expo hall's aisle nodes, Row1 to Row4 across the hall, that the map's booth buttons walk the humanoid to.
    private static void BuildExpoHallPathing()
    {
        ExpoHallPathing pathing = Obj("ExpoHallPathing").AddComponent<ExpoHallPathing>();
        // rows holds the pathing component's own lists, so adding to rows[row - 1] fills row1 to
        // row4.
        List<GameObject>[] rows = { pathing.row1, pathing.row2, pathing.row3, pathing.row4 };
        for (int row = 1; row <= rows.Length; row++)
        {
            GameObject rowObject = Obj("Row" + row, pathing.gameObject);
            for (int i = 1; i <= EXPO_ROW_NODES; i++)
            {
                GameObject node = Obj("Node" + i, rowObject);
                // Nodes lie 24 apart in x and rows 10 apart in z starting at 5, so row 2, node 3
                // sits at (48, 0, 15); four rows of three make twelve nodes.
                node.transform.localPosition = new Vector3((i - 1) * 24, 0, row * 10 - 5);
                rows[row - 1].Add(node);
            }
        }
    }

    // The humanoid's head look, played each frame on its first-person camera, and the right index finger's
    // tip that presses hand buttons; its body collider and four direction triggers (HumanoidGender moves their holder), the
    // hands' pose watchers, the cardboard walking buttons, the HUD's look label and map button, and the expo hall's map.
    private static void BuildHumanoidParts(GameObject aRoot)
    {
        // The manager is found by name under the kept root.
        IXTELIXHumanoidManger manager = aRoot.transform.Find("IXTELIXHumanoidManger").GetComponent<IXTELIXHumanoidManger>();
        manager.firstPersonCamera.gameObject.AddComponent<HeadLook>();
        // The finger object's name is used as it stands, bar included; its FingerTip sphere is 1
        // cm in radius.
        GameObject finger = Obj("Default_simple|Finger-2-3_R", manager.rightHandTarget.gameObject);
        Obj("FingerTip", finger).AddComponent<SphereCollider>().radius = 0.01f;
        GameObject humanoid = manager.humanoidControl.gameObject;
        // The body capsule spans y 0 to 1.6 on the humanoid.
        CapsuleCollider body = humanoid.AddComponent<CapsuleCollider>();
        body.center = new Vector3(0, 0.8f, 0);
        body.height = 1.6f;
        body.radius = 0.3f;
        GameObject colliders = Obj("Colliders", humanoid);
        // The direction triggers sit 0.7 up, each 0.4 out to its side.
        colliders.transform.localPosition = new Vector3(0, 0.7f, 0);
        DirectionCollider(colliders, "FrontCollider", HumanoidCollider.ColliderDirection.FRONT, new Vector3(0, 0, 0.4f));
        DirectionCollider(colliders, "BackCollider", HumanoidCollider.ColliderDirection.BACK, new Vector3(0, 0, -0.4f));
        DirectionCollider(colliders, "LeftCollider", HumanoidCollider.ColliderDirection.LEFT, new Vector3(-0.4f, 0, 0));
        DirectionCollider(colliders, "RightCollider", HumanoidCollider.ColliderDirection.RIGHT, new Vector3(0.4f, 0, 0));

        AddHandGestures(manager.leftHandTarget);
        AddHandGestures(manager.rightHandTarget);

        GameObject cardboard = manager.humanoidMovement.walkingHUDCardboard;
        AddCardboardButton(cardboard, "CardboardForward", CardboardInputButton.Movement.FORWARD);
        AddCardboardButton(cardboard, "CardboardBack", CardboardInputButton.Movement.BACK);

        // MobileHUD is found by name under the kept root.
        MobileHUD hud = aRoot.transform.Find("MobileHUD").GetComponent<MobileHUD>();
        // The look-joystick image's label reads Phone Look On.
        Ui<TextMeshProUGUI>("Text", hud.lookJoystickIMG.gameObject).text = "Phone Look On";
        hud.ToggleMapButton.AddComponent<Button>().onClick.AddListener(hud.ToggleMap);
        hud.mapNodes = BuildExpoMap(aRoot);
    }

    private static void DirectionCollider(GameObject aParent, string aName, HumanoidCollider.ColliderDirection aDirection, Vector3 aPosition)
    {
        // A 0.3 × 0.5 × 0.3 trigger box whose HumanoidCollider reports the given side.
        GameObject go = Obj(aName, aParent);
        go.transform.localPosition = aPosition;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(0.3f, 0.5f, 0.3f);
        go.AddComponent<HumanoidCollider>().colliderDirection = aDirection;
    }

    // The hand's closed, open and pointing poses are in its mixer; the gun and thumbs-up poses are assets it does not hold.
    private static void AddHandGestures(Transform aHand)
    {
        // The three poses come by index from the mixer AddHand filled, one per Pose name.
        List<MixedPose> poses = aHand.GetComponent<HandTarget>().poseMixer.mixedPoses;
        IXTELIXHumanoidGestures gestures = aHand.gameObject.AddComponent<IXTELIXHumanoidGestures>();
        gestures.mixedHandClosed = poses[(int)HumanoidGestures.Pose.HAND_CLOSED];
        gestures.mixedHandOpen = poses[(int)HumanoidGestures.Pose.HAND_OPEN];
        gestures.mixedPointerPose = poses[(int)HumanoidGestures.Pose.HAND_POINTING];
        gestures.mixedGunPose = NewMixedPose("HANDGUN");
        gestures.mixedThumbsUpPose = NewMixedPose("THUMBSUP");
    }

    private static MixedPose NewMixedPose(string aName)
    {
        // A mixed pose around a fresh Pose asset that carries only a name.
        MixedPose mixedPose = new MixedPose();
        mixedPose.pose = ScriptableObject.CreateInstance<Pose>();
        mixedPose.pose.name = aName;
        return mixedPose;
    }

    // A hold-to-walk button: pressing it walks, letting go stops.
    private static void AddCardboardButton(GameObject aHud, string aName, CardboardInputButton.Movement aMovement)
    {
        GameObject go = Ui<Image>(aName, aHud).gameObject;
        CardboardInputButton button = go.AddComponent<CardboardInputButton>();
        button.onPressMovement = aMovement;
        UnityEngine.EventSystems.EventTrigger trigger = go.AddComponent<UnityEngine.EventSystems.EventTrigger>();
        trigger.AddListener(UnityEngine.EventSystems.EventTriggerType.PointerDown, aData => button.ButtonPress());
        trigger.AddListener(UnityEngine.EventSystems.EventTriggerType.PointerUp, aData => button.ButtonRelease());
    }

    // The expo hall's map (HumanoidBehaviours.SetMapActive finds it by name): a booth button per aisle node, row by row,
    // each sending itself to the hall's ExpoHallPathing.
    private static CHWorldLookAtButton[] BuildExpoMap(GameObject aRoot)
    {
        // The HUD lives under the kept root, its container starting hidden, and the map goes
        // inside the container.
        GameObject hudObject = Obj("ExpoRoomHud", aRoot);
        HudPositionManager hud = hudObject.AddComponent<HudPositionManager>();
        hud.container = Obj("ExpoRoomHudContainer", hudObject, false);
        GameObject map = Obj("Map", hud.container);
        List<CHWorldLookAtButton> nodes = new List<CHWorldLookAtButton>();
        // The same four rows and EXPO_ROW_NODES columns as BuildExpoHallPathing, so the twelve
        // buttons come in the same order as the nodes; names join row and column, so row 2, column
        // 3 is MapNode23.
        for (int row = 1; row <= 4; row++)
        {
            GameObject mapRow = Obj("Row" + row, map);
            for (int i = 1; i <= EXPO_ROW_NODES; i++)
            {
                Image booth = Ui<Image>("MapNode" + row + i, mapRow);
                booth.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 20);
                CHWorldLookAtButton button = booth.gameObject.AddComponent<CHWorldLookAtButton>();
                button.targetName = "ExpoHallPathing";
                button.functionName = "StartWalking";
                // bSendThis sends the button itself to StartWalking on the object named
                // ExpoHallPathing, which only the expo hall scene makes.
                button.bSendThis = true;
                nodes.Add(button);
            }
        }
        return nodes.ToArray();
    }

    // The entrance's sign-in panel (the name and company fields tell the kept DoNotDestroyData) and its saved-account lists.
    private static void BuildSignIn()
    {
        GameObject panel = Obj("SignIn");
        // The email and key fields carry no messenger; the name and company fields message the
        // kept root's object with SetNameTag and SetCompanyNameTag and carry their preference
        // keys.
        CredentialsChecker checker = panel.AddComponent<CredentialsChecker>();
        checker.emailInputField = Ui<TMP_InputField>("EmailInputField", panel);
        checker.keyInputField = Ui<TMP_InputField>("KeyInputField", panel);
        // Needs a DoNotDestroyData; BuildMainScene makes the kept objects before this.
        GameObject data = Object.FindObjectsOfType<DoNotDestroyData>(true)[0].gameObject;
        checker.nameInputField = SignInField(panel, "NameInputField", data, "SetNameTag", "NameTagPrefKey");
        checker.companyInputField = SignInField(panel, "CompanyInputField", data, "SetCompanyNameTag", "CompanyNameTagPrefKey");
        checker.emailCheck = Obj("EmailCheck", panel);
        checker.keyCheck = Obj("KeyCheck", panel);
        checker.nameCheck = Obj("NameCheck", panel);
        checker.companyCheck = Obj("CompanyCheck", panel);
        checker.emailX = Obj("EmailX", panel, false);
        checker.keyX = Obj("KeyX", panel, false);
        checker.BackArrow = Obj("BackArrow", panel);
        checker.NextArrow = Obj("NextArrow", panel);
        checker.ValidateButton = Ui<Button>("ValidateButton", panel);
        Ui<Text>("Text", checker.ValidateButton.gameObject).text = "Validate";
        checker.ValidateButton.onClick.AddListener(checker.ValidateCredentials);

        // One LoginButton prefab, loaded once by resource name, is shared by the three login
        // lists.
        GameObject loginButton = Resources.Load<GameObject>("LoginButton");
        HostLogin hostLogin = Obj("HostLogin").AddComponent<HostLogin>();
        hostLogin.loginButtonPrefab = loginButton;
        hostLogin.loginButtonContainer = Obj("HostLoginButtons", hostLogin.gameObject).transform;
        hostLogin.toggleKeyboard = Obj("HostLoginKeyboard", hostLogin.gameObject);
        // The keyboard is built on the toggle object made just above.
        BuildLookAtKeyboard(hostLogin);
        // The name fields: a name typed and left is added to the saved accounts.
        SignInField(hostLogin.gameObject, "HostLoginNameField", hostLogin.gameObject, "AddAccountName", "");
        CompanyID companyID = Obj("CompanyID").AddComponent<CompanyID>();
        companyID.loginButtonPrefab = loginButton;
        companyID.loginButtonContainer = Obj("CompanyIDButtons", companyID.gameObject).transform;
        companyID.toggleKeyboard = Obj("CompanyIDKeyboard", companyID.gameObject);
        // CompanyID gets the same kind of name field as HostLogin, sending AddAccountName to
        // itself with no preference key.
        SignInField(companyID.gameObject, "CompanyIDNameField", companyID.gameObject, "AddAccountName", "");
        companyID.confirmIDHandButton = Ui<HandButtonUI>("ConfirmIDButton", companyID.gameObject);
        companyID.confirmIDHandButton.GetComponent<RectTransform>().sizeDelta = new Vector2(160, 30);
        ClientLogin clientLogin = Obj("ClientLogin").AddComponent<ClientLogin>();
        clientLogin.loginButtonPrefab = loginButton;
        clientLogin.loginButtonContainer = Obj("ClientLoginButtons", clientLogin.gameObject).transform;
    }

    private static TMP_InputField SignInField(GameObject aPanel, string aName, GameObject aTarget, string aFunction, string aPrefKey)
    {
        // Wires a TMP field's messenger to aTarget and aFunction; the account name fields pass an
        // empty preference key.
        TMP_InputField field = Ui<TMP_InputField>(aName, aPanel);
        IXTELIXInputFieldMessenger messenger = field.gameObject.AddComponent<IXTELIXInputFieldMessenger>();
        messenger.target = aTarget;
        messenger.functionName = aFunction;
        messenger.inputFieldPrefKey = aPrefKey;
        return field;
    }

    // A hand button's image and finger zones (HandButtonUI sizes both to its rect): it acts when the finger enters the action
    // zone and sends when the finger leaves the proximity zone.
    private static void AddHandZones(HandButtonUI aButton)
    {
        // _image is non-public, so a new Image on the button is set into it through reflection.
        typeof(HandButtonUI).GetField("_image", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(aButton, aButton.gameObject.AddComponent<Image>());
        aButton._proximityZone = HandZone(aButton, "Proximity", HandButtonTriggerZone.TriggerZone.PROXIMITY, 10);
        aButton._actionZone = HandZone(aButton, "Action", HandButtonTriggerZone.TriggerZone.ACTION, 2);
    }

    private static GameObject HandZone(HandButtonUI aButton, string aName, HandButtonTriggerZone.TriggerZone aZone, float aDepth)
    {
        GameObject zone = Obj(aName, aButton.gameObject);
        // The box is centred half its depth in front, so it runs from the button face to aDepth
        // out along -z: depth 10 gives centre z -5 and an extent from 0 to -10.
        zone.transform.localPosition = new Vector3(0, 0, -aDepth / 2);
        BoxCollider box = zone.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(1, 1, aDepth);
        zone.AddComponent<HandButtonTriggerZone>().triggerZone = aZone;
        return zone;
    }

    // A world-space UI part of the gaze UI: sized rect and image, on the layer its look check casts at.
    private static T LookAtUi<T>(string aName, GameObject aParent, Vector2 aSize, string aLayer = "LOOK_AT_UI") where T : Component
    {
        T part = Ui<T>(aName, aParent);
        part.GetComponent<RectTransform>().sizeDelta = aSize;
        part.gameObject.AddComponent<Image>();
        // The layer is looked up by name; LOOK_AT_UI is the default, and the floating screen's
        // parts pass UI.
        part.gameObject.layer = LayerMask.NameToLayer(aLayer);
        return part;
    }

    // The sign-in's look-at keyboard. Its toggle (HostLogin.toggleKeyboard) is a look-at button that shows the keyboard and is
    // off while it shows; HostLogin's ToggleActive after an added name hides it and turns the button on again. The keys type by
    // gaze or finger into the field; the add button sends the typed name to HostLogin.
    private static void BuildLookAtKeyboard(HostLogin aLogin)
    {
        GameObject toggle = aLogin.toggleKeyboard;
        // The toggle is the object HostLogin got as toggleKeyboard; its RectTransform goes on
        // here.
        toggle.AddComponent<RectTransform>().sizeDelta = new Vector2(160, 30);
        toggle.AddComponent<Image>();
        toggle.layer = LayerMask.NameToLayer("LOOK_AT_UI");
        toggle.transform.localPosition = new Vector3(-1.5f, 1.4f, 2);
        toggle.transform.localScale = Vector3.one * 0.01f;
        CHWorldLookAtButton toggleButton = toggle.AddComponent<CHWorldLookAtButton>();
        toggleButton.functionName = "ToggleActive";
        toggleButton.fillRate = 0.5f;
        toggleButton.activeColor = Color.white;
        toggleButton.inactiveColor = Color.gray;
        IXTELIXSetActiveInactive show = toggle.AddComponent<IXTELIXSetActiveInactive>();
        // The keyboard starts hidden under HostLogin, 0.9 up and 2 ahead, at a hundredth scale.
        show.objToToggle = Obj("Keyboard", aLogin.gameObject, false);
        show.objToToggle.transform.localPosition = new Vector3(0, 0.9f, 2);
        show.objToToggle.transform.localScale = Vector3.one * 0.01f;
        KeyboardManager keyboard = show.objToToggle.AddComponent<KeyboardManager>();
        keyboard.ifTextBox = Ui<InputField>("KeyboardField", show.objToToggle);
        keyboard.ifTextBox.transform.localPosition = new Vector3(0, 45, 0);
        keyboard.addAccountButton = Ui<HandButtonUI>("AddAccountButton", show.objToToggle);
        keyboard.addAccountButton.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 40);
        keyboard.addAccountButton.transform.localPosition = new Vector3(250, 45, 0);
        keyboard.addAccountButton.target = aLogin.gameObject;
        keyboard.addAccountButton.functionName = "AddAccountName";
        keyboard.addAccountButton.bSendString = true;
        AddHandZones(keyboard.addAccountButton);
        // 29 keys: the 26 letters, then Space, BackSpace and Clear.
        string[] keys = "A B C D E F G H I J K L M N O P Q R S T U V W X Y Z Space BackSpace Clear".Split(' ');
        for (int i = 0; i < keys.Length; i++)
        {
            // Single letters call AddCharacter; the three named keys call the method of their own
            // name.
            AddKey(keyboard.gameObject, keys[i], keys[i].Length == 1 ? "AddCharacter" : keys[i], i);
        }
    }

    // A key sends its name by gaze (LookAtKeyboard) and its label by finger (HandKeyboardButton).
    private static void AddKey(GameObject aKeyboard, string aName, string aFunction, int aIndex)
    {
        GameObject key = Obj(aName, aKeyboard);
        key.AddComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
        // Ten keys a row, 45 apart from x = -200, with rows 45 down: index 12 (M) sits at (-110,
        // -45) and index 28 (Clear) at (160, -90).
        key.transform.localPosition = new Vector3(aIndex % 10 * 45 - 200, -(aIndex / 10) * 45, 0);
        LookAtKeyboard gaze = key.AddComponent<LookAtKeyboard>();
        gaze.target = aKeyboard;
        gaze.functionName = aFunction;
        gaze.bSendSingleMessage = true;
        gaze.resetFill = true;
        HandKeyboardButton finger = key.AddComponent<HandKeyboardButton>();
        finger.target = aKeyboard;
        finger.functionName = aFunction;
        finger.keyboardCharacter = Ui<TextMeshProUGUI>("Label", key);
        finger.keyboardCharacter.text = aName;
        AddHandZones(finger);
    }

    // The headset's loading box: its centre check watches Camera.main (in this start the viewer's camera), prompts while it is
    // off centre and moves on to the company login once it is centred.
    private static void BuildOculusCheck()
    {
        GameObject box = Obj("LoadingBox");
        OculusCenteredCheck check = Obj("CenterCheck", box).AddComponent<OculusCenteredCheck>();
        check.parentContainer = box.transform;
        check.warningText = Ui<Text>("Warning", check.gameObject);
    }

    // The practice room's gaze parts around the spawn point (the head looks along +z from (0, 1.7, 0)): a floating screen to the
    // right of the aisle, a magnifier poster 45 degrees left and a walk point to the left.
    private static void BuildGazeUi()
    {
        // The 3D buttons' highlight, kept under a hidden holder as a prefab is: its copies show.
        GameObject highlight = Obj("GazeHighlight", Obj("GazeHighlightPrefab", null, false));
        highlight.AddComponent<MeshRenderer>().material = NewMaterial("GazeHighlight");

        GameObject poster = Obj("MagnifierPoster");
        // The poster is tagged and layered Magnify, with a 2 × 2 box collider 0.1 thick; its
        // magnifying container starts hidden.
        poster.transform.position = new Vector3(-2.5f, 1.7f, 2.5f);
        poster.tag = "Magnify";
        poster.layer = LayerMask.NameToLayer("Magnify");
        poster.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.1f);
        Magnifier magnifier = poster.AddComponent<Magnifier>();
        magnifier.magnifyingContainer = Obj("MagnifyingContainer", poster, false);
        Obj("RenderQuad", magnifier.magnifyingContainer).AddComponent<MeshRenderer>().material = NewMaterial("RenderQuad");

        // A walk point: looked at, it sends itself to the humanoid, which walks up to it.
        GameObject walkPoint = Obj("WalkPoint");
        // The walk point sits at (-4, 1, 1.5) on the LOOK_AT_3D layer with a 0.4 × 2 × 0.4 box.
        walkPoint.transform.position = new Vector3(-4, 1, 1.5f);
        walkPoint.layer = LayerMask.NameToLayer("LOOK_AT_3D");
        walkPoint.AddComponent<MeshRenderer>().material = NewMaterial("WalkPoint");
        walkPoint.AddComponent<BoxCollider>().size = new Vector3(0.4f, 2, 0.4f);
        walkPoint.AddComponent<WalkTowardPoint>();
        CHWorldLookAtButton3D walkButton = walkPoint.AddComponent<CHWorldLookAtButton3D>();
        // Humanoid is the name BuildHumanoid gives the kept humanoid object.
        walkButton.targetName = "Humanoid";
        walkButton.functionName = "StartAutomatedWalking";
        walkButton.bSendThis = true;
        walkButton.growSize = 1.2f;
        walkButton.fillRate = 0.2f;
        walkButton.highlightObjPrefab = highlight;

        // The floating screen's delete button shares the same hidden highlight.
        BuildFloatingScreen(highlight);
    }

    // The floating screen facing the aisle: its look-at toggle (within 3 m), 3D delete button above and the screen that shows
    // the floating menu's launcher while the gaze pointer is on it (the launcher lies on the screen, so a pointer on it is still
    // on the screen); the launcher opens the FloatingMenuManager's look-at buttons.
    private static void BuildFloatingScreen(GameObject aHighlight)
    {
        GameObject screenObject = Obj("FloatingScreen");
        // The screen stands at (2.2, 1.7, 1.5), turned 90 degrees about y; its content starts
        // hidden.
        screenObject.transform.position = new Vector3(2.2f, 1.7f, 1.5f);
        screenObject.transform.eulerAngles = new Vector3(0, 90, 0);
        FloatingScreenActions actions = screenObject.AddComponent<FloatingScreenActions>();
        actions.toggleScreenObj = Obj("ScreenContent", screenObject, false);
        CHWorldLookAtButton toggle = LookAtUi<CHWorldLookAtButton>("ToggleScreenButton", screenObject, new Vector2(40, 20));
        // Scaled by 0.025, the 40 × 20 toggle rect measures 1 by 0.5 in the world.
        toggle.transform.localScale = Vector3.one * 0.025f;
        toggle.target = screenObject;
        toggle.functionName = "ToggleScreen";
        toggle.fillRate = 0.5f;
        toggle.maxActivationDistance = 3;
        GameObject delete = Obj("DeleteButton3D", screenObject);
        // The delete button sits 1 above the screen's centre on the LOOK_AT_3D layer.
        delete.transform.localPosition = new Vector3(0, 1, 0);
        delete.layer = LayerMask.NameToLayer("LOOK_AT_3D");
        delete.AddComponent<MeshRenderer>().material = NewMaterial("DeleteButton3D");
        delete.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.1f);
        CHWorldLookAtButton3D deleteButton = delete.AddComponent<CHWorldLookAtButton3D>();
        deleteButton.target = screenObject;
        deleteButton.functionName = "DeleteFloatingMenu";
        deleteButton.growSize = 1.2f;
        deleteButton.fillRate = 0.2f;
        deleteButton.highlightObjPrefab = aHighlight;

        ConnectFloatingMenu connect = LookAtUi<ConnectFloatingMenu>("Screen", screenObject, new Vector2(1.6f, 0.9f), "UI");
        // The Screen rect, 1.6 × 0.9 on the UI layer, sits 0.05 along the screen's local z.
        connect.transform.localPosition = new Vector3(0, 0, 0.05f);
        connect.targetScreenToRotate = screenObject.transform;
        connect.floatingMenuAnchorPoint = Obj("MenuAnchor", screenObject).transform;
        connect.floatingMenuAnchorPoint.localPosition = new Vector3(0, -0.6f, -0.3f);
        // The launcher is a child of Screen, addressed by name to FloatingMenuManager, and starts
        // inactive.
        connect.floatingMenuLauncher = FloatingMenuButton(connect.gameObject, "MenuLauncher", "LaunchFloatingMenu").gameObject;
        connect.floatingMenuLauncher.GetComponent<LookAtButton>().targetName = "FloatingMenuManager";
        connect.floatingMenuLauncher.SetActive(false);

        GameObject manager = Obj("FloatingMenuManager");
        manager.transform.eulerAngles = new Vector3(0, 90, 0);
        GameObject container = Obj("FloatingMenuContainer", manager, false);
        // Five buttons, 0.3 apart from x = -0.6 to 0.6, inside the hidden container.
        string[] functions = { "ZoomIn", "ZoomOut", "RotateScreenLeft", "RotateScreenRight", "CloseFloatingMenu" };
        for (int i = 0; i < functions.Length; i++)
        {
            FloatingMenuButton(container, functions[i] + "Button", functions[i]).transform.localPosition = new Vector3(i * 0.3f - 0.6f, 0, 0);
        }
        manager.AddComponent<FloatingMenuManager>();
    }

    // A look-at button of the floating menu: a gaze that fills sends once (the menu points its buttons at itself when it opens).
    private static LookAtButton FloatingMenuButton(GameObject aParent, string aName, string aFunction)
    {
        LookAtButton button = LookAtUi<LookAtButton>(aName, aParent, new Vector2(0.25f, 0.25f), "UI");
        button.functionName = aFunction;
        button.bSendSingleMessage = true;
        button.resetFill = true;
        return button;
    }

    // The entrance's avatar options: each panel, image, mesh and default sprite named after its field; the option
    // buttons (eyes 3, shoes 5, female skins 4, male shirts 2) send their sprite's name to the kept DoNotDestroyData.
    private static void BuildAvatarOptions()
    {
        GameObject panel = Obj("AvatarOptions");
        AvatarOptionsHandler handler = panel.AddComponent<AvatarOptionsHandler>();
        // defaults holds field-name and sprite-name pairs: a Sprite field found at index k takes
        // the sprite named at k + 1, so defaultF1Eyes gives blue_eye, while a Sprite field not
        // listed gets a sprite named after the field.
        string[] defaults = { "defaultMaleSkin", "Skin_Type1", "defaultMaleShoes", "Shoes_Black", "defaultMalePants", "Jeans_Blue",
            "defaultMaleShirt", "Shirt_Striped_Blue", "defaultF1Skin", "female001_skin_type1", "defaultF1Eyes", "blue_eye",
            "defaultF1Hair", "braid_black", "defaultF1Shoes", "flatshoes_basictex2", "defaultF1Outfit", "blouseskirt_pattern_greytan" };
        // Every public field of the handler with one of these four types gets a new child or
        // sprite named after it; fields of other types are left as they are.
        foreach (FieldInfo field in typeof(AvatarOptionsHandler).GetFields())
        {
            if (field.FieldType == typeof(Image) || field.FieldType == typeof(Button))
            {
                // Image and Button fields get a child holding that component.
                field.SetValue(handler, Obj(field.Name, panel).AddComponent(field.FieldType));
            }
            else if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(handler, Obj(field.Name, panel));
            }
            else if (field.FieldType == typeof(SkinnedMeshRenderer))
            {
                SkinnedMeshRenderer mesh = Obj(field.Name, panel).AddComponent<SkinnedMeshRenderer>();
                mesh.material = NewMaterial(field.Name);
                field.SetValue(handler, mesh);
            }
            else if (field.FieldType == typeof(Sprite))
            {
                int index = System.Array.IndexOf(defaults, field.Name);
                field.SetValue(handler, NewSprite(index < 0 ? field.Name : defaults[index + 1]));
            }
        }
        // The gender and female model buttons, joined as the inspector joins them.
        handler.MaleButton.onClick.AddListener(handler.ChangeGenderToMale);
        handler.FemaleButton.onClick.AddListener(handler.ChangeGenderToFemale);
        // These images are among those the loop above made from the handler's Image fields.
        Image[] models = { handler.Female1ButtonImage, handler.Female2ButtonImage, handler.Female3ButtonImage, handler.Female4ButtonImage };
        UnityEngine.Events.UnityAction[] switches = { handler.SwitchToFemale1, handler.SwitchToFemale2, handler.SwitchToFemale3, handler.SwitchToFemale4 };
        for (int i = 0; i < models.Length; i++)
        {
            models[i].gameObject.AddComponent<Button>().onClick.AddListener(switches[i]);
        }
        handler.MalePanels = new[] { Obj("MaleOptionsPanel", panel) };
        handler.FemalePanels = new[] { Obj("FemaleOptionsPanel", panel) };
        handler.femaleEyeMessangers = AvatarMessengers(panel, handler.currentEyes, "SetEyeColor", "blue_eye", "green_eye", "brown_eye");
        handler.femaleShoeMessangers = AvatarMessengers(panel, handler.currentShoes, "SetShoesColor", "flatshoes_basictex1", "flatshoes_basictex2", "flatshoes_basictex3", "flatshoes_basictex4", "flatshoes_basictex5");
        IXTELIXAvatarTypeMessenger[] skins = AvatarMessengers(panel, handler.currentSkin, "SetSkinColor", "female001_skin_type1", "female001_skin_type2", "female001_skin_type3", "female001_skin_type4");
        handler.FemaleSkinOptions = System.Array.ConvertAll(skins, aSkin => aSkin.gameObject);
        // For models 1 to 4, the field Female00 plus the model number plus SkinTextures gets one
        // sprite per skin option, named like female003_skin_type2 for model 3, option 2.
        for (int model = 1; model <= 4; model++)
        {
            Sprite[] textures = new Sprite[skins.Length];
            for (int i = 0; i < textures.Length; i++)
            {
                textures[i] = NewSprite("female00" + model + "_skin_type" + (i + 1));
            }
            typeof(AvatarOptionsHandler).GetField("Female00" + model + "SkinTextures").SetValue(handler, textures);
        }
        IXTELIXAvatarTypeMessenger[] shirts = AvatarMessengers(panel, handler.maleCurrentShirt, "SetShirtColor", "Shirt_Striped_Blue", "Shirt_Plain_Red");
        foreach (IXTELIXAvatarTypeMessenger shirt in shirts)
        {
            // Both shirt options point at the male shirt mesh the loop made.
            shirt.meshRenderer = handler.MaleShirtMesh;
        }
    }

    private static IXTELIXAvatarTypeMessenger[] AvatarMessengers(GameObject aPanel, Image aImage, string aFunction, params string[] aSprites)
    {
        IXTELIXAvatarTypeMessenger[] messengers = new IXTELIXAvatarTypeMessenger[aSprites.Length];
        for (int i = 0; i < aSprites.Length; i++)
        {
            // Options are named after the function and a count from 1, such as SetEyeColorOption2;
            // each shows its sprite, sends aFunction to the kept root by name and shares aImage.
            GameObject option = Obj(aFunction + "Option" + (i + 1), aPanel);
            option.AddComponent<Image>().sprite = NewSprite(aSprites[i]);
            option.AddComponent<Button>();
            messengers[i] = option.AddComponent<IXTELIXAvatarTypeMessenger>();
            messengers[i].targetName = PERSISTENT_ROOT;
            messengers[i].functionName = aFunction;
            messengers[i].image = aImage;
        }
        return messengers;
    }

    private static Sprite NewSprite(string aName)
    {
        // A sprite that carries only its name.
        Sprite sprite = new Sprite();
        sprite.name = aName;
        return sprite;
    }

    private static void AddViewPosition(GameObject aParent, string aName, Vector3 aEuler)
    {
        // The object is named after the view plus View, and its ViewPosition keeps the bare view
        // name.
        GameObject position = Obj(aName + "View", aParent);
        position.transform.eulerAngles = aEuler;
        position.AddComponent<ViewPosition>().associatedViewName = aName;
    }

    private static void SetSerialized(object aTarget, string aField, object aValue)
    {
        // Sets a non-public instance field by name, looked up on the object's own type.
        aTarget.GetType().GetField(aField, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(aTarget, aValue);
    }

    private static Material NewMaterial(string aName)
    {
        // A Standard-shader material carrying the given name.
        Material material = new Material(Shader.Find("Standard"));
        material.name = aName;
        return material;
    }

    private static T Ui<T>(string aName, GameObject aParent) where T : Component
    {
        GameObject go = Obj(aName, aParent);
        // The RectTransform goes on before T, so the UI component finds its rect.
        go.AddComponent<RectTransform>();
        return go.AddComponent<T>();
    }

    // A root object is made inactive until the whole scene is built, so Awake runs with the fields set, as after a scene load.
    private static GameObject Obj(string aName, GameObject aParent = null, bool aActive = true)
    {
        GameObject go = new GameObject(aName);
        // A parentless object made with aActive false stays out of mRoots and is still inactive
        // after Build, as Zones and GazeHighlightPrefab are.
        if (aParent == null)
        {
            go.SetActive(false);
            if (aActive)
            {
                mRoots.Add(go);
            }
        }
        else
        {
            // A child keeps its local values, so it starts at its parent's origin, and takes
            // aActive at once; an inactive ancestor still hides it.
            go.transform.SetParent(aParent.transform, false);
            go.SetActive(aActive);
        }
        return go;
    }
}

// A scene's start event, as its inspector joins it.
public class SceneStart : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent onStart = new UnityEngine.Events.UnityEvent();

    private void Start()
    {
        // Runs the added listeners once, at this component's Start.
        onStart.Invoke();
    }
}

// The LoginButton prefab's onClick as its inspector joins it: a click sends what a finger press on its HandButtonUI sends.
public class LoginButtonClick : MonoBehaviour
{
    private void Awake()
    {
        HandButtonUI hand = GetComponent<HandButtonUI>();
        // The target is found by name when the button is clicked, so an active object of that name
        // must exist then; HandButtonUI and Button must be on this object, as the LoginButton
        // prefab has them.
        GetComponent<Button>().onClick.AddListener(() => GameObject.Find(hand.targetName).SendMessage(hand.functionName, hand.stringValue));
    }
}

// Plays the humanoid's head look each frame, as the scene's head does: the look-at button, 3D button and magnifier checks
// that HumanoidBehaviours casts from the first-person camera.
public class HeadLook : MonoBehaviour
{
    private void Update()
    {
        // The behaviours come from the humanoid manager singleton every frame, and the three
        // checks run in this order.
        HumanoidBehaviours behaviours = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours;
        behaviours.CheckForLookAtUIButtons();
        behaviours.CheckForLookAt3DButtons();
        behaviours.CheckForMagnifier();
    }
}
